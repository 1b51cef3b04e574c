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
	public class PlanData
	{
		public int ID;
		public string name;
		public int attribute_;
		public int useTime_;
		public int[][] GetMoveScript()
		{
			throw new NotImplementedException();
		}

		public bool addUseNum(int n)
		{
			throw new NotImplementedException();
		}

	}
}
