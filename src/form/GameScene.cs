/*
 * Runs the game scene's per-frame logic and part of its drawing. Process always advances timers
 * and flying effects. It then gives the frame to the first open sub-event, the net ranking, the
 * work window, the main menu or the walk-point editor, in that order. Only on the bare field does
 * it read keys, cursor and camera and advance the clock. AddMinute rolls minutes into hours and
 * days, and each hour and day drives work progress, stamina, deadlines, reviews, visits, sales,
 * awards, trophies and monthly finds. Most outcomes are queued as EventWindow objects in
 * ap_.subEvent, and time stops while any is open. State is shared through ap_ and stateList, where
 * index 2 is the year, 3 the month, 4 the day, 5 the hour and 6 the minute.
 */
using System;
using bririlin.unity.graphics;
using bririlin.unity.surface;
using bririlin.unity.ui;
using java.util;
using main;
using mySystem.io;
using mySystem.lib.counter;
using mySystem.lib.geom;
using mySystem.ui;
using objects;
using resource;
using script;
using surface;

namespace form
{
	public partial class GameScene
	{
		/// <summary>
		/// Render adds this height when centring the 240x240 area and puts the request timer just
		/// beneath it.
		/// </summary>
		public const int TOP_INFOBAR_SIZE = 24;
		/// <summary>
		/// This is both the vertical pitch of the zoom buttons and the height of each button's
		/// sprite frame.
		/// </summary>
		public const int PINCH_SCALE_PADDING = 35;

		// 時計: 1 フレームに進む分 (起きている間 / 寝ている間)
		private const int CLOCK_AWAKE_MINUTE = 2;
		private const int CLOCK_SLEEP_MINUTE = 20;
		// 締切・連載の原稿取りに来る時刻
		private const int DEAD_LINE_HOUR = 20;
		// 仕事の始まる時刻と、リズム (苛刻 / 普通 / 闲适) ごとの終わる時刻 (28 = 翌 4 時)
		private const int WORK_START_HOUR = 9;
		/// <summary>
		/// Values above 24 run past midnight, so an end of 28 makes IsWorkTime count 9:00 through
		/// 3:59 the next morning as work. The array is indexed by the rhythm, so the rhythm must be
		/// 0 to 2.
		/// </summary>
		private static readonly int[] WORK_END_HOUR = { 28, 23, 18 };
		// 体力 (x10): 働いた 1 時間で減る分、寝た 1 時間で戻る分
		private const int WORK_PHYSICAL = 10;
		private const int SLEEP_PHYSICAL = 20;
		// 編集の来訪・原稿を読む演出のフレーム数
		private const int PRODUCTION_FRAME = 40;
		// 自動セーブマークを出すフレーム数
		private const int AUTO_SAVE_MARK_FRAME = 60;
		// 救急車が走るフレーム数
		private const int RESCUE_CAR_FRAME = 80;
		// 販売数の記録メッセージを出すフレーム数
		private const int SALE_ACHIEVE_FRAME = 90;
		// 器材の絵の大きさ (RoomObject.itemDrawInfo)
		private const int OBJ_SIZE = 32;
		// 最大販売数を更新した NEW を出す日数
		private const int MAX_SALE_NEW_DAY = 7;
		// 新しいゲームの始まる月 (1 年目 4 月、Player)
		private const int FIND_START_MONTH = 4;
		// 出版社が次に来るまでの日数
		private const int VISIT_WAIT_DAY = 7;
		// 知識: 一日に最大の 1/KNOW_RECOVER_RATE 戻る
		private const int KNOW_RECOVER_RATE = 10;
		// 原稿の進み PARAM_UP_RATE ごとに、描く人の能力 1 で原稿の能力が 1 上がる
		private const int PARAM_UP_RATE = 600;
		// 原稿の四つの段階 (构想 个性、分镜 故事、草稿 角色、上墨 画力) の吹き出しと、上墨を手伝う助手の吹き出し
		private static readonly int[] WORK_STEP_BALLOON = { ObjectBase.BALLOON_KOUSOU_TYUU, ObjectBase.BALLOON_NE_MU_SAGYOU, ObjectBase.BALLOON_SHITAGAKI, ObjectBase.BALLOON_PEN_IRE };
		/// <summary>
		/// WorkParamUp indexes WORK_STEP_BALLOON by the stage just entered, while an assistant gets
		/// a random entry of ASSI_BALLOON.
		/// </summary>
		private static readonly int[] ASSI_BALLOON = { ObjectBase.BALLOON_HAIKEI_WO_KAKOU, ObjectBase.BALLOON_SYUUTYUUSENNDA, ObjectBase.BALLOON_BETANURI, ObjectBase.BALLOON_TO_N_HARI, ObjectBase.BALLOON_GUNNSYUUWO_KAKUZO, ObjectBase.BALLOON_HOWAITO_DA };
		// 月の日数
		private static readonly int[] MONTH_DAY = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
		// 拡大ボタン 131072|i の倍率
		private static readonly int[] SCALE_LIST = { 100, 150, 200 };
		// 販売数の記録 (万册)
		private static readonly long[] SALE_ACHIEVE_LIST = { 10L, 50L, 100L, 500L, 1000L, 5000L };

		// タッチの種類: フィールドの部屋 (値 = 行*16+列)、メニューの行
		private const int TOUCH_FIELD = 0x400000;
		/// <summary>
		/// These type constants are ORed with a small value: DrawField packs a room and object
		/// slot, and DrawMainMenu adds the menu position.
		/// </summary>
		private const int TOUCH_MENU = 0x410000;

		// メニューの項目 (CALL_MENU_PRIZE = 15、CALL_MENU_NETRANK = 16 は EventWindow)
		private const int CALL_MENU_PROBLEM = 0;
		private const int CALL_MENU_SHOPPING = 1;
		private const int CALL_MENU_GO_OUT = 2;
		private const int CALL_MENU_PROFILE = 3;
		private const int CALL_MENU_DETAILS = 4;
		private const int CALL_MENU_PUBLISHER = 5;
		private const int CALL_MENU_ADD_ROOM = 6;
		private const int CALL_MENU_ADD_ASSI = 7;
		private const int CALL_MENU_GROW_ASSI = 8;
		private const int CALL_MENU_RANKING = 9;
		private const int CALL_MENU_PLAY_POINT = 10;
		private const int CALL_MENU_RHYTHM = 11;
		private const int CALL_MENU_MOVE = 12;
		private const int CALL_MENU_ASSI_INFO = 13;
		/// <summary>
		/// The list is in display order, and MENU_NAME must line up with it entry by entry.
		/// MenuSelect switches on the entry, not the position, so positions 9 and 14 reach the
		/// EventWindow constants.
		/// </summary>
		private static readonly int[] MENU_LIST = {
			CALL_MENU_PROBLEM, CALL_MENU_SHOPPING, CALL_MENU_GO_OUT, CALL_MENU_PROFILE,
			CALL_MENU_DETAILS, CALL_MENU_PUBLISHER, CALL_MENU_ADD_ROOM, CALL_MENU_ADD_ASSI,
			CALL_MENU_GROW_ASSI, EventWindow.CALL_MENU_PRIZE, CALL_MENU_RANKING, CALL_MENU_PLAY_POINT,
			CALL_MENU_RHYTHM, CALL_MENU_MOVE, EventWindow.CALL_MENU_NETRANK, CALL_MENU_ASSI_INFO,
		};
		private static readonly string[] MENU_NAME = {
			"修行", "购物", "外出", "个人",
			"作品", "出版社", "增筑", "雇佣助手",
			"助手成长", "漫画奖", "资产排名", "得分",
			"变更节奏", "搬家", "网络排名", "助手信息",
		};
		// メニューの一列の行数
		private const int MENU_ROW = 8;

