/*
 * Builds strings the way Java's String constructors and valueOf do. Numbers are formatted with the
 * invariant culture, so the output never depends on the locale.
 */
using System.Text;

namespace java.lang
{
	// java.lang.String の生成・変換（new String(..), String.valueOf(..)）
	public static class JString
	{
		public static string New(string s)
		{
			return s;
		}

		// バイト列は UTF-8 として読む
		public static string New(byte[] data)
		{
			// Invalid UTF-8 bytes become U+FFFD instead of throwing an exception.
			return Encoding.UTF8.GetString(data);
		}

		public static string ValueOf(int value)
		{
			return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		public static string ValueOf(long value)
		{
			return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
