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
	public class RankData
	{
		public int mode_;
		public int rank_;
		public string name_;
		public void GetList(Vector list, int type)
		{
			throw new NotImplementedException();
		}

	}
}