		public AppData ap_;
		public Canvas gc_;
		public GameView view_;
		public Offscreen offscreenObject_;
		/// <summary>
		/// This frame counter is incremented by Process and passed to _draw by DynamicRender.
		/// </summary>
		public int draw_;
		public bool refreshFlag_;
		/// <summary>
		/// DrawField sets this to 1000 + row*16 + column before each room, so a logged draw error
		/// names the room.
		/// </summary>
		public int errLine_;
		public bool debugWalkPointMode;
		public int moonMoveCount_;
		/// <summary>
		/// The moon position is in 4096-scaled fixed point and is set by MoveMoon.
		/// </summary>
		public Vector2D moonPos_;
		/// <summary>
		/// The production counters are -1 when idle; otherwise they count frames since start up to
		/// PRODUCTION_FRAME.
		/// </summary>
		public int meetingProduction_;
		public int readingProduction_;
		public int autoSaveCount_;
		public Counter blink;
		public bool monthMoveFlag_;
		public Counter clockMoveCount_;
		public static int[] TJump = { 0, 3, 5, 6, 5, 3, 0 };
		/// <summary>
		/// SaleDayPro stores the serial comic's daily sales rate here, together with that day's
		/// drop.
		/// </summary>
		public int saleRate_;
		public int subRate_;
		/// <summary>
		/// The milestone is in units of 10,000 copies, and its display frames count down to -1.
		/// </summary>
		public int comicSaleAchieveValue_;
		public int comicSaleAchieveCount_;
		public int cursorPressCnt_;
		public bool focusCameraFlag_;
		/// <summary>
		/// ColMapBBox fills this box, and CenterHouse puts cursor and camera at its centre.
		/// </summary>
		public Rectangle mapBBox;
		public Vector2D curAPos_;
		public int cursorInvisibleCount_;
		public int adjustExeNum_;
		public Vector2D adjustOrgPos_;
		public Vector2D adjustWorkPos_;

		// メインメニュー
		public bool menuOpen_;
		public int menuFocus_;
		// 来訪中の出版社、読まれている原稿
		public Publisher meetingPub_;
		public Comic readingCom_;
		// 救急車 (-1 = 走っていない)、倒れて休んでいる間 true
		public int rescueCarCount_;
		public bool restFlag_;
		// ネットランキング画面 (開いている間 null でない)
		public NetRank.RankSample rank_;

		/// <summary>
		/// The scene registers itself in ap_.forms_ and starts every production and animation
		/// counter at -1. CenterHouse and MoveMoon then place camera and moon from the current
		/// rooms and hour.
		/// </summary>
		public GameScene()
		{
			ap_ = AppData.GetInstance();
			gc_ = Canvas.GetInstance();
			view_ = GameView.GetInstance();
			ap_.forms_[AppData.FORMID_GAME] = this;

			moonPos_ = new Vector2D(-40 * 4096, 30 * 4096);
			meetingProduction_ = -1;
			readingProduction_ = -1;
			autoSaveCount_ = -1;
			comicSaleAchieveValue_ = -1;
			comicSaleAchieveCount_ = -1;
			rescueCarCount_ = -1;
			blink = new Counter(8);
			clockMoveCount_ = new Counter(2);
			mapBBox = new Rectangle(0, 0, 0, 0);
			curAPos_ = new Vector2D();
			adjustWorkPos_ = new Vector2D();

			CenterHouse();
			MoveMoon();
		}

		#region 一フレームの処理

		public override void Process()
		{
			Player pl = ap_.player;
			draw_++;
			clockMoveCount_.Count();
			// The milestone display counts down from SALE_ACHIEVE_FRAME to -1.
			if (0 <= comicSaleAchieveCount_)
			{
				comicSaleAchieveCount_--;
			}
			// The car counts up from 0 and is parked at -1 after RESCUE_CAR_FRAME (80) frames. At
			// 4 pixels per frame it moves from x 240 to x -76 on its last frame.
			if (0 <= rescueCarCount_)
			{
				rescueCarCount_++;
				if (RESCUE_CAR_FRAME <= rescueCarCount_)
				{
					rescueCarCount_ = -1;
				}
			}
			// 仕事場に飛ぶもの (窓が開いていても飛び終わって原稿に足す)
			for (int i = ap_.effectObj_.Size() - 1; 0 <= i; i--)
			{
				// Iterating backwards keeps indices valid while finished effects are removed.
				if (((ObjectBase)ap_.effectObj_.ElementAt(i)).Process())
				{
					ap_.effectObj_.RemoveElementAt(i);
				}
			}

			// 窓が開いている間は時間が止まる
			if (0 < ap_.subEvent.Size())
			{
				// Only the front window runs, and a finished one is removed so the next starts on
				// a later frame. The return pauses clock, keys and menu.
				EventWindow ew = (EventWindow)ap_.subEvent.ElementAt(0);
				if (ew.Process())
				{
					ap_.subEvent.RemoveElement(ew);
				}
				return;
			}
			// ネットランキング: エラーは一度ダイアログで出す、SOFT2 で閉じたら戻る
			if (rank_ != null)
			{
				// errState is cleared once the dialog is queued, so the error shows once. While
				// that dialog is open the branch above returns first, and Update resumes after it
				// closes.
				if (rank_.errState != 0)
				{
					ap_.subEvent.AddElement(EventWindow.CreateDialogWindow(-1, rank_.errState == NetRank.RankSample.ERR_STATE_SCORE_ZERO ? "没有可登记的得分" : MyConnection.GetHttpErrorText(), 0));
					rank_.errState = 0;
				}
				else if (rank_.Update())
				{
					rank_ = null;
					gc_.SetSoftLabel(string.Empty, string.Empty);
				}
				return;
			}
			// 窓の後に入るお金
			if (ap_.eventAfterAddMoney_ != 0)
			{
				pl.haveMoney += ap_.eventAfterAddMoney_;
				ap_.eventAfterAddMoney_ = 0;
			}
			// Popups run alongside the field and do not stop time.
			if (0 < ap_.popUpMessage.Size())
			{
				EventWindow pop = (EventWindow)ap_.popUpMessage.ElementAt(0);
				if (pop.Process())
				{
					ap_.popUpMessage.RemoveElement(pop);
				}
			}

			for (int i = 0; i < ap_.human_.Size(); i++)
			{
				((Human)ap_.human_.ElementAt(i)).Process();
			}

			// 計画の実行・外出 (時間は進む。外出は出かけている時間だけ: 出来事を見せている間と使い切った後は止まる)
			if (ap_.workWindow_ != null)
			{
				// work is kept in a local so the clock still moves on the frame the window closes.
				EventWindow work = ap_.workWindow_;
				if (work.Process())
				{
					ap_.workWindow_ = null;
				}
				bool goOut = work.GetWindowType() == EventWindow.TYPE_GO_OUT_HOME;
				// Plan execution passes int.MaxValue, so the normal step applies. A go-out passes
				// the minutes left only while winExeNum_ is 1 and no dialog is open, and otherwise
				// 0, which holds the clock. With 120 minutes total and 119 used, at most 1 minute
				// passes.
				ClockPro(!goOut ? int.MaxValue : work.winExeNum_ == 1 && work.dialog_ == null ? work.goOutAllMinute_ - work.goOutNowMinute_ : 0);
				return;
			}

			if (menuOpen_)
			{
				MenuPro();
				return;
			}

			if (debugWalkPointMode)
			{
				if (ProAdjustWalkPoint())
				{
					debugWalkPointMode = false;
				}
				return;
			}

			// 窓もメニューも無い画面のソフトキー
			gc_.SetSoftLabel(string.Empty, string.Empty);
			// ProductionPro runs before KeyPro so a finished production queues its window first.
			// If a key opens the menu or a window, cursor, camera and clock wait for a later
			// frame.
			ProductionPro();
			KeyPro();
			if (menuOpen_ || 0 < ap_.subEvent.Size())
			{
				return;
			}

			CursorPro();
			GraphicsEx.CenterCamera(ap_.mainCamera_, ap_.mainCurPos_, 240, 240, 200, 1);
			ClockPro(int.MaxValue);
		}

