/*
 * Checks the script-driven game rules against the shipped master data. NewGame loads that data and
 * starts a game on one road. MakeComic builds a named comic whose rankHistory has one single-value
 * entry per rank given. The tests cover publisher and adopt data, SerialEvent condition and effect
 * scripts, plan level-ups, rank rewards, finds, knowledge effects and fan-letter bonuses. Each
 * reads and changes the AppData and player that its own new game created.
 */
using System.Linq;
using java.util;
using main;
using resource;
using script;
using Xunit;

namespace Game.Tests
{
	[Collection("game")]
	public class ScriptTests
	{
		// 出荷のマスターデータで新しいゲーム
		static AppData NewGame(int road)
		{
			AppData ap = new AppData();
			ap.LoadMasterData();
			ap.NewGame(road);
			return ap;
		}

		static Comic MakeComic(params int[] ranks)
		{
			Comic com = new Comic();
			com.name_ = "测试漫画";
			for (int i = 0; i < ranks.Length; i++)
			{
				com.rankHistory.AddElement(new int[] { ranks[i] });
			}
			return com;
		}

		[Fact]
		public void ShippedDataGivesEveryRoadPublishersWithTheirAdoptRules()
		{
			AppData ap = NewGame(0);
			for (int road = 0; road < 3; road++)
			{
				// Every road has at least two publishers. Each one belongs to its road, has ten
				// fan layers, and needs an adopt rule for every adopt type with five judge values.
				Assert.True(2 <= ap.publishData_[road].Length);
				for (int id = 0; id < ap.publishData_[road].Length; id++)
				{
					Publisher pub = ap.publishData_[road][id];
					Assert.Equal(road, pub.roadID_);
					Assert.Equal(10, pub.fanLayer_.Length);
					for (int type = 0; type < Adopt.typeStrList.Length; type++)
					{
						Assert.Contains(ap.adoptList_, a => a.companyID_ == id && a.type_ == type && a.judge_.Length == 5);
					}
				}
			}
			Publisher first = ap.publishData_[0][0];
			Assert.Equal("星光社", first.name);
			Assert.Equal("以热血王道为主的少年漫画杂志\n读者以少年层为中心", first.explain);
			Assert.Equal(new int[] { 1, 1, 3 }, first.winningTerm_[0]);
			Assert.Equal("恭喜！%s\\n获得了%s大赏！,这是奖金和奖杯", first.winningOKStr_);
			Assert.Equal(ap.comTheme_.Length, ComicData.combiList.Length);
			Assert.Equal(ap.comStage_.Length, ComicData.combiList[0].Length);
			Assert.True(ap.trophyList_.Length % 6 == 0);
		}

		[Fact]
		public void TermAnalysisNeedsEveryRowAndAddsItsWindowsOnlyWhenTrue()
		{
			AppData ap = NewGame(0);
			Publisher pub = ap.publishData_[0][0];
			// The script has two rows, "1,1,3" and "20,0". Between the failing call and the
			// passing call only the comic's rank history differs: 1,2,1 against 1,1,1.
			int[][] term = SerialEvent.ToScript("1,1,3;20,0");
			Vector window = new Vector();

			Assert.False(SerialEvent.TermAnalysis(window, term, "要接受吗？", MakeComic(1, 2, 1), pub));
			Assert.Equal(0, window.Size());

			Assert.True(SerialEvent.TermAnalysis(window, term, "要接受吗？", MakeComic(1, 1, 1), pub));
			Assert.Equal(1, window.Size());
			// A false result leaves the window list untouched. A true result appends exactly one
			// window, of type 3.
			Assert.Equal(3, ((EventWindow)window.ElementAt(0)).GetWindowType());

			// Row "3,50" compares money with 50: 49 fails and 50 passes, so 50 itself is enough.
			ap.player.haveMoney = 49;
			Assert.False(SerialEvent.TermAnalysis(window, SerialEvent.ToScript("3,50"), "", MakeComic(), pub));
			ap.player.haveMoney = 50;
			Assert.True(SerialEvent.TermAnalysis(window, SerialEvent.ToScript("3,50"), "", MakeComic(), pub));
		}

		[Fact]
		public void MoveAnalysisAppliesTheRowsWithinTheirLimits()
		{
			AppData ap = NewGame(1);
			Publisher pub = ap.publishData_[1][0];
			pub.confidence_ = 2;
			pub.fanLayer_[5][1] = 995;
			Comic com = MakeComic();
			com.param_[2] = 500;
			ap.player.haveMoney = 30;
			ap.player.playerFan_ = 9990;
			int exp = ap.player.stateList[13];
			Vector window = new Vector();

			// Traced by the assertions below: money 30 + 500 = 530, fans 9990 + 50 stop at
			// FAN_MAX, layer 5 at 995 + 10 stops at PUB_FAN_MAX, confidence goes from 2 to 3,
			// param 2 ends at 0, and experience rises by 20.
			SerialEvent.MoveAnalysis(window, SerialEvent.ToScript("1,500;2,50;3,5,10;4,1;0,2,-10;6,20;21,1,0,2"),
				"「%s」,真不错", com, pub, false);

			Assert.Equal(530, ap.player.haveMoney);
			Assert.Equal(SerialEvent.FAN_MAX, ap.player.playerFan_);
			Assert.Equal(SerialEvent.PUB_FAN_MAX, pub.fanLayer_[5][1]);
			Assert.Equal(3, pub.confidence_);
			Assert.Equal(0, com.param_[2]);
			Assert.Equal(exp + 20, ap.player.stateList[13]);
			Assert.Equal(3, window.Size());	// 親密度、経験値、会話
			Assert.Equal(0, ap.popUpMessage.Size());

			// With the last argument true, the change is reported through popUpMessage. Confidence
			// 3 minus 9 stops at 1.
			SerialEvent.MoveAnalysis(window, SerialEvent.ToScript("4,-9"), "", com, pub, true);
			Assert.Equal(1, pub.confidence_);
			Assert.Equal(1, ap.popUpMessage.Size());
		}

