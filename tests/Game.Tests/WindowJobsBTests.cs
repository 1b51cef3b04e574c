/*
 * Drives the serial, sale, discovery, reward, settings and report event windows through their real
 * factory methods, then asserts the player, publisher and comic state those windows write. Each
 * test builds the state it needs on the shared ap_ (often through Serial()), creates a window and
 * steps it frame by frame with Frame, a key and Shows from the base class. The helpers Run,
 * RunShowing and Talk wrap that stepping. SubEventTypes reads which follow-up windows were queued
 * on ap_.subEvent.
 */
using System;
using System.Linq;
using bririlin.unity.ui;
using java.util;
using main;
using mySystem.lib.geom;
using mySystem.ui;
using resource;
using script;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/** 連載・発売・発見・賞・報告の窓 を本物の道筋で開き、Pro が書く状態を確かめる */
	[Collection("game")]
	public class WindowJobsBTests : GameTestBase
	{
		/// <summary>
		/// Publisher 0 of the first publisher list, the publisher that Serial() binds the comic and
		/// the player's request to.
		/// </summary>
		private Publisher Pub
		{
			get { return ap_.publishData_[0][0]; }
		}

		/** 毎フレーム key を押して、終わるまで (最大 max フレーム) 回す */
		private bool Run(EventWindow w, int key, int max)
		{
			// Returns true on the first frame that finishes the window, or false once max frames
			// pass; a max of 0 returns false without stepping.
			for (int i = 0; i < max; i++) {
				if (Frame(w, key)) {
					return true;
				}
			}
			return false;
		}

		/** 一度描いてから、毎フレーム key を押して終わるまで (最大 max フレーム) 回す。途中で text が描かれていれば true */
		private bool RunShowing(EventWindow w, int key, int max, string text)
		{
			bool seen = false;
			for (int i = 0; i < max; i++) {
				// The first frame sends no key, so the window draws once before any input can move
				// it on.
				if (Frame(w, i == 0 ? 0 : key)) {
					return seen;
				}
				// Shows is checked only after a frame that did not finish, so text drawn only on
				// the closing frame is not counted.
				seen |= Shows(text);
			}
			// Running out of frames gives false even if the text was seen.
			return false;
		}

		/// <summary>
		/// Snapshot of the queued sub-event window types in queue order; each element is cast to
		/// EventWindow, so any other element type throws.
		/// </summary>
		private int[] SubEventTypes()
		{
			int[] t = new int[ap_.subEvent.Size()];
			for (int i = 0; i < t.Length; i++) {
				t[i] = ((EventWindow)ap_.subEvent.ElementAt(i)).GetWindowType();
			}
			return t;
		}

		/** 出版社 0 で連載中 (3 話目まで、二度順位が付いた) の漫画 */
		private Comic Serial()
		{
			Comic com = new Comic();
			// serialIndex_ below is set to 5 to match createID_, which is how the player's serial
			// points at this comic.
			com.name_ = "星之剑";
			com.createID_ = 5;
			com.comicState_ = 12;
			com.publisherIndex_ = 0;
			com.serialNum_ = 3;
			com.param_ = new int[] { 3000, 3000, 3000, 3000, 50 };
			// Two past ranks; the next-serial window appends a third.
			com.rankHistory.AddElement(new int[] { 8 });
			com.rankHistory.AddElement(new int[] { 5 });
			ap_.comicList_.AddElement(com);
			Player pl = ap_.player;
			pl.requestIndex_ = 0;
			// Request state 2 against publisher 0 marks the serial as running for the windows
			// under test.
			pl.requestState_[0] = 2;
			pl.serialIndex_ = 5;
			pl.createType_ = 2;
			return com;
		}

		/** 連載の会話を SELECT で読み進める。窓が終われば true、メニューに戻れば false */
		private bool Talk(EventWindow w)
		{
			for (int i = 0; i < 20; i++) {
				if (Frame(w, SELECT)) {
					return true;
				}
				// winExeNum_ 1 is taken as the window having fallen back to its choice menu, as
				// when a first request is turned down.
				if (w.winExeNum_ == 1) {
					return false;
				}
			}
			// Twenty SELECTs without either outcome means the conversation is stuck.
			throw new Exception("会話が終わらない");
		}

		//---------------------------------------------------------------
		// 連載 (NextSerial・RecieveSerial・SaleComic・BigEvent・KnowEvent)
		//---------------------------------------------------------------

		[Fact]
		public void NextSerialPaysTheFeeRanksTheChapterAndDrawingNextWeekStartsIt()
		{
			Comic com = Serial();
			Pub.exeSerialNum_ = 2;
			long money = ap_.player.haveMoney;
			// The expected fee is the publisher's default pay plus 50.
			int fee = Pub.GetPayDefault() + 50;
			EventWindow w = EventWindow.CreateNextSerial(-1);
			Assert.Equal(money + fee, ap_.player.haveMoney);
			Assert.Equal(4, ((EventWindow)ap_.popUpMessage.ElementAt(0)).GetWindowType());
			Assert.Equal(3, com.rankHistory.Size());
			Assert.InRange(((int[])com.rankHistory.LastElement())[0], 1, 20);
			// The chapter's params become the serial average and param_ is reset to five zeros for
			// the next chapter.
			Assert.Equal(new int[] { 3000, 3000, 3000, 3000, 50 }, com.serialAveParam_);
			Assert.Equal(new int[5], com.param_);

			Assert.False(Frame(w));
			Assert.True(Shows("画下周的"));
			// The first SELECT moves on to the create dialog (type 11) and the second finishes the
			// window, starting chapter 4 with a 7-day deadline.
			Assert.False(Frame(w, SELECT));		// 画下周的 → 創作開始
			Assert.Equal(11, w.dialog_.GetWindowType());
			Assert.True(Frame(w, SELECT));
			Assert.Equal(4, com.serialNum_);
			Assert.Equal(2, ap_.player.createType_);
			Assert.Equal(7, Pub.deadLine_);
			Assert.Equal(0, ap_.player.actionState[1]);
		}

		[Fact]
		public void ABreakIsTakenOnlyWhenAskedTwice()
		{
			Comic com = Serial();
			EventWindow w = EventWindow.CreateNextSerial(-1);
			// RIGHT moves the menu focus to the break option.
			Frame(w, RIGHT);					// 休刊
			Frame(w, SELECT);
			// The first request is refused and returns to the menu, leaving createType_ at 2; only
			// the second request sets it to 3 and rest count 1.
			Assert.False(Talk(w));				// 休载？你在说什么啊！
			Assert.Equal(2, ap_.player.createType_);
			Frame(w, SELECT);
			Assert.True(Talk(w));				// 我知道了
			Assert.Equal(3, ap_.player.createType_);
			Assert.Equal(1, com.restCount_);
			Assert.Equal(7, Pub.deadLine_);
		}

		[Fact]
		public void EndingTheSerialConfirmedTwiceEndsItAndCostsCloseness()
		{
			Comic com = Serial();
			// Confidence 4 drops by 2 when the serial ends, and visitWait_ becomes 2.
			Pub.confidence_ = 4;
			EventWindow w = EventWindow.CreateNextSerial(-1);
			Frame(w, LEFT);						// 连载结束
			Frame(w, SELECT);
			Assert.False(Talk(w));				// 完结？
			Assert.Equal(12, com.comicState_);
			Frame(w, SELECT);
			Assert.True(Talk(w));
			Assert.Equal(0, ap_.player.requestState_[0]);
			Assert.Equal(0, ap_.player.createType_);
			Assert.Equal(13, com.comicState_);
			// int.MinValue clears the player's serial link.
			Assert.Equal(int.MinValue, ap_.player.serialIndex_);
			Assert.Equal(2, Pub.confidence_);
			Assert.Equal(2, Pub.visitWait_);
			Assert.Equal(EventWindow.TYPE_CONFIDENCE_CHANGE, SubEventTypes().Last());
		}

		[Fact]
		public void TheLastChapterAtTheMaximumEndsTheSerialWithAReprint()
		{
			Comic com = Serial();
			// serialState_ 2 with serialNum_ at maxSerialNum_ makes the next chapter the last one.
			com.serialState_ = 2;
			com.serialNum_ = Pub.maxSerialNum_;
			long money = ap_.player.haveMoney;
			int fee = Pub.GetPayDefault();
			EventWindow w = EventWindow.CreateNextSerial(-1);
			// 増刷 5 万部の半分が売れ、その 1/220 が入る
			Assert.Equal(25000L, com.comicSaleAllNum_);
			// Integer division: 25000 / 220 = 113, so the player gains the fee plus 113.
			Assert.Equal(money + fee + 25000 / 220, ap_.player.haveMoney);
			Assert.Equal(13, com.comicState_);
			Assert.Equal(0, ap_.player.requestState_[0]);
			Assert.Equal(0, ap_.player.createType_);
			Assert.Equal(5, Pub.confidence_);
			Assert.Equal(int.MinValue, ap_.player.serialIndex_);
			// The ending state is written when the window is created; the message is only checked
			// afterwards.
			Assert.True(RunShowing(w, SELECT, 40, "到达了最大连载回数"));
			Assert.Equal(EventWindow.TYPE_CONFIDENCE_CHANGE, SubEventTypes()[0]);
		}

		[Fact]
		public void TheReceivedChapterRaisesTheBestParams()
		{
			Comic com = Serial();
			// The stored best params are merged per element with the chapter's
			// {3000,3000,3000,3000,50}: 5000 stays and each 0 rises.
			ap_.player.comicMaxParam_ = new int[] { 5000, 0, 0, 0, 0 };
			EventWindow w = EventWindow.CreateReceiveSerial(-1, Pub, com);
			Assert.False(Frame(w));
			Assert.True(Shows("的确拿到了原稿"));
			Assert.True(Frame(w, SELECT));
			Assert.Equal(new int[] { 5000, 3000, 3000, 3000, 50 }, ap_.player.comicMaxParam_);
		}

		[Fact]
		public void TheFirstVolumeOnSaleSetsTheSaleRateAndOpensTheReleaseEvent()
		{
			Comic com = Serial();
			// A rank of 1 becomes this week's latest rank.
			com.rankHistory.AddElement(new int[] { 1 });
			// The base rate is read before the window changes the comic; for a base of 1500 the
			// expected rate is 1500 * 12 / 10 = 1800.
			int rate = ap_.GetColSaleRate(com, Pub);
			EventWindow w = EventWindow.CreateSaleComic(-1, com);
			Assert.Equal(1, com.comicSaleNum_);
			Assert.True(Run(w, SELECT, 20));
			Assert.Equal(rate * 12 / 10, com.comicSaleRate_);		// 今週一位で 2 割増し
			// Type 5 is queued first, then the release big event.
			Assert.Equal(new int[] { 5, EventWindow.TYPE_BIG_EVENT }, SubEventTypes());
		}

		[Fact]
		public void TheReleaseEventSellsCopiesAndPays()
		{
			Comic com = Serial();
			com.comicSaleNum_ = 1;
			com.comicSaleRate_ = 3200;
			long money = ap_.player.haveMoney;
			EventWindow w = EventWindow.CreateBigEvent(-1, 0, com, Pub);
			// The release animation is long, so up to 5000 frames are allowed.
			Assert.True(Run(w, SELECT, 5000));
			// At least five rounds of 3200 copies are expected, with the sale rate dropping below
			// its start and at least 3000 / 160 = 18 added to money.
			Assert.True(3200 * 5 <= com.comicSaleAllNum_);
			Assert.True(com.comicSaleRate_ < 3200);
			Assert.True(money + 3000 / 160 <= ap_.player.haveMoney);
		}

		[Fact]
		public void AKnowledgeEventShowsTheEffectAndThenTheSerialHub()
		{
			Comic com = Serial();
			com.setting_ = new int[] { 0, 3, 0, 50 };	// 伏笔回收: テーマ 3、知識 50、5 話から
			com.serialNum_ = 5;
			EventWindow w = EventWindow.CreateKnowEvent(-1, com);
			// The expected text is the name of knowledge effect 0, and the serial hub is queued
			// last.
			Assert.True(RunShowing(w, SELECT, 100, ap_.knowEffect_[0].name_));
			Assert.Equal(EventWindow.TYPE_NEXT_SERIAL, SubEventTypes().Last());
		}

		//---------------------------------------------------------------
		// 連載イベント・ファンレター・発見
		//---------------------------------------------------------------

		[Fact]
		public void ASerialEventAcceptedAppliesItsMoveOnce()
		{
			Comic com = Serial();
			long money = ap_.player.haveMoney;
			int fan = ap_.player.playerFan_;
			// 商品化: 会話と「接受吗？」、受ければ 500 万円、固定ファン 300、販売レート 20
			EventWindow w = EventWindow.CreateSerialEvent(-1, ap_.comEvent_[0], com, Pub);
			// Accepting pays 500, adds 300 fans, sets the sale rate to 20 and clears flag 0, so
			// the event is not offered again.
			Assert.True(Run(w, SELECT, 40));
			Assert.Equal(money + 500, ap_.player.haveMoney);
			Assert.Equal(fan + 300, ap_.player.playerFan_);
			Assert.Equal(20, com.comicSaleRate_);
			Assert.Equal(0, com.serialEventFlag_[0]);
		}

		[Fact]
		public void ASerialEventRefusedTakesTheEvasionMove()
		{
			Comic com = Serial();
			Pub.confidence_ = 3;
			long money = ap_.player.haveMoney;
			EventWindow w = EventWindow.CreateSerialEvent(-1, ap_.comEvent_[0], com, Pub);
			// SELECT is pressed until the first script window of event 0 is type 3, the yes/no
			// question, with at most 20 presses.
			for (int i = 0; i < 20 && ((EventWindow)ap_.comEvent_[0].scrWindow_.ElementAt(0)).GetWindowType() != 3; i++) {
				Frame(w, SELECT);
			}
			Frame(w, RIGHT);					// 否
			Assert.True(Run(w, SELECT, 60));
			// Refusing costs one confidence point (3 to 2), leaves money alone, sets flag 0 to 1
			// and pops up one message.
			Assert.Equal(2, Pub.confidence_);
			Assert.Equal(money, ap_.player.haveMoney);
			Assert.Equal(1, com.serialEventFlag_[0]);
			Assert.Equal(1, ap_.popUpMessage.Size());		// 事件回避了
		}

		[Fact]
		public void AFanLetterAddsFansAndExp()
		{
			Comic com = Serial();
			int fan = ap_.player.playerFan_;
			int exp = ap_.player.stateList[13];
			// Fan gain is 1 plus 3% of the publisher's fan total, rounded down; a total of 250
			// gives 1 + 7 = 8.
			int add = 1 + Pub.GetFanAllNum() * 3 / 100;
			ap_.player.PublishFanLetter(1, com, Pub);
			EventWindow w = (EventWindow)ap_.subEvent.LastElement();
			Assert.Equal(EventWindow.TYPE_FANLETTER_EVENT, w.GetWindowType());
			Assert.True(Run(w, SELECT, 80));
			Assert.Equal(fan + add, ap_.player.playerFan_);
			// stateList[13] holds experience; a fan letter adds 5.
			Assert.Equal(exp + 5, ap_.player.stateList[13]);
		}

		[Fact]
		public void NewFindsOpenWhatTheyFindAndIntroduceTheAssistantAndThePublisher()
		{
			Player pl = ap_.player;
			// All five flags start at 1, and creating the window already sets them to 0.
			pl.openAssi_[0] = 1;
			pl.comicTheme_[1] = 1;
			pl.comicStage_[1] = 1;
			pl.openCompany_[1] = 1;
			pl.openPlan_[1] = 1;
			Vector v = new Vector();
			v.AddElement(new int[] { 0 });		// 助手 0、テーマ 1、舞台 1
			v.AddElement(new int[] { 1 });		// 出版社 1、企画 1
			EventWindow w = EventWindow.CreateNewFind(-1, v);
			Assert.Equal(new int[] { 0, 0, 0, 0, 0 }, new int[] { pl.openAssi_[0], pl.comicTheme_[1], pl.comicStage_[1], pl.openCompany_[1], pl.openPlan_[1] });
			Assert.False(Frame(w));
			Assert.True(Run(w, SELECT, 100));
			// Each find opens one follow-up: the assistant, then the publisher.
			Assert.Equal(new int[] { EventWindow.TYPE_FIND_ASSI, EventWindow.TYPE_FIND_COMPANY }, SubEventTypes());

			// Each follow-up must draw the name of what it introduces.
			Assert.True(RunShowing((EventWindow)ap_.subEvent.ElementAt(0), SELECT, 20, ap_.assiData_[0].name));
			Assert.True(RunShowing((EventWindow)ap_.subEvent.ElementAt(1), SELECT, 40, ap_.publishData_[0][1].name));
		}

		//---------------------------------------------------------------
		// 報酬・経験値
		//---------------------------------------------------------------

		[Fact]
		public void PickingARewardOpensThePlanThemeOrStage()
		{
			// Reward type 0, 1 and 2 opens a plan, a theme or a stage; index 2 is the entry
			// offered second in v.
			int[][] open = { ap_.player.openPlan_, ap_.player.comicTheme_, ap_.player.comicStage_ };
			for (int type = 0; type < 3; type++) {
				open[type][2] = 1;
				Vector v = new Vector();
				v.AddElement(new int[] { 1 });
				v.AddElement(new int[] { 2 });
				EventWindow w = EventWindow.CreateGetState(-1, type, v);
				Assert.False(Frame(w));
				Assert.True(Shows("发现！"));
				Assert.False(Frame(w, SELECT));		// 一覧へ
				// DOWN moves the list focus from candidate 1 to candidate 2.
				Assert.False(Frame(w, DOWN));		// 二つ目
				Assert.False(Frame(w, SELECT));
				Assert.True(Frame(w, SELECT));		// 得到了！
				// Picking entry 2 clears its flag and leaves one entry in v.
				Assert.Equal(0, open[type][2]);
				Assert.Equal(1, v.Size());
			}
		}

		[Fact]
		public void ExpCountsUpThenClosesWithTheFirstExpTip()
		{
			EventWindow w = EventWindow.CreateGetExp(-1, 5, "粉丝来信…");
			Assert.False(Frame(w, SELECT));		// 数え終わるまで閉じない
			Assert.True(Run(w, SELECT, 60));
			// Closing queues type 5 and no award race.
			Assert.Equal(new int[] { 5 }, SubEventTypes());		// 固定イベント 67
			Assert.False(ap_.CheckExeEvent(EventWindow.TYPE_AWARD_RACE));
		}

		[Fact]
		public void AFirstStageGivesItsExpAfterTheAnimation()
		{
			int exp = ap_.player.stateList[13];
			// Exp is volume / 10 * 3 + 1 clamped to 3..25; a volume of 45 gives 13, 0 gives 3 and
			// 100 gives 25.
			int point = AppData.Clamp(ap_.comStage_[0].volume / 10 * 3 + 1, 3, 25);
			EventWindow w = EventWindow.CreateFirstStageTheme(-1, 1, 0);
			Assert.False(Frame(w, SELECT));
			// No exp is given until the animation has run.
			Assert.Equal(exp, ap_.player.stateList[13]);
			Assert.True(Run(w, SELECT, 40));
			Assert.Equal(exp + point, ap_.player.stateList[13]);
		}

		//---------------------------------------------------------------
		// 設定の窓
		//---------------------------------------------------------------

		[Fact]
		public void TheRhythmIsChangedWithTheKeysAndTheRemainingDaysArePopped()
		{
			Comic com = new Comic();
			com.comicState_ = 1;
			// A comic in state 1 with a create end period gives the popped remaining-days message.
			com.createEndPeriod_ = 3000;
			ap_.comicList_.AddElement(com);
			ap_.player.actionState[1] = 0;
			ap_.player.createType_ = 1;
			ap_.player.stateList[9] = 1;
			ap_.lifeRhythm_ = 1;
			EventWindow w = EventWindow.CreateChangeRhythm(-1);
			Frame(w, RIGHT);					// 工作中: 闲适
			Frame(w, DOWN);
			Frame(w, LEFT);						// 无创作: 苛刻
			// SOFT2 applies both rows: stateList[9] goes from 1 to 2 and lifeRhythm_ from 1 to 0.
			Assert.True(Frame(w, SOFT2));
			Assert.Equal(2, ap_.player.stateList[9]);
			Assert.Equal(0, ap_.lifeRhythm_);
			Assert.Equal(4, ((EventWindow)ap_.popUpMessage.ElementAt(0)).GetWindowType());
		}

		[Fact]
		public void AutoDenialIsSetWithTheKeysOrATap()
		{
			Publisher pub = Pub;
			pub.readOneAutoDenial_ = 1;
			pub.serialAutoDenial_ = 1;
			// The last argument picks the row: 0 edits readOneAutoDenial_, 1 edits
			// serialAutoDenial_.
			EventWindow w = EventWindow.CreateAutoDenial(-1, pub, 0);
			Frame(w, RIGHT);					// 总是拒绝
			Assert.True(Frame(w, SELECT));
			Assert.Equal(0, pub.readOneAutoDenial_);

			w = EventWindow.CreateAutoDenial(-1, pub, 1);
			// The view must be bound to the window before its tap can reach the dialog.
			view_.SetAccessor(w);
			Frame(w);
			Assert.True(Shows("连载总是拒绝约稿么"));
			// 总是拒绝 のボタン: 中央に置かれた 230x132 の窓の (24,90) から 80x24
			int[] pos = GraphicsEx.GetAnchorPos(EventWindow.DISP_DIALOG_WIDTH, EventWindow.DISP_DIALOG_HEIGHT, 0, 0, 240, 240, 2);
			Assert.True(view_.Tap(pos[0] + 60, pos[1] + 100));
			Assert.True(Frame(w));
			Assert.Equal(0, pub.serialAutoDenial_);
		}

		[Fact]
		public void DeliveryYesCallsTheEditorNow()
		{
			new IApplication();
			new form.GameScene();
			// Anything queued before the window is created is cleared, so only what the window
			// queues is checked.
			ap_.subEvent.RemoveAllElements();
			Comic com = new Comic();
			com.comicState_ = 4;
			ap_.comicList_.AddElement(com);
			ap_.player.requestIndex_ = 0;
			ap_.player.requestState_[0] = 1;
			Pub.deadLine_ = 3;
			EventWindow w = EventWindow.CreateDelivery(-1);
			Assert.False(Frame(w));
			Assert.True(Shows("有现在就可以交的稿件么？"));
			// Yes sets the deadline from 3 to 0 and queues the deadline event.
			Assert.True(Frame(w, SELECT));		// 是
			Assert.Equal(0, Pub.deadLine_);
			Assert.Equal(new int[] { EventWindow.TYPE_DEAD_LINE }, SubEventTypes());
		}

		//---------------------------------------------------------------
		// 表示だけの窓
		//---------------------------------------------------------------

		[Fact]
		public void TheReportWindowsOpenDrawAndCloseOnSelect()
		{
			Comic com = Serial();
			com.gradePoint_ = new int[] { 2, 1, 0, 3, -1 };
			EventWindow[] ws = {
				EventWindow.CreateEvaluation(-1, com, Pub, 4),
				EventWindow.CreateConfidenceChange(-1, Pub, 1),
				EventWindow.CreateGeneralReport(-1, 1, new int[] { 100, 120 }),
				EventWindow.CreateCirculation(-1, Pub, new int[] { 10, 12 }),
				EventWindow.CreateAwardRace(-1, Pub, com),
				EventWindow.CreateComicParamInfo(-1),
				EventWindow.CreateBringing(-1, Pub),
				EventWindow.CreateWinning(-1, true, com, Pub),
			};
			// texts[i] must match ws[i]; it is also the assert message, so a failure names the
			// window.
			string[] texts = { "实在是太酷炫了！", "关系变好了", "100 → 120", "因为老师的人气部数上升了！", "下一个大赏发表", "画力", "登门", ap_.player.stateList[15] + "岁" };
			for (int i = 0; i < ws.Length; i++) {
				Assert.True(RunShowing(ws[i], SELECT, 1000, texts[i]), texts[i]);
			}
			// None of these windows queue a follow-up.
			Assert.Equal(0, ap_.subEvent.Size());
		}

		[Fact]
		public void TheSecondYearsFirstCeremonyFollowsTheFirstYearsSix()
		{
			// Setting stateList[2] and [3] to 2 gives the ceremony number 7, after the six of the
			// first year.
			ap_.player.stateList[2] = 2;
			ap_.player.stateList[3] = 2;
			Assert.True(RunShowing(EventWindow.CreateWinning(-1, true, Serial(), Pub), SELECT, 1000, "第7回"));
		}

				[Fact]
		public void TheAssetRankingPlacesThePlayerAndScrollsUntilSoft2()
		{
			ap_.player.maxHaveMoney_ = 600000;
			EventWindow w = EventWindow.CreateRanking(-1);
			// The player is placed into the fixed table, so the list has one more row.
			Assert.Equal(ap_.ranking_.Length + 1, w.rankingList_.Size());
			Assert.False(Frame(w));
			Assert.True(Shows("资产排名"));
			Assert.True(ScreenRecorder.LastFrame().Any(p => p.Contains("3位")) && Shows(ap_.player.GetFullName()));
			// 9 行見えるので、一番下までスクロールして一周する
			for (int i = 0; i < w.rankingList_.Size() - 7; i++) {
				Assert.False(Frame(w, DOWN));
			}
			Assert.Equal(0, w.winFocus_[0]);
			Assert.True(Frame(w, SOFT2));
		}

		[Fact]
		public void ThePlayPointBreakdownScrollsAndClosesOnSoft2()
		{
			EventWindow w = EventWindow.CreatePlayPoint(-1, ap_.player.netRank_, "现在游戏的详细情况");
			Assert.False(Frame(w));
			Assert.True(Shows("清关奖励"));
			Assert.False(Shows("资产排名"));
			// Seven DOWN presses scroll the asset ranking line into view.
			for (int i = 0; i < 7; i++) {
				Frame(w, DOWN);
			}
			Assert.True(Shows("资产排名"));
			Assert.True(Frame(w, SOFT2));
		}

		[Fact]
		public void TheSerialBalloonCentresTheCameraAndClosesOnATap()
		{
			Vector2D pos = new Vector2D(ap_.mainCurPos_.x + 200 * 4096, ap_.mainCurPos_.y + 100 * 4096);
			EventWindow w = EventWindow.CreateSerialBalloon(-1, pos);
			// Creating the balloon moves the main cursor to pos at once.
			Assert.Equal(new int[] { pos.x, pos.y }, new int[] { ap_.mainCurPos_.x, ap_.mainCurPos_.y });
			view_.SetAccessor(w);
			int x = ap_.mainCamera_.x;
			// Over 200 frames the window stays open while the camera moves.
			for (int i = 0; i < 200; i++) {
				Assert.False(Frame(w));
			}
			Assert.True(Shows("完成!!"));
			Assert.NotEqual(x, ap_.mainCamera_.x);
			// (120,120) is the centre of the 240x240 view; the tap is taken and the next frame
			// finishes.
			Assert.True(view_.Tap(120, 120));
			Assert.True(Frame(w));
		}

		[Fact]
		public void TheSpentPointsFloatUpAndCloseThemselves()
		{
			EventWindow w = EventWindow.CreateProblemTrans(-1, 30);
			Assert.False(Frame(w));
			// With no key pressed, the window closes by itself within 11 more frames.
			Assert.True(Run(w, 0, 11));
		}
	}
}
