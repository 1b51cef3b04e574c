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
using mySystem.io;
using mySystem.resource;
using mySystem.ui;
using objects;
using resource;
using script;
using surface;

namespace script
{
	/// <summary>
	/// 資産ランキングのライバル
	/// </summary>
	public class Ranking
	{
		public int ID_;
		public string name_;
		/** 資産(万円)*/
		public long money_;

		/// <summary>
		/// 1レコード読み込み name|money
		/// </summary>
		public void Load(string txt)
		{
			MyConnection.SetStrStream(txt, "|");
			name_ = MyConnection.GetStrStreamStr();
			money_ = long.Parse(MyConnection.GetStrStreamStr().Trim());
		}
	}
}
