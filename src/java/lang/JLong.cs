/*
 * Boxes a long and parses decimal text the same way as JInteger.ParseInt.
 */
using System;
using System.Globalization;

namespace java.lang
{
	// java.lang.Long
	public class JLong
	{
		private readonly long value_;

		public JLong(long value)
		{
			value_ = value;
		}

		public long LongValue()
		{
			return value_;
		}

		// 数値でなければ FormatException（Java の NumberFormatException）
		public static long ParseLong(string s)
		{
			if (s == null) {
				throw new FormatException("null");
			}
			// Values out of the long range throw OverflowException rather than FormatException.
			return long.Parse(s.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}
	}
}
