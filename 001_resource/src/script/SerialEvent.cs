using System;
using bririlin.unity.graphics;
using bririlin.unity.surface;
using bririlin.unity.ui;
using java.io;
using java.lang;
using java.util;
using main;
using mySystem.lib.counter;
using mySystem.lib.geom;
using mySystem.lib.graphics;
using mySystem.resource;
using mySystem.ui;
using objects;
using resource;
using script;
using surface;

namespace script
{
	public class SerialEvent
	{
		public int ID_;
		public int attribute_;
		public Vector scrWindow_;
		public int[][] moveScr_;
		public string moveRepParam_;
		public int[][] evasionTermScr_;
		public string evasionRepParam_;
		public int[][] evasionMoveScr_;
		public string evasionMoveRepParam_;
		public static bool TermAnalysis(Vector window, int[][] term, string repParam, Comic com, Publisher pub)
		{
			throw new NotImplementedException();
		}

		public static void MoveAnalysis(Vector window, int[][] move, string repParam, Comic com, Publisher pub, bool evasion)
		{
			throw new NotImplementedException();
		}

	}
}
