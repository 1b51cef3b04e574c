/*
 * Five application event kinds; with no explicit values they run from zero for Hidden to four for
 * Resume.
 */
namespace bririlin.unity.ui
{
    public enum AppEventType
    {
        Hidden,
        Sleep,
        Browser,
        Exit,
        Resume
    }
}
