/*
 * Exercises AppData on the shipped master data: new games per road, saving and loading, publisher
 * records and scoring, fixed events, local highscores, number drawing and room lookup. Each test
 * builds its own AppData with a fresh save folder.
 */
using System;
using System.IO;
using bririlin.unity.ui;
using main;
using mySystem.lib.geom;
using mySystem.ui;
using objects;
using resource;
using script;
using surface;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Tests in one xUnit collection do not run in parallel, which these need because Canvas,
	/// GameView and AppData are reached through shared instances.
	/// </summary>
	[Collection("game")]
	public class AppDataTests
	{
		// 新しい AppData にマスターデータを読み、セーブ先を空のフォルダにする
		private static AppData NewAppData()
		{
			// A unique folder for each call keeps one test's saves away from the others.
			Environment.SetEnvironmentVariable("GAME_SAVE_DIR", Path.Combine(Path.GetTempPath(), "appdata-" + Guid.NewGuid().ToString("N")));
			new Canvas();
			// GameView's constructor registers the instance that GetInstance returns, and Canvas
			// is built alongside it.
			new GameView();
			AppData ap = new AppData();
			ap.LoadMasterData();
			ap.LoadSettingData();
			return ap;
		}

		[Fact]
		public void NewGamePutsThePlayerOnTheRoadWithItsPublishersInHouseZero()
		{
			AppData ap = NewAppData();
			ap.NewGame(1);

			Assert.Equal(1, ap.player.myRoad_);
			Assert.NotEmpty(ap.publishData_[1]);
			for (int i = 0; i < ap.publishData_[1].Length; i++) {
				Assert.Equal(1, ap.publishData_[1][i].roadID_);
				Assert.Equal(i, ap.publishData_[1][i].ID);
			}
			Assert.Equal(0, ap.comicList_.Size());
			// The layout of house zero comes from roomSet[0]: row count, column count, and the
			// type of room (0,0).
			Assert.Equal(AppData.roomSet[0][0], ap.room_.Length);
			Assert.Equal(AppData.roomSet[0][1], ap.room_[0].Length);
			Assert.Equal(AppData.roomSet[0][2], ap.GetRoom(0, 0).roomType_);
			Human h = ap.GetPlayerHuman();
			Assert.Equal(new int[] { ap.player.headID_, ap.player.bodyID_ }, new int[] { h.headID_, h.bodyID_ });
			Assert.Equal(1, ap.systemSettingInfo_[7]);
		}

		[Fact]
		public void SaveThenLoadBringsBackTheGame()
		{
			AppData ap = NewAppData();
			ap.NewGame(0);
			ap.player.haveMoney = 1234;
			ap.player.stateList[3] = 7;
			ap.player.stateList[4] = 21;
			Comic com = new Comic();
			com.name_ = "海贼";
			com.createID_ = 5;
			com.param_[2] = 4200;
			ap.comicList_.AddElement(com);
			ap.publishData_[0][0].confidence_ = 4;
			ap.GetRoom(0, 0).obj_[0].Init(2, 1, 1);
			ap.ExeFixedEvent(2);
			ap.assiData_[0].pay_ = 19;
			// 飛んでいる能力アップは残り、吹き出しは残らない
			ap.effectObj_.AddElement(ObjectBase.CreateParamUpObj(ObjectBase.PARAM_UP_DEVELOP, 300, 10, 10, 0));
			ap.effectObj_.AddElement(ObjectBase.CreateBalloon(ObjectBase.BALLOON_PEN_IRE, 0, 0));
			ap.SaveGameData();

			AppData ap2 = new AppData();
			ap2.LoadMasterData();
			ap2.LoadSettingData();
			// Right after LoadSettingData, index 7 of the system settings reads 0; the game itself
			// comes back only with LoadSaveData.
			Assert.Equal(0, ap2.systemSettingInfo_[7]);
			ap2.LoadSaveData(true);
			Assert.Equal(1234L, ap2.player.haveMoney);
			Assert.Equal(new int[] { 7, 21 }, new int[] { ap2.player.stateList[3], ap2.player.stateList[4] });
			Assert.Equal("海贼", ap2.GetComic(5).name_);
			Assert.Equal(4200, ap2.GetComic(5).param_[2]);
			Assert.Equal(4, ap2.publishData_[0][0].confidence_);
			RoomObject o = ap2.GetRoom(0, 0).obj_[0];
			Assert.Equal(new int[] { 2, 1, 1 }, new int[] { o.defType, o.objType_, o.angle_ });
			Assert.NotNull(ap2.GetPlayerHuman());
			Assert.False(ap2.CheckExeEvent(2));
			Assert.Equal(19, ap2.assiData_[0].pay_);
			Assert.Equal(1, ap2.effectObj_.Size());
			ObjectBase up = (ObjectBase)ap2.effectObj_.ElementAt(0);
			// Running the carried-over effect to its end applies its 300 to param 2, so 4200 + 300
			// = 4500.
			while (!up.Process()) {
			}
			Assert.Equal(4500, ap2.GetComic(5).param_[2]);
		}

		[Fact]
		public void LoadWithoutASaveLeavesNoPlayer()
		{
			AppData ap = NewAppData();
			ap.LoadSaveData(false);
			Assert.Null(ap.player);
			// With no save file, the player stays null and the settings hold 3 at index 1 and 1 at
			// index 7.
			Assert.Equal(new int[] { 3, 1 }, new int[] { ap.systemSettingInfo_[1], ap.systemSettingInfo_[7] });
		}

		[Fact]
		public void APublisherRecordOfTheShippedFileIsReadField()
		{
			AppData ap = NewAppData();
			string line = null;
			// The first line that is neither blank nor starts with "#" is the sample record, and
			// its raw fields are compared with what Load stored.
			foreach (string l in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "res", "publisher.txt"))) {
				if (l.Trim().Length != 0 && !l.StartsWith("#")) {
					line = l;
					break;
				}
			}
			string[] f = line.Split('|');
			Publisher p = new Publisher();
			p.Load(line);
			Assert.Equal(f[0], p.name);
			Assert.Equal(int.Parse(f[1]), p.roadID_);
			Assert.Equal(f[3], p.magazineName);
			Assert.Equal(int.Parse(f[6]), p.releaseDate_.Length);
			Assert.Equal(ap.comEvent_.Length, p.fanAddCount_[2].Length);
			Assert.Equal(new byte[] { 1, 1, 1 }, p.getTrophyFlag_);
			// 三つの道どれにも出版社がある
			for (int road = 0; road < 3; road++) {
				Assert.NotEmpty(ap.publishData_[road]);
			}
		}

		[Fact]
		public void APublisherWeighsItsPolicyParamMoreWhenJudgingAComic()
		{
			AppData ap = NewAppData();
			ap.NewGame(0);
			Publisher p = ap.publishData_[0][0];
			Comic com = new Comic();
			com.param_ = new int[] { 1000, 2000, 3000, 4000, 50 };
			p.policy_ = Publisher.POLICY_PICTURE;
			// 10*0.4 + 20*0.25 + 30*0.25 + 40*0.25 + 50*0.25 (切り捨て)
			Assert.Equal(4 + 5 + 7 + 10 + 12, p.ColComicPoint(com, false));
			p.policy_ = Publisher.POLICY_UNIQUE;
			// Under POLICY_UNIQUE, the first term drops to 2 and the fourth rises to 16, while the
			// other three keep their values.
			Assert.Equal(2 + 5 + 7 + 16 + 12, p.ColComicPoint(com, false));
		}

		[Fact]
		public void FixedEventsOpenTheirWindowOnceWhenOnceOnly()
		{
			AppData ap = NewAppData();
			ap.NewGame(0);

			Assert.True(ap.CheckExeEvent(2));
			ap.ExeFixedEvent(2);
			Assert.Equal(1, ap.subEvent.Size());
			Assert.Equal(5, ((EventWindow)ap.subEvent.ElementAt(0)).GetWindowType());
			Assert.False(ap.CheckExeEvent(2));
			// A second run of the once-only event adds no window, so the count stays at 1.
			ap.ExeFixedEvent(2);
			Assert.Equal(1, ap.subEvent.Size());

			ap.ExeFixedEvent(ap.popUpMessage, 1);
			Assert.Equal(4, ((EventWindow)ap.popUpMessage.ElementAt(0)).GetWindowType());

			// 何度でも起きるイベント
			ap.ExeFixedEvent(EventWindow.TYPE_CONFIDENCE_CHANGE);
			Assert.True(ap.CheckExeEvent(EventWindow.TYPE_CONFIDENCE_CHANGE));
			Assert.Equal(2, ap.subEvent.Size());
		}

		[Fact]
		public void AHigherPlayPointBecomesTheRoadsHighscoreAndIsKept()
		{
			AppData ap = NewAppData();
			ap.NewGame(2);
			Comic com = new Comic();
			com.comicSaleAllNum_ = 5000;
			ap.comicList_.AddElement(com);

			// -1 clears the stored road-2 highscore so the computed play point replaces it; the
			// later score + 100 is kept because it is higher.
			ap.SetLocalHighscore(2, -1);
			ap.UpdateHighPlayPoint();
			long score = ap.player.netRank_.highScore;
			Assert.Equal(ap.player.netRank_.ColHighScore(), score);
			Assert.Equal(score, ap.GetLocalHighscore(2));
			Assert.Equal(ap.player.GetFullName(), ap.GetHighscoreName(2));
			Assert.Equal(new long[] { score, 5000, 1 }, new long[] { ap.netRankPoint_[2].highScore, ap.netRankPoint_[2].maxSaleNum_, ap.netRankPoint_[2].createComicNum_ });

			ap.SetLocalHighscore(2, score + 100);
			ap.UpdateHighPlayPoint();
			Assert.Equal(score + 100, ap.GetLocalHighscore(2));

			ap.SaveSettingData();
			AppData ap2 = new AppData();
			ap2.LoadSettingData();
			Assert.Equal(score + 100, ap2.GetLocalHighscore(2));
			Assert.Equal(ap.player.GetFullName(), ap2.GetHighscoreName(2));
			// After reload, the local highscore is score + 100 while netRankPoint_ still holds the
			// computed score, so the two are stored separately.
			Assert.Equal(score, ap2.netRankPoint_[2].highScore);
		}

		[Fact]
		public void ANumberIsCutFromTheDigitStripAndAnchored()
		{
			AppData ap = NewAppData();
			Graphics g = new Graphics();
			GraphicsEx.SetOffsetPos(0, 0);
			UnityEngine.ScreenRecorder.BeginFrame();
			// 右寄せ (4): 8 ドットの升、間 1 で 3 桁 = 幅 26、'3' は (1 + 3 * 8, 80) の升
			Assert.Equal(26, AppData.DrawNumImage(g, ap.commonImg.GetImg(1), "305", 100, 10, 1, 80, 8, 12, 1, 4));
			// 跳ねる版: 桁ごとにコマが 2 遅れる
			int[] r = AppData.DrawNumAnimeImage(g, ap.commonImg.GetImg(1), "12", 10, 10, 1, 80, 8, 12, 0, 1, new int[] { 0, 1, 2, 3, 4, 5 }, 5);
			UnityEngine.ScreenRecorder.EndFrame();
			// The bouncing version returns {16, 1}, and its two digits land at x 10 and 18 with y
			// 5 and 7.
			Assert.Equal(new int[] { 16, 1 }, r);
			// The three fixed digits start at 74 = 100 - 26 and step by 9 (8 wide plus a gap of
			// 1); the source x is 1 + digit * 8, so '5' is at 41.
			Assert.Equal(new string[] {
				"image common_1 at 74,10 src 25,80,8,12",
				"image common_1 at 83,10 src 1,80,8,12",
				"image common_1 at 92,10 src 41,80,8,12",
				"image common_1 at 10,5 src 9,80,8,12",
				"image common_1 at 18,7 src 17,80,8,12",
			}, UnityEngine.ScreenRecorder.LastFrame().ToArray());
			// ColScore_4 splits a value into four decimal digits, leading zeros included.
			Assert.Equal(new int[] { 0, 0, 3, 4 }, AppData.ColScore_4(34));
		}

		[Fact]
		public void AFieldPointFindsTheRoomWhoseFloorHoldsIt()
		{
			AppData ap = NewAppData();
			ap.NewGame(0);
			Room r = ap.GetRoom(1, 1);
			// A point 110 right and 55 down from room (1,1)'s position maps back to that room, and
			// a point far outside every room gives null.
			Vector2D p = ap.GetRoomArrayPos(r.pos_.x + 110, r.pos_.y + 55);
			Assert.Equal(new int[] { 1, 1 }, new int[] { p.x, p.y });
			Assert.Null(ap.GetRoomArrayPos(-1000, -1000));
		}
	}
}
