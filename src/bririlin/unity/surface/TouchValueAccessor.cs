/*
 * Contract for reading a touch value by type and index, and for writing one by type only.
 */
namespace bririlin.unity.surface
{
    public interface TouchValueAccessor
    {
        int GetTouchValue(int type, int index);
        void SetTouchValue(int type, int value);
    }
}
