namespace java.lang
{
	// java.lang.String のメソッド（length, charAt, substring(begin,end)）
	public static class StringEx
	{
		public static int Length(this string s)
		{
			return s.Length;
		}

		public static char CharAt(string s, int index)
		{
			return s[index];
		}

		// Java の substring(begin, end)：end は含まない
		public static string SubstringJ(string s, int begin, int end)
		{
			// end is exclusive, so SubstringJ("abcdef", 1, 4) gives "bcd". An end below begin
			// throws ArgumentOutOfRangeException.
			return s.Substring(begin, end - begin);
		}
	}
}