		// このフレームに押されたボタン
		private void KeyPro()
		{
			// Opening the menu returns at once, so no other key is handled that frame.
			if (CanvasEx.GetKeyD(gc_, 1 << 25))
			{
				menuOpen_ = true;
				menuFocus_ = 0;
				return;
			}
			if (CanvasEx.GetKeyD(gc_, 1 << 26))
			{
				ap_.subEvent.AddElement(EventWindow.CreateCreateStart(-1, null, 0));
			}
			if (CanvasEx.GetKeyD(gc_, 1 << 29))
			{
				ap_.subEvent.AddElement(EventWindow.CreateDelivery(-1));
			}
			// 連載: 締切の日に今週の原稿ができていれば、こちらから渡す
			Player pl = ap_.player;
			// Hand-in requires a serial (createType_ 2) on its pickup day (deadLine_ 0) with the
			// chapter finished (createEndFlag_ 0, set by HourPro). The && order means publishData_
			// is indexed only for serials.
			if (CanvasEx.GetKeyD(gc_, 1 << 30) && pl.createType_ == 2 && ap_.publishData_[pl.myRoad_][pl.requestIndex_].deadLine_ == 0 && ap_.GetComic(pl.serialIndex_).createEndFlag_ == 0)
			{
				SerialWeekPro(ap_.publishData_[pl.myRoad_][pl.requestIndex_]);
			}
		}

		// 編集の来訪・原稿を読む演出が終わったら窓を開く
		private void ProductionPro()
		{
			// Each production runs from 0 to PRODUCTION_FRAME (40). On frame 40 its window is
			// queued and the counter returns to -1.
			if (0 <= meetingProduction_)
			{
				meetingProduction_++;
				if (PRODUCTION_FRAME <= meetingProduction_)
				{
					meetingProduction_ = -1;
					ap_.subEvent.AddElement(EventWindow.CreateRequest(-1, meetingPub_));
					meetingPub_ = null;
				}
			}
			if (0 <= readingProduction_)
			{
				readingProduction_++;
				if (PRODUCTION_FRAME <= readingProduction_)
				{
					// readingCom_ and meetingPub_ are cleared once handed over. DrawMeeting and
					// DrawReader read them only while the counters are 0 or above.
					readingProduction_ = -1;
					// 結果の窓は、作るときに積まれるファンレターより前に
					int at = ap_.subEvent.Size();
					ap_.subEvent.InsertElementAt(EventWindow.CreateReadOneResult(-1, readingCom_), at);
					readingCom_ = null;
				}
			}
		}

		#endregion

		#region 時計

		// 時計を進める (max 分まで): 仕事の時間は遅く、寝ている間は速く。計画の実行中 (forwardClockFlag) は寝ずに進む
		private void ClockPro(int max)
		{
			// Awake time adds CLOCK_AWAKE_MINUTE (2) per call and otherwise CLOCK_SLEEP_MINUTE
			// (20), so idle hours pass ten times faster. max caps either step.
			if (ap_.player.forwardClockFlag || IsWorkTime(ap_.player.stateList[5]))
			{
				AddMinute(Math.Min(CLOCK_AWAKE_MINUTE, max));
			}
			else
			{
				AddMinute(Math.Min(CLOCK_SLEEP_MINUTE, max));
			}
		}

		private void AddMinute(int minute)
		{
			int[] st = ap_.player.stateList;
			st[6] += minute;
			// The loop handles steps longer than an hour. HourPro gets the hour that just ended,
			// before st[5]++. When the hour wraps, DayPro runs before the 20:00 check. The moon
			// follows each new hour.
			while (Player.TimeHourWidth <= st[6])
			{
				st[6] -= Player.TimeHourWidth;
				HourPro(st[5]);
				st[5]++;
				if (24 <= st[5])
				{
					st[5] = 0;
					DayPro();
				}
				if (st[5] == DEAD_LINE_HOUR)
				{
					DeadLineHourPro();
				}
				MoveMoon();
			}
		}

		// 起きて働く時間か (創作中は stateList[9]、それ以外は lifeRhythm_ のリズム)
		private bool IsWorkTime(int hour)
		{
			// restFlag_ wins over the rhythm, so a collapsed player sleeps until HourPro clears
			// it.
			int rhythm = ap_.player.actionState[1] == 0 ? ap_.player.stateList[9] : ap_.lifeRhythm_;
			if (restFlag_)
			{
				return false;
			}
			int end = WORK_END_HOUR[rhythm];
			// With an end of 28, hours 9-23 and 0-3 count as work. With an end of 18, only 9-17
			// do.
			if (24 < end)
			{
				return WORK_START_HOUR <= hour || hour < end - 24;
			}
			return WORK_START_HOUR <= hour && hour < end;
		}

		// 一時間が過ぎた: 働いた時間は原稿が進んで体力が減る、寝た時間は体力が戻る
		private void HourPro(int hour)
		{
			Player pl = ap_.player;
			// The stamina cap is 10 times the first total parameter, so a parameter of 8 caps
			// physicalPoint_ at 80.
			int max = pl.GetTotalParam()[0] * 10;
			if (!IsWorkTime(hour))
			{
				pl.physicalPoint_ = Math.Min(pl.physicalPoint_ + SLEEP_PHYSICAL, max);
				// restFlag_ clears once stamina reaches half the cap, for example 40 of 80.
				if (restFlag_ && max / 2 <= pl.physicalPoint_)
				{
					restFlag_ = false;
				}
				return;
			}
			// There is no progress after completion (actionState[1] set below), when
			// actionState[3] is set, or for createType_ 3.
			if (pl.actionState[1] != 0 || pl.createType_ == 3 || pl.actionState[3] != 0)
			{
				return;
			}
			Comic com = GetCreateComic();
			// before is kept so WorkParamUp can measure this hour's progress and any stage
			// crossed.
			int before = com.createNowPeriod_;
			com.createNowPeriod_ += pl.GetCreateSpeed();
			WorkParamUp(com, before);
			pl.physicalPoint_ = Math.Max(pl.physicalPoint_ - WORK_PHYSICAL, 0);
			if (pl.physicalPoint_ <= 0)
			{
				// 倒れて体力が半分戻るまで休む。器材に道具があれば使うか聞く (否は入院)、無ければ救急車
				restFlag_ = true;
				RoomObject item = null;
				Vector objs = ap_.GetRoomAllObj();
				// The loop keeps the last object that holds an item.
				for (int i = 0; i < objs.Size(); i++)
				{
					if (((RoomObject)objs.ElementAt(i)).item_ != null)
					{
						item = (RoomObject)objs.ElementAt(i);
					}
				}
				if (item != null)
				{
					ap_.subEvent.AddElement(EventWindow.CreateUseItem(-1, item, 1));
				}
				else
				{
					rescueCarCount_ = 0;
					ap_.ExeFixedEvent(49);
				}
			}
			// Completion clamps progress and sets createEndFlag_ 0, which KeyPro checks. It also
			// sets actionState[1] to 1, which stops further hours of progress.
			if (com.createEndPeriod_ <= com.createNowPeriod_)
			{
				com.createNowPeriod_ = com.createEndPeriod_;
				com.createEndFlag_ = 0;
				pl.actionState[1] = 1;
				if (pl.createType_ == 2)
				{
					// 連載の今週分ができた: 締切の日に編集が取りに来る
					ap_.subEvent.AddElement(EventWindow.CreateSerialBalloon(-1, new Vector2D(ap_.mainCurPos_)));
				}
				else
				{
					ap_.subEvent.AddElement(EventWindow.CreateWritingCompleteWindow(-1, com));
					com.comicState_ = 4;
				}
			}
		}

