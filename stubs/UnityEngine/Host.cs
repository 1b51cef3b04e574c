// Stand-in for the Unity player: the host loop that loads mainClass, calls Start() once,
// then runs the commands of a file (or stdin), one a line:
//   frames N | tap X Y | key NAME (LEFT UP RIGHT DOWN SELECT SOFT1 SOFT2) | screen | quit
using System;
using System.IO;
using bririlin.unity.ui;
using surface;

namespace UnityEngine
{
	public static class Host
	{
		public static int Main(string[] args)
		{
			TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			mainClass main = new mainClass();
			main.Start();
			string line;
			while ((line = input.ReadLine()) != null)
			{
				if (!Run(main, line, Console.Out))
				{
					break;
				}
			}
			return 0;
		}

		/** コマンドを一行実行する。quit なら false */
		public static bool Run(mainClass main, string line, TextWriter output)
		{
			string[] w = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#"))
			{
				return true;
			}
			switch (w[0])
			{
				case "frames":
					int n = w.Length > 1 ? int.Parse(w[1]) : 1;
					for (int i = 0; i < n; i++)
					{
						main.Update();
					}
					break;
				case "tap":
					GameView.GetInstance().Tap(int.Parse(w[1]), int.Parse(w[2]));
					break;
				case "key":
					Canvas.GetInstance().KeyClick(KeyMask(w[1]));
					break;
				case "screen":
					foreach (string p in ScreenRecorder.LastFrame())
					{
						output.WriteLine(p);
					}
					string[] soft = Canvas.GetInstance().GetSoftLabel();
					output.WriteLine("soft \"" + soft[0] + "\" \"" + soft[1] + "\"");
					output.WriteLine("-- end of frame");
					break;
				case "quit":
					return false;
				default:
					output.WriteLine("unknown command: " + w[0]);
					break;
			}
			return true;
		}

		/** キー名を i-appli のキーマスクにする */
		public static int KeyMask(string name)
		{
			string[] names = { "LEFT", "UP", "RIGHT", "DOWN", "SELECT", "SOFT1", "SOFT2" };
			int index = Array.IndexOf(names, name.ToUpperInvariant());
			if (index < 0)
			{
				throw new ArgumentException("unknown key: " + name);
			}
			return 1 << (16 + index);
		}
	}
}
