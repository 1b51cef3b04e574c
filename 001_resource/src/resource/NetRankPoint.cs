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
	public class NetRankPoint
	{
		public string name_;
		public long hightScore;
		public long clearBonus_;
		public int winningBonus_;
		public long maxMoney_;
		public long maxSaleNum_;
		public int comicRank_;
		public int createComicNum_;
		public int openPlanNum_;
		public int moneyRank_;
		public long movieGuest_;
		public long ColHightScore()
		{
			throw new NotImplementedException();
		}

	}
}
