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
	public class Adopt
	{
		public static string[] typeStrList;
		public int companyID_;
		public int type_;
		public int deadLine_;
		public int[][] talkList_;
		public int[] fanLayer_;
		public int[] bonusList_;
		public int[][] judge_;
	}
}
