/*
 * Unit tests of Player, Comic and NetRankPoint on a small AppData built by hand instead of shipped
 * data. MakeData fills just the tables these classes touch: one assistant, three roads of three
 * publishers, five equipment kinds with two types each, one room, empty people and event lists,
 * and a Player on road 0. Several tests call it and ignore the result. The tests check equipment
 * totals, creation speed, clock hours, save round trips, parameter caps and the play-point sum.
 */
using System.IO;
using java.io;
using java.util;
using main;
using objects;
using resource;
using script;
using Xunit;

namespace Game.Tests
{
	[Collection("game")]
	public class PlayerTests
	{
		// 小さなマスターデータ: 道ごとに出版社 3、器材は 5 種類 x 2 (1 番は能力つき)
		static AppData MakeData()
		{
			AppData ap = new AppData();
			ap.assiData_ = new AssistantData[] { new AssistantData { param_ = new int[] { 6, 3 } } };
			ap.publishData_ = new Publisher[][] { new Publisher[3], new Publisher[3], new Publisher[3] };
			ap.planData_ = new PlanData[4];
			ap.trophyList_ = new ObjectBase[2];
			ap.comTheme_ = new ComicData[3];
			ap.comStage_ = new ComicData[2];
			ap.comEvent_ = new SerialEvent[3];
			ap.ranking_ = new Ranking[10];
			ap.objData_ = new ObjectData[5][];
			for (int d = 0; d < 5; d++) {
				// For every kind, type 0 has an all-zero parameter row and type 1 has {5, 1, 0, 2,
				// 0, 0}.
				ap.objData_[d] = new ObjectData[] {
					new ObjectData { param = new int[6], LvUpScr_ = new int[0][] },
					new ObjectData { param = new int[] { 5, 1, 0, 2, 0, 0 }, LvUpScr_ = new int[0][] },
				};
			}
			ap.room_ = new Room[][] { new Room[] { new Room(0, 0, 0) } };
			ap.human_ = new Vector();
			ap.subEvent = new Vector();
			ap.player = new Player(0);
			return ap;
		}

		[Fact]
		public void TotalParamAddsTheEquipmentInTheRoomsAndCapsStamina()
		{
			AppData ap = MakeData();
			Player p = ap.player;
			RoomObject desk = ap.room_[0][0].obj_[2];
			desk.Init(2, 1, 0);
			p.UpdateEquip();
			// With type 1 in the desk slot, the totals are the base plus that row: 30 + 5 = 35, 10
			// + 1 = 11, 10, 10 + 2 = 12, 10, 10.
			Assert.Equal(new int[] { 35, 11, 10, 12, 10, 10 }, p.GetTotalParam());

			p.physicalPoint_ = 350;
			desk.Init(2, 0, 0);
			p.UpdateEquip();
			// With type 0 back in the slot, the totals equal skillState again, and UpdateEquip
			// brings physicalPoint_ from 350 down to 300.
			Assert.Equal(p.skillState, p.GetTotalParam());
			Assert.Equal(300, p.physicalPoint_);
		}

		[Fact]
		public void CreateSpeedCountsAssistantsAndThePlanBoost()
		{
			AppData ap = MakeData();
			Player p = ap.player;
			int alone = p.GetCreateSpeed();
			ap.human_.AddElement(new Human(0, 0, 0));
			Assert.Equal(alone + 6, p.GetCreateSpeed());
			p.createSpeedBoost_[0] = 50;
			p.createSpeedBoost_[1] = 2;
			// A boost of 50 raises the speed by half with integer division. For example, 20 alone
			// plus 6 for the assistant gives 26, and 26 * 150 / 100 = 39.
			Assert.Equal((alone + 6) * 150 / 100, p.GetCreateSpeed());
		}

		[Fact]
		public void ForwardHourCountsTheHoursTheClockPassedSinceTheLastCall()
		{
			Player p = MakeData().player;
			p.forwardClockFlag = true;
			// Here stateList[5] and [6] are set as the hour and the minute. From 9:50 to 9:58 no
			// hour passes but forwardMinuteFlag2_ becomes true, and 10:00 then counts one hour
			// since the previous call.
			p.stateList[5] = 9;
			p.stateList[6] = 50;
			Assert.Equal(0, p.GetForwardHour());
			Assert.False(p.forwardMinuteFlag2_);
			p.stateList[6] = 58;
			Assert.Equal(0, p.GetForwardHour());
			Assert.True(p.forwardMinuteFlag2_);
			p.stateList[5] = 10;
			p.stateList[6] = 0;
			Assert.Equal(1, p.GetForwardHour());

			// 早送りを止めたら前の時刻は数えない
			p.forwardClockFlag = false;
			p.stateList[5] = 15;
			p.forwardClockFlag = true;
			Assert.Equal(0, p.GetForwardHour());
		}

