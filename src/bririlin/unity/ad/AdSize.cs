/*
 * Integer codes for banner ad sizes, numbered one after another from zero and kept as plain
 * constants rather than an enum.
 */
namespace bririlin.unity.ad
{
    public static class AdSize
    {
        public const int BANNER = 0x00;
        public const int FULL_BANNER = 0x01;
        public const int LEADERBOARD = 0x02;
        public const int MEDIUM_RECTANGLE = 0x03;
        public const int SMART_BANNER = 0x04;
        public const int WIDE_SKYSCRAPER = 0x05;
    }
}