		[Fact]
		public void TheShippedFilmEventOpensTheFilmAdaptation()
		{
			AppData ap = NewGame(0);
			// The shipped film event is found by a phrase in its replacement text. First throws if
			// the data holds no such event.
			SerialEvent film = ap.comEvent_.First(e => e.moveRepParam_.Contains("电影化决定了"));
			Vector window = new Vector();
			SerialEvent.MoveAnalysis(window, film.moveScr_, film.moveRepParam_, MakeComic(), ap.publishData_[0][0], false);
			Assert.Equal(EventWindow.TYPE_BIG_EVENT, ((EventWindow)window.LastElement()).GetWindowType());
		}

		[Fact]
		public void PlanLevelsUpAtTheTableAndStrengthensItsScript()
		{
			AppData ap = NewGame(0);
			PlanData plan = ap.planData_[1];	// 取材旅行 1,3,8;2,2,1,3
			Assert.Equal(new int[] { 1, 3, 8 }, plan.GetMoveScript()[0]);
			// The third use reaches level 1. The first row's last value then goes from 8 to 10 and
			// the second row stays as it was. A fourth use does not level up again.
			Assert.False(plan.AddUseNum(1));
			Assert.False(plan.AddUseNum(1));
			Assert.True(plan.AddUseNum(1));
			Assert.Equal(1, plan.Lv_);
			Assert.Equal(new int[] { 1, 3, 10 }, plan.GetMoveScript()[0]);
			Assert.Equal(new int[] { 2, 2, 1, 3 }, plan.GetMoveScript()[1]);
			Assert.False(plan.AddUseNum(1));
		}

		[Fact]
		public void RankRewardsAreOnlyThoseNotYetOwnedAndNotListedTwice()
		{
			AppData ap = NewGame(0);
			Vector list = new Vector();
			ap.player.comicTheme_[2] = 0;
			ap.rankData_[0].GetList(list, RankData.LIST_THEME);	// 主题 1;2
			ap.rankData_[0].GetList(list, RankData.LIST_THEME);
			// comicTheme_[2] = 0 marks theme 2 as owned, which leaves theme 1. Calling GetList a
			// second time on the same vector adds no duplicate.
			Assert.Equal(1, list.Size());
			Assert.Equal(1, ((int[])list.ElementAt(0))[0]);
		}

		[Fact]
		public void FindOpensWhatItFindsOnlyOnce()
		{
			AppData ap = NewGame(2);
			FindData find = ap.findData_[0];	// 助手0、主题1、舞台1
			Vector v = find.ExeScript();
			// The find yields three entries, the first being {9, 0}. It sets openAssi_[0] and
			// comicTheme_[1] to 0, and running it a second time yields nothing.
			Assert.Equal(3, v.Size());
			Assert.Equal(new int[] { 9, 0 }, (int[])v.ElementAt(0));
			Assert.Equal(0, ap.player.openAssi_[0]);
			Assert.Equal(0, ap.player.comicTheme_[1]);
			Assert.Equal(0, find.ExeScript().Size());
		}

		[Fact]
		public void KnowEffectNeedsTheComicsThemeKnowledgeAndChapter()
		{
			AppData ap = NewGame(0);
			KnowEffect effect = ap.knowEffect_[0];	// 伏笔回收 主题3 知识50 5话
			Comic com = MakeComic();
			// setting_[1] holds the theme and setting_[3] the knowledge, checked against the
			// effect's theme 3 and knowledge 50. Chapter 5 passes, chapter 4 fails, and theme 2
			// fails.
			com.setting_ = new int[] { 0, 3, 0, 50 };
			com.serialNum_ = 5;
			Assert.True(effect.CheckExEffect(com));
			com.serialNum_ = 4;
			Assert.False(effect.CheckExEffect(com));
			com.serialNum_ = 5;
			com.setting_[1] = 2;
			Assert.False(effect.CheckExEffect(com));
		}

		[Fact]
		public void FanLetterBonusAddsFansAndExpAndTellsThePlayer()
		{
			AppData ap = NewGame(0);
			Publisher pub = ap.publishData_[0][0];
			Comic com = MakeComic();
			FanLetterEvent ev = new FanLetterEvent(0, com, pub);
			Assert.Equal(2, ev.scrWindow_.Size());
			int exp = ap.player.stateList[13];
			ev.ExecuteBonus();
			// The player's fans become 1 plus 2% of the publisher's fans, with integer division.
			// For example, 1234 fans give 1 + 2468 / 100 = 25.
			Assert.Equal(1 + pub.GetFanAllNum() * 2 / 100, ap.player.playerFan_);
			Assert.Equal(exp + 3, ap.player.stateList[13]);
			Assert.Equal(4, ev.scrWindow_.Size());
		}
	}
}