		// 描いた一時間: 原稿は四つの段階で進み、主人公は今の段階の能力を、助手は上墨に画力を、この時間の進みの分だけ原稿に飛ばす
		private void WorkParamUp(Comic com, int before)
		{
			// Stages are quarters of createEndPeriod_. With an end of 100, before 20 and progress
			// 10, step = 0 and next = 1, so balloon 1 marks the second stage. index 3 reads
			// GetTotalParam()[5]. A first hour gives balloon 0, and reaching the end gives none.
			int progress = Math.Min(com.createNowPeriod_, com.createEndPeriod_) - before;
			int step = Math.Min(before * 4 / com.createEndPeriod_, 3);
			int next = (before + progress) * 4 / com.createEndPeriod_;
			int balloon = before == 0 ? 0 : (next != step && next < 4 ? next : -1);
			int index = 3 - step;
			int wait = 0;
			for (int i = 0; i < ap_.human_.Size(); i++)
			{
				Human h = (Human)ap_.human_.ElementAt(i);
				// The protagonist (def type 0) adds the stage's parameter. An assistant adds
				// param_[1] only at index 0, the last stage, and is skipped otherwise.
				int skill = h.GetDefType() == 0 ? ap_.player.GetTotalParam()[2 + index] : (index == 0 ? ap_.assiData_[h.assistantID_].param_[1] : 0);
				if (skill <= 0)
				{
					continue;
				}
				int x = h.pos_.x / 4096;
				int y = h.pos_.y / 4096;
				// The amount is skill*progress*400/PARAM_UP_RATE, so skill 5 and progress 10 give
				// 2000/600 = 3.
				ap_.effectObj_.AddElement(ObjectBase.CreateParamUpObj(ObjectBase.PARAM_UP_PICTURE + index, skill * progress * 4 * 100 / PARAM_UP_RATE, x - 20, y - 44, wait));
				ap_.effectObj_.AddElement(ObjectBase.CreateQualityUpPoint(index, wait));
				if (0 <= balloon)
				{
					ap_.effectObj_.AddElement(ObjectBase.CreateBalloon(h.GetDefType() == 0 ? WORK_STEP_BALLOON[balloon] : ASSI_BALLOON[CanvasEx.GetRandInt(gc_, ASSI_BALLOON.Length)], x - 36, y - 62));
				}
				// Each person's effects start 4 later than the previous person's.
				wait += 4;
			}
		}

		// 創作中の漫画 (連載中は連載の漫画、それ以外は最後の漫画)
		private Comic GetCreateComic()
		{
			// Serials use serialIndex_; any other type takes the newest comic in comicList_.
			if (ap_.player.createType_ == 2 || ap_.player.createType_ == 3)
			{
				return ap_.GetComic(ap_.player.serialIndex_);
			}
			return (Comic)ap_.comicList_.LastElement();
		}

		// 夜 8 時: 締切の日なら編集が原稿を取りに来る
		private void DeadLineHourPro()
		{
			Player pl = ap_.player;
			// This runs every 20:00 but acts only on the pickup day (deadLine_ 0). Serials go to
			// SerialWeekPro, and active one-shot requests get the pickup window.
			if (pl.requestIndex_ == int.MinValue)
			{
				return;
			}
			Publisher pub = ap_.publishData_[pl.myRoad_][pl.requestIndex_];
			if (pub.deadLine_ != 0)
			{
				return;
			}
			if (pl.createType_ == 2 || pl.createType_ == 3)
			{
				SerialWeekPro(pub);
			}
			else if (pl.requestState_[pl.requestIndex_] == 1 || pl.requestState_[pl.requestIndex_] == 2)
			{
				DeadLineExe(false);
			}
		}

		// 連載: 今週の原稿 (休載なら無し) を渡して次の週へ。原稿には連載イベント (週に一つまで) と知識効果が付く
		private void SerialWeekPro(Publisher pub)
		{
			Player pl = ap_.player;
			Comic com = ap_.GetComic(pl.serialIndex_);
			int effect = int.MinValue;
			if (pl.createType_ == 2)
			{
				ap_.subEvent.AddElement(EventWindow.CreateReceiveSerial(-1, pub, com));
				// Only the first matching event is queued. Candidates are those already flagged on
				// the comic or with attribute_ 1.
				for (int i = 0; i < ap_.comEvent_.Length; i++)
				{
					SerialEvent ev = ap_.comEvent_[i];
					if ((com.serialEventFlag_[i] != 0 || ev.attribute_ == 1) && SerialEvent.TermAnalysis(new Vector(), ev.termScr_, ev.termRepParam_, com, pub))
					{
						ap_.subEvent.AddElement(EventWindow.CreateSerialEvent(-1, ev, com, pub));
						break;
					}
				}
				// 知識効果の履歴: 最後が今週の話 (NextSerial が読む)
				effect = com.GetKnowEffect();
				// The history shifts left, dropping the oldest entry, and this week's effect fills
				// the last slot: [a,b,c] becomes [b,c,e].
				Array.Copy(com.knowEffectHistory_, 1, com.knowEffectHistory_, 0, com.knowEffectHistory_.Length - 1);
				com.knowEffectHistory_[com.knowEffectHistory_.Length - 1] = effect;
			}
			// A collected volume goes on sale every Comic.SerialType.LENGTH chapters, using
			// serialNum_ at hand-over.
			bool sale = pl.createType_ == 2 && com.serialNum_ % (int)Comic.SerialType.LENGTH == 0;
			// 知識効果があれば知識イベント (閉じると NextSerial を開く)
			ap_.subEvent.AddElement(effect != int.MinValue ? EventWindow.CreateKnowEvent(-1, com) : EventWindow.CreateNextSerial(-1));
			if (sale)
			{
				ap_.subEvent.AddElement(EventWindow.CreateSaleComic(-1, com));
			}
		}

		// 日付が変わった
		private void DayPro()
		{
			int[] st = ap_.player.stateList;
			st[4]++;
			// stateList[10] cycles 0 to 6 as the weekday.
			st[10] = (st[10] + 1) % 7;
			monthMoveFlag_ = false;
			// MONTH_DAY is indexed by month-1 and has 28 days for February every year.
			if (MONTH_DAY[st[3] - 1] < st[4])
			{
				st[4] = 1;
				st[3]++;
				monthMoveFlag_ = true;
				// Wages are paid at every month change, December included, before the year rolls
				// over.
				PayAssistants();
				if (12 < st[3])
				{
					st[3] = 1;
					st[2]++;
				}
				if (st[3] == st[16])
				{
					st[15]++;
				}
			}
			clockMoveCount_.Reset();
			// 計画の速さの効果が一日減る、知識が少し戻る
			if (0 < ap_.player.createSpeedBoost_[1])
			{
				ap_.player.createSpeedBoost_[1]--;
			}
			// Knowledge regains a tenth of stateList[19] per day, for example 45 when that value
			// is 450.
			ap_.AddKnowPoint(st[19] / KNOW_RECOVER_RATE);

			// The daily steps run in a fixed order: deadlines count down before reviews and
			// visits. The save comes last, so it includes everything changed today.
			DeadLineDayPro();
			ReadOneDayPro();
			VisitDayPro();
			SaleDayPro();
			AwardDayPro();
			TrophyDayPro();
			FindDayPro();

			if (ap_.player.maxHaveMoney_ < ap_.player.haveMoney)
			{
				ap_.player.maxHaveMoney_ = ap_.player.haveMoney;
			}

			// 自動セーブ
			ap_.SaveGameData();
			autoSaveCount_ = AUTO_SAVE_MARK_FRAME;
		}

