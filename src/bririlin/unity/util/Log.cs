/*
 * Writes log lines to standard error, each prefixed with "[Log] ". An exception is appended
 * through its ToString, and a null exception prints "null".
 */
using System;

namespace bririlin.unity.util
{
	// ログ出力：標準エラーに "[Log] " を付けて書く
	public static class Log
	{
		public static void Info(string message)
		{
			Write(message);
		}

		public static void Info(string message, Exception e)
		{
			Write(e == null ? message : message + " " + e);
		}

		public static void Info(Exception e)
		{
			Write(e == null ? "null" : e.ToString());
		}

		private static void Write(string text)
		{
			Console.Error.WriteLine("[Log] " + text);
		}
	}
}
