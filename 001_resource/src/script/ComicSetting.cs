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
	/// 路線ごとの漫画の設定の名前
	/// </summary>
	public class ComicSetting
	{
		public string[] settingName;

		/// <summary>
		/// 1レコード（1路線）読み込み name|name|…
		/// </summary>
		public void Load(string txt)
		{
			settingName = CanvasEx.Split(txt.Trim(), "|");
		}
	}
}