		// 月の始め: 雇っている助手の月給を払う
		private void PayAssistants()
		{
			int pay = 0;
			for (int i = 0; i < ap_.human_.Size(); i++)
			{
				Human h = (Human)ap_.human_.ElementAt(i);
				// Only humans of def type 1 draw a wage, summed from assiData_. The popup appears
				// only if the total is above 0.
				if (h.GetDefType() == 1)
				{
					pay += ap_.assiData_[h.assistantID_].pay_;
				}
			}
			if (0 < pay)
			{
				ap_.player.haveMoney -= pay;
				ap_.AddPopup(EventWindow.CreatePopUpMessage(-1, ap_.player.headID_, ap_.player.bodyID_, "支付了助手的月薪\n" + pay + "万円", 0, 1));
			}
		}

		// 依頼・連載の締切が一日近づく
		private void DeadLineDayPro()
		{
			Player pl = ap_.player;
			if (pl.requestIndex_ == int.MinValue)
			{
				return;
			}
			if (pl.requestState_[pl.requestIndex_] != 1 && pl.requestState_[pl.requestIndex_] != 2)
			{
				return;
			}
			Publisher pub = ap_.publishData_[pl.myRoad_][pl.requestIndex_];
			// The count stops at 0, the day DeadLineHourPro treats as pickup.
			if (0 < pub.deadLine_)
			{
				pub.deadLine_--;
			}
		}

		// 渡した・送った原稿の審査が一日進み、終われば編集が読む
		private void ReadOneDayPro()
		{
			Player pl = ap_.player;
			for (int i = 0; i < ap_.comicList_.Size(); i++)
			{
				Comic com = (Comic)ap_.comicList_.ElementAt(i);
				// States 9, 2 and 19 await review, and readOneWait_ counts the days left.
				if (com.comicState_ != 9 && com.comicState_ != 2 && com.comicState_ != 19)
				{
					continue;
				}
				if (0 < com.readOneWait_)
				{
					com.readOneWait_--;
				}
				// Only one production runs at a time. Once a read starts, later comics that are
				// ready wait for another day.
				if (0 < com.readOneWait_ || 0 <= readingProduction_ || 0 <= meetingProduction_)
				{
					continue;
				}
				if (com.comicState_ != 9)
				{
					// 投稿・持ち込み: 依頼の無いときに、送った編集部の依頼として読む
					Publisher pub = ap_.publishData_[pl.myRoad_][com.publisherIndex_];
					// A publisher with confidence_ above 3 sends the manuscript back as state 4,
					// the finished state CheckDeliveryOK looks for.
					if (3 < pub.confidence_)
					{
						// 連載を頼む仲の編集部は読み切りを読まない: 原稿は手元に戻る (締切に渡せる)
						com.comicState_ = 4;
						ap_.AddPopup(EventWindow.CreatePopUpMessage(-1, pub.headID_, pub.bodyID_, "「" + com.name_ + "」\n原稿退回来了", 0, 0));
						continue;
					}
					if (pl.requestIndex_ != int.MinValue && pl.requestState_[pl.requestIndex_] != 0)
					{
						continue;
					}
					// A read submission becomes the active request of its publisher, and that
					// publisher's confidence_ is raised to at least 1.
					pub.contributionCount_++;
					if (pub.confidence_ < 1)
					{
						pub.confidence_ = 1;
					}
					pl.requestIndex_ = com.publisherIndex_;
				}
				readingCom_ = com;
				readingProduction_ = 0;
			}
		}

		// 出版社の来訪: 依頼も連載も無いとき、待ちの尽きた出版社が依頼に来る
		private void VisitDayPro()
		{
			Player pl = ap_.player;
			if (pl.requestIndex_ != int.MinValue && pl.requestState_[pl.requestIndex_] != 0)
			{
				return;
			}
			if (pl.createType_ == 2 || pl.createType_ == 3 || 0 <= meetingProduction_ || 0 <= readingProduction_)
			{
				return;
			}
			Publisher[] list = ap_.publishData_[pl.myRoad_];
			for (int i = 0; i < list.Length; i++)
			{
				Publisher pub = list[i];
				// Publishers with openCompany_ nonzero or confidence_ below 1 are skipped.
				if (pl.openCompany_[i] != 0 || pub.confidence_ < 1)
				{
					continue;
				}
				if (0 < pub.visitWait_)
				{
					pub.visitWait_--;
					continue;
				}
				// Once a visit has started, other publishers due today keep a wait of 0 and try
				// again the next day.
				if (0 <= meetingProduction_)
				{
					continue;
				}
				// The wait is reset before the auto-denial check, so a denied visit also waits
				// VISIT_WAIT_DAY days.
				pub.visitWait_ = VISIT_WAIT_DAY;
				// 自動で断る設定 (0 = いつも断る)
				int denial = pub.confidence_ <= 3 ? pub.readOneAutoDenial_ : pub.serialAutoDenial_;
				if (denial == 0)
				{
					continue;
				}
				pub.visitCount_++;
				meetingPub_ = pub;
				meetingProduction_ = 0;
			}
		}

		// 単行本の売れ行き: 一日分売れて印税が入り、勢いが落ちる
		private void SaleDayPro()
		{
			Player pl = ap_.player;
			if (0 < pl.maxSaleUpdateAnimCount_)
			{
				pl.maxSaleUpdateAnimCount_--;
			}
			for (int i = 0; i < ap_.comicList_.Size(); i++)
			{
				Comic com = (Comic)ap_.comicList_.ElementAt(i);
				if (com.comicSaleNum_ <= 0 || com.comicSaleRate_ <= 0)
				{
					continue;
				}
				long before = com.comicSaleAllNum_;
				// A rate of 4000 adds 4000 copies and 25 money (4000/160), and lowers the rate by
				// 201 to 3799. The +1 lets a small rate reach 0.
				com.comicSaleAllNum_ += com.comicSaleRate_;
				pl.haveMoney += com.comicSaleRate_ / 160;
				int sub = com.comicSaleRate_ / 20 + 1;
				com.comicSaleRate_ = Math.Max(com.comicSaleRate_ - sub, 0);
				// 最大販売数を更新したら何日か NEW を出す
				if (pl.netRank_.maxSaleNum_ < com.comicSaleAllNum_)
				{
					pl.netRank_.maxSaleNum_ = com.comicSaleAllNum_;
					pl.maxSaleUpdateAnimCount_ = MAX_SALE_NEW_DAY;
				}
				if (pl.serialIndex_ == com.createID_)
				{
					saleRate_ = com.comicSaleRate_;
					subRate_ = sub;
				}
				for (int k = 0; k < SALE_ACHIEVE_LIST.Length; k++)
				{
					// A milestone fires when the day's total crosses its line, that is before <
					// line <= after, so each fires once. If several are crossed in one day, the
					// largest wins.
					long line = SALE_ACHIEVE_LIST[k] * 10000L;
					if (before < line && line <= com.comicSaleAllNum_)
					{
						comicSaleAchieveValue_ = (int)SALE_ACHIEVE_LIST[k];
						comicSaleAchieveCount_ = SALE_ACHIEVE_FRAME;
					}
				}
			}
		}

