/*
 * Callback contract that receives one log string per call and returns nothing.
 */
namespace bririlin.unity.util
{
    public interface LogListener
    {
        void OnRecvLog(string log);
    }
}
