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

namespace objects
{
	public class Human
	{
		public static MySprite[][][] animList;
		public static Counter counter_;
		public int headID_;
		public int bodyID_;
		public int assistantID_;
		public int moveWait_;
		public int GetDefType()
		{
			throw new NotImplementedException();
		}

		public void MoveStateInit()
		{
			throw new NotImplementedException();
		}

		public static void DrawHuman(Graphics g, int anim, int headID, int bodyID, int x, int y)
		{
			throw new NotImplementedException();
		}

		public static void DrawHuman(Graphics g, int anim, int frame, int headID, int bodyID, int x, int y)
		{
			throw new NotImplementedException();
		}

		public static int GetExHumanHead(int headID, int anim, int frame, int y)
		{
			throw new NotImplementedException();
		}

	}
}