		// 大賞: 偶数月の 1 日に競争状況、15 日に発表 (連載中の雑誌)
		private void AwardDayPro()
		{
			Player pl = ap_.player;
			int[] st = pl.stateList;
			// Awards run only in even months, on day 1 and day 15.
			if (st[3] % 2 != 0 || (st[4] != 1 && st[4] != 15))
			{
				return;
			}
			if ((pl.createType_ != 2 && pl.createType_ != 3) || pl.requestIndex_ == int.MinValue)
			{
				return;
			}
			Publisher pub = ap_.publishData_[pl.myRoad_][pl.requestIndex_];
			Comic com = ap_.GetComic(pl.serialIndex_);
			if (st[4] == 1)
			{
				// 提名: 条件を満たせば候補 (nominatFlag_ 0)、結果の会話は競争状況の後に
				bool nominated = pub.getTrophyFlag_[2] != 0 && SerialEvent.TermAnalysis(ap_.subEvent, pub.nominatTerm_, pub.nominatTermStr_, com, pub);
				pub.nominatFlag_ = (byte)(nominated ? 0 : 1);
				ap_.subEvent.AddElement(EventWindow.CreateAwardRace(-1, pub, com));
				if (pub.getTrophyFlag_[2] != 0)
				{
					SerialEvent.MoveAnalysis(ap_.subEvent, nominated ? pub.nominatOKMove_ : pub.nominatNGMove_, nominated ? pub.nominatOKStr_ : pub.nominatNGStr_, com, pub, false);
				}
				return;
			}
			// 発表は候補になった作品だけ
			if (pub.getTrophyFlag_[2] == 0 || pub.nominatFlag_ != 0)
			{
				return;
			}
			// nominatFlag_ is set to 1 so the announcement runs once.
			pub.nominatFlag_ = 1;
			bool win = SerialEvent.TermAnalysis(ap_.subEvent, pub.winningTerm_, pub.winningTermStr_, com, pub);
			ap_.subEvent.AddElement(EventWindow.CreateWinning(-1, win, com, pub));
			SerialEvent.MoveAnalysis(ap_.subEvent, win ? pub.winningOKMove_ : pub.winningNGMove_, win ? pub.winningOKStr_ : pub.winningNGStr_, com, pub, false);
			if (win)
			{
				// A win closes the prize and grants the first open trophy whose mode_ equals the
				// publisher ID.
				pub.getTrophyFlag_[2] = 0;
				for (int i = 0; i < ap_.trophyList_.Length; i++)
				{
					if (ap_.trophyList_[i].mode_ == pub.ID && pl.openTrophy_[i] != 0)
					{
						GetTrophy(i);
						break;
					}
				}
			}
		}

		// 出版社のでない漫画奖: 条件 (effectScr_) を満たした日に獲る
		private void TrophyDayPro()
		{
			Player pl = ap_.player;
			for (int i = 0; i < ap_.trophyList_.Length; i++)
			{
				ObjectBase trophy = ap_.trophyList_[i];
				// mode_ below 0 marks trophies not tied to a publisher. A nonzero openTrophy_
				// means the trophy is not yet won.
				if (trophy.mode_ < 0 && pl.openTrophy_[i] != 0 && CheckTrophy(trophy.effectScr_))
				{
					GetTrophy(i);
					ap_.AddPopup(EventWindow.CreatePopUpMessage(-1, pl.headID_, pl.bodyID_, "获得了\n「" + trophy.name_ + "」", 0, 1));
				}
			}
		}

		// 漫画奖の条件: 1 销量100万册 2 销量1000万册 3 电影化 4 连载100话 5 资产1亿 6 全部大赏 7 固定粉丝1000人 8 作品50作 9 其他全部
		private bool CheckTrophy(int scr)
		{
			Player pl = ap_.player;
			int prize = 0;
			int other = 0;
			// prize counts open publisher trophies and other counts open non-publisher ones. Case
			// 9 therefore passes only when every publisher trophy is won and it is the last other
			// trophy left open.
			for (int i = 0; i < ap_.trophyList_.Length; i++)
			{
				bool left = pl.openTrophy_[i] != 0;
				prize += left && 0 <= ap_.trophyList_[i].mode_ ? 1 : 0;
				other += left && ap_.trophyList_[i].mode_ < 0 ? 1 : 0;
			}
			int serial = 0;
			for (int i = 0; i < ap_.comicList_.Size(); i++)
			{
				serial = Math.Max(serial, ((Comic)ap_.comicList_.ElementAt(i)).serialNum_);
			}
			switch (scr)
			{
			case 1: return 1000000L <= pl.netRank_.maxSaleNum_;
			case 2: return 10000000L <= pl.netRank_.maxSaleNum_;
			case 3: return 0 < pl.netRank_.movieGuest_;
			case 4: return 100 <= serial;
			case 5: return 10000L <= pl.maxHaveMoney_;
			case 6: return prize == 0;
			case 7: return 1000 <= pl.playerFan_;
			case 8: return 50 <= ap_.comicList_.Size();
			case 9: return prize == 0 && other == 1;
			}
			// Any other script number never passes.
			return false;
		}

		// i 番の漫画奖を今日の日付で獲る
		private void GetTrophy(int i)
		{
			int[] st = ap_.player.stateList;
			// openTrophy_ 0 marks the trophy as won, and the date comes from the stateList year,
			// month and day.
			ap_.player.openTrophy_[i] = 0;
			ap_.trophyList_[i].getYear_ = st[2];
			ap_.trophyList_[i].getMonth_ = st[3];
			ap_.trophyList_[i].getDate_ = st[4];
		}

		// 新発見: 月の始めに、始めてから何か月目かの番号の発見が届く
		private void FindDayPro()
		{
			int[] st = ap_.player.stateList;
			if (st[4] != 1)
			{
				return;
			}
			// Year 1, month 5 gives 0*12+5-4-1 = 0, the first find. The starting April gives -1
			// and is skipped, as is any index past findData_.
			int index = (st[2] - 1) * 12 + st[3] - FIND_START_MONTH - 1;
			if (0 <= index && index < ap_.findData_.Length)
			{
				Vector v = new Vector();
				v.AddElement(new int[] { index });
				ap_.subEvent.AddElement(EventWindow.CreateNewFind(-1, v));
			}
		}

		// 月: 夜 (18 時～6 時) に右から左へ渡る
		private void MoveMoon()
		{
			int[] st = ap_.player.stateList;
			// night maps 18:00 to 0 and 5:00 to 11, and 12 or more is daytime. At 21:00, night is
			// 3, x = 240-66 = 174 and y = 30+9 = 39. The moon is highest at midnight (y 30).
			int night = (st[5] + 6) % 24;
			if (12 <= night)
			{
				moonPos_.x = -40 * 4096;
				return;
			}
			moonPos_.x = (240 - night * 22) * 4096;
			moonPos_.y = (30 + Math.Abs(6 - night) * 3) * 4096;
		}

		#endregion

		#region メインメニュー

