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
	public class KnowEffect
	{
		public const int SCR_COMMAND = 0;
		public const int SCR_PARAM_1 = 1;
		public const int SCR_PARAM_2 = 2;
		public const int MOVE_SCR_COMIC = 2;
		public string name_;
		public int effectType_;
		public int[][] moveScr_;
		public bool CheckExEffect(Comic com)
		{
			throw new NotImplementedException();
		}

	}
}
