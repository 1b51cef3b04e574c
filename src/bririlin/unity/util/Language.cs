/*
 * Reports whether to use Japanese text; Japanese() always returns false.
 */
namespace bririlin.unity.util
{
	// 言語判定：このビルドは中国語版なので日本語ではない
	public static class Language
	{
		public static bool Japanese()
		{
			return false;
		}
	}
}
