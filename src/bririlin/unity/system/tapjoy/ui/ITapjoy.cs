/*
 * Contract with a single parameterless method, CallBalance, that returns nothing.
 */
namespace bririlin.unity.system.tapjoy.ui
{
    public interface ITapjoy
    {
        void CallBalance();
	}
}