		[Fact]
		public void PlayerComesBackFromASave()
		{
			MakeData();
			Player p = new Player(1);
			p.stateList[5] = 17;
			// 12345678901 is beyond the int range, so this checks that haveMoney is written and
			// read as a 64-bit value.
			p.haveMoney = 12345678901L;
			p.itemList[2][1][0] = 3;
			p.shopPlanList_.AddElement(new int[] { 2, 7 });
			p.netRank_.maxSaleNum_ = 500000;
			p.comicCombiFirstFlag_[2][1] = 0;
			MemoryStream mem = new MemoryStream();
			p.Save(new DataOutputStream(mem));

			Player q = new Player(0);
			q.Load(new DataInputStream(new MemoryStream(mem.ToArray())));
			Assert.Equal(1, q.myRoad_);
			Assert.Equal(p.GetFullName(), q.GetFullName());
			Assert.Equal(p.stateList, q.stateList);
			Assert.Equal(12345678901L, q.haveMoney);
			Assert.Equal(3, q.itemList[2][1][0]);
			Assert.Equal(new int[] { 2, 7 }, (int[])q.shopPlanList_.ElementAt(0));
			Assert.Equal(500000, q.netRank_.maxSaleNum_);
			Assert.Equal(p.netRank_.name_, q.netRank_.name_);
			Assert.Equal(0, q.comicCombiFirstFlag_[2][1]);
			// serialIndex_ was never set before saving, and it comes back as int.MinValue.
			Assert.Equal(int.MinValue, q.serialIndex_);
		}

		[Fact]
		public void ComicComesBackFromASave()
		{
			MakeData();
			Comic c = new Comic();
			c.name_ = "星之梦";
			c.param_[2] = 4200;
			c.rankHistory.AddElement(new int[] { 3 });
			// 3000000000 exceeds int.MaxValue, so comicSaleAllNum_ has to round-trip as a long.
			c.comicSaleAllNum_ = 3000000000L;
			c.serialEventFlag_[1] = 0;
			MemoryStream mem = new MemoryStream();
			c.Save(new DataOutputStream(mem));

			Comic d = Comic.Load(new DataInputStream(new MemoryStream(mem.ToArray())));
			Assert.Equal("星之梦", d.name_);
			Assert.Equal(c.param_, d.param_);
			Assert.Equal(new int[] { 3 }, (int[])d.rankHistory.LastElement());
			Assert.Equal(3000000000L, d.comicSaleAllNum_);
			// Only flag 1 was set to 0. The other two come back as 1.
			Assert.Equal(new int[] { 1, 0, 1 }, d.serialEventFlag_);
			Assert.Equal(int.MinValue, d.knowEffectHistory_[5]);
		}

		[Fact]
		public void AddParamStaysBetweenZeroAndTheCap()
		{
			MakeData();
			Comic c = new Comic();
			c.AddParam(0, 300);
			// 300 followed by PARAM_MAX would pass the cap, so the value is held at PARAM_MAX.
			// Subtracting 500 from 0 is held at 0.
			c.AddParam(0, Comic.PARAM_MAX);
			Assert.Equal(Comic.PARAM_MAX, c.param_[0]);
			c.AddParam(1, -500);
			Assert.Equal(0, c.param_[1]);
		}

		[Fact]
		public void PlayPointIsTheSumOfTheRowsOfThePlayPointWindow()
		{
			MakeData();
			NetRankPoint n = new NetRankPoint();
			n.clearBonus_ = 5000000;
			n.winningBonus_ = 2;
			n.maxMoney_ = 123456;
			n.maxSaleNum_ = 98700;
			n.comicRank_ = 3;
			n.createComicNum_ = 7;
			n.openPlanNum_ = 4;
			n.moneyRank_ = 3;
			// The terms pair with the fields in the order they are set: clearBonus 5000000,
			// winningBonus 2 giving 2000000, maxMoney giving 12, maxSaleNum giving 987, comicRank
			// giving 3000000, createComicNum giving 700, openPlanNum giving 400000, and moneyRank
			// giving 98 × 100000.
			long rows = 5000000 + 2000000 + 12 + 987 + 3000000 + 700 + 400000 + 98 * 100000L;
			Assert.Equal(rows, n.ColHighScore());

			// ranking_ の外は圏外 (0 P)
			n.moneyRank_ = 10;
			// ranking_ holds 10 entries in MakeData, so rank 10 falls outside it, and only the
			// 9800000 term drops out of the sum.
			Assert.Equal(rows - 98 * 100000L, n.ColHighScore());
		}
	}
}
