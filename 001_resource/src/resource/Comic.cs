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

namespace resource
{
	public class Comic
	{
		public static string[] paramNameStr;
		public string name_;
		public int createID_;
		public int comicState_;
		public int[] setting_;
		public int[] param_;
		public int[] gradePoint_;
		public int createNowPeriod_;
		public int createEndPeriod_;
		public int createEndFlag_;
		public int publisherIndex_;
		public int readOneWait_;
		public Vector rankHistory;
		public int comicSaleNum_;
		public long comicSaleAllNum_;
		public int comicSaleRate_;
		public long movieGuestNum_;
		public int serialNum_;
		public int serialState_;
		public int serialEndCount_;
		public string serialEndDay_;
		public int[] serialAveParam_;
		public int[] serialEventFlag_;
		public int[] knowEffectHistory_;
		public int oldSettingKnow_;
		public int restCount_;
		public int GetKnowEffect()
		{
			throw new NotImplementedException();
		}

		public void AddParam(int index, int point)
		{
			throw new NotImplementedException();
		}

		public void DrawParam(Graphics g, int index, int x, int y, int color)
		{
			throw new NotImplementedException();
		}

		public enum SerialType
		{
			LENGTH = 0,
		}
	}
}
