/*
 * Boxes an int and parses decimal text using the invariant culture.
 */
using System;
using System.Globalization;

namespace java.lang
{
	// java.lang.Integer
	public class JInteger
	{
		private readonly int value_;

		public JInteger(int value)
		{
			value_ = value;
		}

		public int IntValue()
		{
			return value_;
		}

		public override string ToString()
		{
			return value_.ToString(CultureInfo.InvariantCulture);
		}

		// 数値でなければ FormatException（Java の NumberFormatException）
		public static int ParseInt(string s)
		{
			if (s == null) {
				throw new FormatException("null");
			}
			// Surrounding whitespace is trimmed and a leading sign is allowed: " +5 " gives 5,
			// "1,000" throws FormatException, and values out of range throw OverflowException.
			return int.Parse(s.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}
	}
}
