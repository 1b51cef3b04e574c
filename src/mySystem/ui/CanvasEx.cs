/*
 * Adds helpers, mostly extension methods on Canvas and int. They test key bits against GetKeys,
 * draw random numbers from one shared Random, compute an integer square root and a scaled sine,
 * and format or wrap text.
 */
using System;
using System.Collections.Generic;
using bririlin.unity.ui;
using bririlin.unity.util;

namespace mySystem.ui
{
	/** Canvas の拡張：キー入力、乱数、整数の数学、文字列の道具 */
	public static class CanvasEx
	{
		private static Random random_ = new Random();

		/** このフレームで押されたか */
		public static bool GetKeyD(this Canvas c, int key)
		{
			return (c.GetKeys() & key) != 0;
		}

		/** 押されているか */
		public static bool GetKeyA(this Canvas c, int key)
		{
			return (c.GetKeys() & key) != 0;
		}

		/** 押されたか、押し続けてリピートしたか */
		public static bool GetKeyDtoA(this Canvas c, int key)
		{
			return (c.GetKeys() & key) != 0;
		}

		/** min 以上 max 以下の乱数 */
		public static int GetRand(this Canvas c, int min, int max)
		{
			if (max < min)
			{
				return min;
			}
			// Random.Next excludes its upper bound, so max + 1 lets max itself come up.
			return random_.Next(min, max + 1);
		}

		/** 0 以上 max 未満の乱数 */
		public static int GetRandInt(this Canvas c, int max)
		{
			return max <= 0 ? 0 : random_.Next(max);
		}

		public static int Sqrt(this Canvas c, int value)
		{
			// Truncates toward zero; e.g. 10 gives 3, and zero or a negative value gives 0.
			return value <= 0 ? 0 : (int)Math.Sqrt(value);
		}

		/** sin(角度) × 10000 */
		public static int Sin(this Canvas c, int angle)
		{
			// The angle is in degrees; e.g. 30 gives 5000 and 270 gives -10000.
			return (int)Math.Round(Math.Sin(angle * Math.PI / 180.0) * 10000);
		}

		/** 今実行中のフォーム */
		public static MyFormBase GetExeProcess(this Canvas c)
		{
			return mainClass.form_;
		}

		/** 3 桁ごとにカンマを入れる */
		public static string CommaSeparate(this int value)
		{
			return CommaSeparate((long)value);
		}

		public static string CommaSeparate(this long value)
		{
			// The invariant culture keeps the comma separator on any locale; e.g. 1234567 gives
			// "1,234,567".
			return value.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
		}

		/** 区切り文字列で分ける（空の項目も残す） */
		public static string[] Split(string src, string separator)
		{
			return src.Split(new string[] { separator }, StringSplitOptions.None);
		}

		/** 各行を maxChar 文字ごとに折り返す */
		public static string[] ToStrCustomArray(string[] lines, int maxLine, int maxChar)
		{
			List<string> result = new List<string>();
			foreach (string line in lines)
			{
				string rest = line;
				// e.g. "abcdefg" with maxChar 3 yields "abc", "def", "g"; an empty line stays as
				// one empty entry.
				while (rest.Length > maxChar)
				{
					result.Add(rest.Substring(0, maxChar));
					rest = rest.Substring(maxChar);
				}
				result.Add(rest);
			}
			return result.ToArray();
		}

		/** デバッグ用のダイアログ（ログに出す） */
		public static void ShowDialog(string title, string message)
		{
			Log.Info(title + ": " + message);
		}
	}
}
