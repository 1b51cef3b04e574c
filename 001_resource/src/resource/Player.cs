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
	public class Player
	{
		public const int TimeHourWidth = 60;
		public static string[] skillStrList;
		public string name_;
		public string familyName_;
		public int headID_;
		public int bodyID_;
		public int myRoad_;
		public int[] stateList;
		public int[] actionState;
		public int[] skillState;
		public int physicalPoint_;
		public long haveMoney;
		public long maxHaveMoney_;
		public int playerFan_;
		public int comicRank_;
		public NetRankPoint netRank_;
		public int createType_;
		public int createStep_;
		public int serialIndex_;
		public int requestIndex_;
		public int[] requestState_;
		public int maxSaleUpdataAnimCount_;
		public int rankOneCount_;
		public int[] comicMaxParam_;
		public int[][] comicCombiFirstFlag_;
		public int[] serialEventUp_;
		public int[] createSpeedBoost_;
		public int[] serialPlanHistory_;
		public int[][][] itemList;
		public int[] openAssi_;
		public int[] openCompany_;
		public int[] openPlan_;
		public int[] openTrophy_;
		public int[] comicTheme_;
		public int[] comicStage_;
		public Vector requestPlanList_;
		public Vector shopPlanList_;
		public Vector shopThemeList_;
		public Vector shopStageList_;
		public bool forwardClockFlag;
		public bool forwardMinuteFlag2_;
		public string GetFullName()
		{
			throw new NotImplementedException();
		}

		public int GetPlayerFan()
		{
			throw new NotImplementedException();
		}

		public int GetForwardHour()
		{
			throw new NotImplementedException();
		}

		public int GetCreateSpeed()
		{
			throw new NotImplementedException();
		}

		public int[] GetTotalParam()
		{
			throw new NotImplementedException();
		}

		public void UpdateEquip()
		{
			throw new NotImplementedException();
		}

		public void PublishFanLetter(int type, Comic com, Publisher pub)
		{
			throw new NotImplementedException();
		}

	}
}
