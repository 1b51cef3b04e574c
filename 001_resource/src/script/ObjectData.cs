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
	public class ObjectData
	{
		public string name;
		public int imgID_;
		public int Lv;
		public int[][] LvUpScr_;
		public int[] param;
		public string effectWord_;
		public int[] GetParam()
		{
			throw new NotImplementedException();
		}

		public int GetParam(int index)
		{
			throw new NotImplementedException();
		}

	}
}