		private void MenuPro()
		{
			gc_.SetSoftLabel(string.Empty, "返回");
			// The menu closes on cancel or on the same key that opened it.
			if (CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL) || CanvasEx.GetKeyD(gc_, 1 << 25))
			{
				menuOpen_ = false;
				return;
			}
			if (CanvasEx.GetKeyD(gc_, Canvas.KEY_UP))
			{
				// Up and down wrap around the 16 entries.
				menuFocus_ = (menuFocus_ + MENU_LIST.Length - 1) % MENU_LIST.Length;
			}
			if (CanvasEx.GetKeyD(gc_, Canvas.KEY_DOWN))
			{
				menuFocus_ = (menuFocus_ + 1) % MENU_LIST.Length;
			}
			// These keys move focus by one MENU_ROW (8) column, and the checks keep focus inside
			// the list.
			if (CanvasEx.GetKeyD(gc_, 65536) && MENU_ROW <= menuFocus_)
			{
				menuFocus_ -= MENU_ROW;
			}
			if (CanvasEx.GetKeyD(gc_, 262144) && menuFocus_ + MENU_ROW < MENU_LIST.Length)
			{
				menuFocus_ += MENU_ROW;
			}
			if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK))
			{
				MenuSelect(menuFocus_);
			}
		}

		// メニューの index 番目の窓を開く
		private void MenuSelect(int index)
		{
			// The menu closes first, so the chosen window opens over the bare field.
			menuOpen_ = false;
			menuFocus_ = index;
			Player pl = ap_.player;
			switch (MENU_LIST[index])
			{
			case CALL_MENU_PROBLEM:
			case CALL_MENU_SHOPPING:
				// Problem and shopping share one window, with mode 0 or 1.
				ap_.subEvent.AddElement(EventWindow.CreateProblem(-1, MENU_LIST[index] == CALL_MENU_PROBLEM ? 0 : 1));
				break;
			case CALL_MENU_GO_OUT:
				ap_.subEvent.AddElement(EventWindow.CreateGoOutHome(-1));
				break;
			case CALL_MENU_PROFILE:
				ap_.subEvent.AddElement(EventWindow.CreateProfileWindow(-1));
				break;
			case CALL_MENU_DETAILS:
				ap_.subEvent.AddElement(EventWindow.CreateDetails(-1, null));
				break;
			case CALL_MENU_PUBLISHER:
				ap_.subEvent.AddElement(EventWindow.CreateSelectPublisherWindow(-1, 1));
				break;
			case CALL_MENU_ADD_ROOM:
				AddRoomSelect();
				break;
			case CALL_MENU_ADD_ASSI:
				ap_.subEvent.AddElement(EventWindow.CreateAddAssistant(-1));
				break;
			case CALL_MENU_GROW_ASSI:
				ap_.subEvent.AddElement(EventWindow.CreateGrowAssi(-1));
				break;
			case CALL_MENU_ASSI_INFO:
				ap_.subEvent.AddElement(EventWindow.CreateAssiInfo(-1));
				break;
			case EventWindow.CALL_MENU_PRIZE:
				ap_.subEvent.AddElement(EventWindow.CreateTrophy(-1, int.MinValue));
				break;
			case CALL_MENU_RANKING:
				ap_.subEvent.AddElement(EventWindow.CreateRanking(-1));
				break;
			case CALL_MENU_PLAY_POINT:
				ap_.UpdateHighPlayPoint();
				ap_.subEvent.AddElement(EventWindow.CreatePlayPoint(-1, pl.netRank_, "现在游戏的详细情况"));
				break;
			case CALL_MENU_RHYTHM:
				ap_.subEvent.AddElement(EventWindow.CreateChangeRhythm(-1));
				break;
			case CALL_MENU_MOVE:
				ap_.subEvent.AddElement(EventWindow.CreateMove(-1));
				break;
			case EventWindow.CALL_MENU_NETRANK:
				// From now on Process hands each frame to rank_ until Update finishes.
				rank_ = new NetRank.RankSample();
				rank_.Init();
				break;
			}
		}

		// 増築: 空いているマス (最後の増築は右端の列) を選ぶ
		private void AddRoomSelect()
		{
			int add = ap_.player.stateList[18];
			if (3 <= add)
			{
				if (add == 3)
				{
					ap_.subEvent.AddElement(EventWindow.CreateAddRoomSelect(-1, ap_.room_[0].Length - 1, 0, 0));
				}
				else
				{
					ap_.subEvent.AddElement(EventWindow.CreateDialogWindow(-1, "已经不能再增筑了", 0));
				}
				return;
			}
			// Columns are searched first, from the top row, and the first ROOM_NONE cell is
			// offered.
			for (int i = 0; i < ap_.room_[0].Length; i++)
			{
				for (int j = 0; j < ap_.room_.Length; j++)
				{
					if (ap_.room_[j][i].roomType_ == Room.ROOM_NONE)
					{
						ap_.subEvent.AddElement(EventWindow.CreateAddRoomSelect(-1, i, j, 0));
						return;
					}
				}
			}
			ap_.subEvent.AddElement(EventWindow.CreateDialogWindow(-1, "没有可以增筑的地方", 0));
		}

		// メニューを描く (窓と同じ原点: 情報バーの下の 240x240)
		private void DrawMainMenu(Graphics g)
		{
			int w = EventWindow.DISP_WINDOW_WIDTH;
			int h = 218;
			AppData.DrawWindow(g, -1, "菜单", w, h, 1, null, true, false);
			int colW = 106;
			int rowH = 22;
			for (int i = 0; i < MENU_LIST.Length; i++)
			{
				// i = 9 gives column 1, row 1: x = 10+112 = 122 and y = 28+23 = 51.
				int x = 10 + (i / MENU_ROW) * (colW + 6);
				int y = 28 + (i % MENU_ROW) * (rowH + 1);
				if (i == menuFocus_)
				{
					g.SetColor(GraphicsEx.DEFAULT_CURSOR_COLOR);
				}
				else
				{
					g.SetColor(96, 128, 160);
				}
				GraphicsEx.FillRectEx(g, x, y, colW, rowH);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_WHITE);
				GraphicsEx.DrawAnchorString(g, MENU_NAME[i], x, y + 16, colW, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
				// Touch rectangles are in screen coordinates, so the current origin and the
				// GraphicsEx offset are added to x and y.
				AddTouchListEx(3, g.GetOriginX() + GraphicsEx.GetOffSetPosX() + x, g.GetOriginY() + GraphicsEx.GetOffSetPosY() + y, colW, rowH, TOUCH_MENU | i, TouchOption.Create(4).Margin(0, 0, 0, 0));
			}
		}

		#endregion

		#region タッチ

		// タップを受ける窓 (一番上の窓。その dialog_ へは窓が渡す)
		private EventWindow GetTouchWindow()
		{
			if (0 < ap_.subEvent.Size())
			{
				return (EventWindow)ap_.subEvent.ElementAt(0);
			}
			return ap_.workWindow_;
		}

		public override void SetTouchValue(int type, int value)
		{
			// The front window gets the touch first, then the net ranking, then the scene's own
			// handlers.
			EventWindow ew = GetTouchWindow();
			if (ew != null)
			{
				ew.SetTouchValue(type, value);
				return;
			}
			if (rank_ != null)
			{
				rank_.SetTouchValue(type, value);
				return;
			}
			if (type == 65536)
			{
				base.SetTouchValue(type, value);
			}
			else if (menuOpen_)
			{
				if (type == TOUCH_MENU)
				{
					MenuSelect(value);
				}
			}
			else if (type == 131072)
			{
				// value is the zoom button index i from 131072 | i, mapping 0, 1 and 2 to 100, 150
				// and 200. The map box is recomputed for the new zoom.
				ap_.scale_ = SCALE_LIST[value];
				ColMapBBox();
			}
			else if (type == TOUCH_FIELD)
			{
				FieldTouch(value);
			}
			else if (0 < ap_.popUpMessage.Size())
			{
				((EventWindow)ap_.popUpMessage.ElementAt(0)).SetTouchValue(type, value);
			}
		}

		public override int GetTouchValue(int type, int index)
		{
			EventWindow ew = GetTouchWindow();
			if (ew != null)
			{
				return ew.GetTouchValue(type, index);
			}
			if (rank_ != null)
			{
				return rank_.GetTouchValue(type, index);
			}
			// While the menu is shown, its touch value is the focused position.
			if (type == TOUCH_MENU)
			{
				return menuFocus_;
			}
			return base.GetTouchValue(type, index);
		}

		// 器材をタップした: 道具が置いてあれば使う、無ければ器材を替える
		private void FieldTouch(int value)
		{
			// The value is DrawField's (row*16+column)*16+slot: 0x123 gives row 1, column 2 and
			// slot 3. Each part must stay below 16.
			RoomObject obj = ap_.room_[value / 256][value / 16 % 16].obj_[value % 16];
			if (obj.item_ != null)
			{
				ap_.subEvent.AddElement(EventWindow.CreateUseItem(-1, obj, 0));
				return;
			}
			ap_.subEvent.AddElement(EventWindow.CreateObjSelectWindow(-1, obj));
		}

		#endregion

		#region 描画

		// 家: 部屋 (壁・床・器材) とその部屋の人を奥から、カメラの位置で描き、部屋のタッチ領域を画面の座標で付ける
		public void DrawField(Graphics g)
		{
			errLine_ = 0;
			GraphicsEx.SetCamera(ap_.mainCamera_);
			GraphicsEx.UseCamera();
			int camX = ap_.mainCamera_.x / 4096;
			int camY = ap_.mainCamera_.y / 4096;
			float scale = ap_.scale_ / 100f;
			for (int j = 0; j < ap_.room_.Length; j++)
			{
				for (int i = 0; i < ap_.room_[j].Length; i++)
				{
					errLine_ = 1000 + j * 16 + i;
					Room room = ap_.room_[j][i];
					// Cells with floorType_ -1 get neither drawing nor touch areas.
					if (room.floorType_ == -1)
					{
						continue;
					}
					ap_.DrawOneRoom(g, room, false);
					for (int k = 0; k < room.obj_.Length; k++)
					{
						Vector2D pos = room.GetObjPos(k);
						// Each area is an OBJ_SIZE square, centred on the object's x and ending at
						// its y. It is moved by the camera and origin, then multiplied by the
						// zoom.
						int sx = (int)((pos.x - OBJ_SIZE / 2 - camX + g.GetOriginX()) * scale);
						int sy = (int)((pos.y - OBJ_SIZE - camY + g.GetOriginY()) * scale);
						AddTouchListEx(3, sx, sy, (int)(OBJ_SIZE * scale), (int)(OBJ_SIZE * scale), TOUCH_FIELD | ((j * 16 + i) * 16 + k), TouchOption.Create(4).Margin(0, 0, 0, 0));
					}
				}
			}
			DrawEffectObj(g, false);
			GraphicsEx.UnuseCamera();
		}

		// 編集が来る: 右から歩いてくる
		public void DrawMeeting(Graphics g, int offset)
		{
			// The editor walks in 3 pixels per frame from x 240 and stops at 180 after 20 frames.
			int x = 240 - Math.Min(meetingProduction_ * 3, 60);
			int y = 165 - 17 * offset;
			Human.DrawHuman(g, 3, meetingPub_.headID_, meetingPub_.bodyID_, x, y);
			GraphicsEx.FillString(g, meetingPub_.name + "的人来了", 120, y - 40, GraphicsEx.DEFAULT_COLOR_BLACK, true, GraphicsEx.DEFAULT_COLOR_WHITE, 2, 4, 2);
		}

		// 編集が原稿を読んでいる
		public void DrawReader(Graphics g, int offset)
		{
			Publisher pub = ap_.publishData_[ap_.player.myRoad_][readingCom_.publisherIndex_];
			int y = 165 - 17 * offset;
			Human.DrawHuman(g, 9, pub.headID_, pub.bodyID_, 180, y);
			// The dots cycle from 0 to 3 every 10 frames, so frame 25 shows two.
			string dot = "...".Substring(0, readingProduction_ / 10 % 4);
			GraphicsEx.FillString(g, "「" + readingCom_.name_ + "」审稿中" + dot, 120, y - 40, GraphicsEx.DEFAULT_COLOR_BLACK, true, GraphicsEx.DEFAULT_COLOR_WHITE, 2, 4, 2);
		}

		// 納品できる原稿 (保存してある完成原稿) があるか
		public bool CheckDeliveryOK()
		{
			// 連載が始まってからは締切に編集が取りに来る
			if (ap_.player.createType_ == 2 || ap_.player.createType_ == 3)
			{
				return false;
			}
			for (int i = 0; i < ap_.comicList_.Size(); i++)
			{
				// State 4 is the finished manuscript set by HourPro and ReadOneDayPro.
				if (((Comic)ap_.comicList_.ElementAt(i)).comicState_ == 4)
				{
					return true;
				}
			}
			return false;
		}

		// 歩行点の調整 (デバッグ): 部屋ごとの歩行点と、動かしている点
		public void DrawAdjustWalkPoint(Graphics g)
		{
			GraphicsEx.SetCamera(ap_.mainCamera_);
			GraphicsEx.UseCamera();
			for (int j = 0; j < ap_.room_.Length; j++)
			{
				for (int i = 0; i < ap_.room_[j].Length; i++)
				{
					Room room = ap_.room_[j][i];
					Vector2D[] pos = AppData.roomWalkPos[room.roomType_];
					for (int k = 0; pos != null && k < pos.Length; k++)
					{
						// The point being edited is drawn magenta and the others blue. The yellow
						// square below is the cursor.
						GraphicsEx.FillRectEx(g, room.pos_.x + pos[k].x - 2, room.pos_.y + pos[k].y - 2, 4, 4, pos[k] == adjustWorkPos_ ? 255 : 0, 0, 255);
					}
				}
			}
			GraphicsEx.FillRectEx(g, ap_.mainCurPos_.x / 4096 - 3, ap_.mainCurPos_.y / 4096 - 3, 6, 6, 255, 255, 0);
			GraphicsEx.UnuseCamera();
		}

		// 品質アップ、救急車 (体力が尽きて倒れたとき) と、その上の層のメインメニュー・ネットランキング (その下のタッチ領域は外す)
		public void _drawRescueCar(Graphics g)
		{
			DrawEffectObj(g, true);
			if (0 <= rescueCarCount_)
			{
				// The car slides left 4 pixels per frame from x 240, and its label is drawn under
				// it at y 226.
				int x = 240 - rescueCarCount_ * 4;
				g.SetColor(GraphicsEx.DEFAULT_COLOR_WHITE);
				GraphicsEx.FillRectEx(g, x, 190, 56, 24);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_RED);
				GraphicsEx.FillRectEx(g, x + 22, 194, 12, 4);
				GraphicsEx.FillRectEx(g, x + 26, 190, 4, 12);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawRectEx(g, x, 190, 56, 24);
				GraphicsEx.DrawStringEx(g, "救护车", x + 4, 226);
			}
			if (menuOpen_ && ap_.subEvent.Size() == 0 && ap_.workWindow_ == null)
			{
				DrawMainMenu(g);
			}
			if (rank_ != null)
			{
				// Touch areas gathered earlier this frame are dropped, so only the ranking screen
				// takes touches.
				ResetTouchList();
				rank_.Draw(g);
			}
		}

		// 仕事場に飛ぶもの: 能力アップと吹き出しはフィールドに、品質アップ (quality = true) は画面に
		private void DrawEffectObj(Graphics g, bool quality)
		{
			for (int i = 0; i < ap_.effectObj_.Size(); i++)
			{
				ObjectBase o = (ObjectBase)ap_.effectObj_.ElementAt(i);
				// Quality-up objects are drawn only in the screen pass, and all others only in the
				// field pass.
				if ((o.objType_ == ObjectBase.OBJ_TYPE_QUALITY_UP) == quality)
				{
					o.Draw(g);
				}
			}
		}

		// オフスクリーンの配置: 透明で始める
		public void GetLayoutMethod(Offscreen offscreen)
		{
			offscreen.Clear(Graphics.GetColorOfRGB(255, 255, 255, 0));
		}

		#endregion

		// 引っ越し: house の家の部屋を作り直し、カメラを家の真ん中に
		public void MoveInit(int house)
		{
			// The rooms are rebuilt and the walls updated before CenterHouse measures the new map
			// box.
			ap_.SetRoom(house);
			ap_.UpdateWall();
			CenterHouse();
		}

		// カーソルとカメラを家の真ん中に
		private void CenterHouse()
		{
			ColMapBBox();
			// The cursor goes to the box centre in 4096-scaled fixed point, and the camera follows
			// it.
			ap_.mainCurPos_.SetPos((mapBBox.x + mapBBox.w / 2) * 4096, (mapBBox.y + mapBBox.h / 2) * 4096);
			GraphicsEx.CenterCamera(ap_.mainCamera_, ap_.mainCurPos_, 240, 240, 100, 1);
		}

		// 締切: 依頼した出版社の編集が原稿を取りに来る (delivery = こちらから渡す)
		public void DeadLineExe(bool delivery)
		{
			// DeadLineHourPro calls this with false.
			ap_.subEvent.AddElement(EventWindow.CreateDeadLine(-1, delivery));
		}

	}
}
