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
	public class GoOutData
	{
		public int ID;
		public string name_;
		public int cost_;
		public int costTime_;
		public int playNum;
		public int background_;
	}
}
