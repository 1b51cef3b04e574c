using System;
using bririlin.unity.surface;
using bririlin.unity.ui;
using java.lang;
using java.util;
using main;
using mySystem.lib.counter;
using mySystem.lib.geom;
using mySystem.lib.graphics;
using mySystem.ui;
using objects;
using script;
using surface;

namespace resource
{
	public partial class EventWindow : TouchValueAccessor
	{
		public const int TYPE_AUTO_DENIAL = 60;
		public const int TYPE_AWARD_RACE = 67;
		public const int TYPE_BIG_EVENT = 27;
		public const int TYPE_BRINGING = 58;
		public const int TYPE_CHANGE_RHYTHM = 57;
		public const int TYPE_CIRCULATION = 65;
		public const int TYPE_COMIC_PARAM_INFO = 54;
		public const int TYPE_CONFIDENCE_CHANGE = 61;
		public const int TYPE_DEAD_LINE = 38;
		public const int TYPE_DEBUG_HUMAN_ANIME = 21;
		public const int TYPE_DELIVERY = 66;
		public const int TYPE_DETAILS = 28;
		public const int TYPE_EVALUATION = 59;
		public const int TYPE_EXE_PLAN = 44;
		public const int TYPE_FANLETTER_EVENT = 56;
		public const int TYPE_FAN_LIST = 35;
		public const int TYPE_FIND_ASSI = 47;
		public const int TYPE_FIND_COMPANY = 55;
		public const int TYPE_FIRST_STAGE_THEME = 63;
		public const int TYPE_GENERAL_REPORT = 64;
		public const int TYPE_GET_EXP = 51;
		public const int TYPE_GET_STATE = 50;
		public const int TYPE_GO_OUT_HOME = 31;
		public const int TYPE_GROW_ASSI = 32;
		public const int TYPE_KNOW_EVENT = 52;
		public const int TYPE_MOVE = 40;
		public const int TYPE_NEW_FIND = 45;
		public const int TYPE_NEXT_SERIAL = 41;
		public const int TYPE_PARAM_UP = 34;
		public const int TYPE_PLAN = 30;
		public const int TYPE_PLAY_POINT = 53;
		public const int TYPE_PROBLEM_TRANS = 68;
		public const int TYPE_RANKING = 49;
		public const int TYPE_READ_ONE_RESULT = 39;
		public const int TYPE_RECIEVE_SERIAL = 62;
		public const int TYPE_REQUEST = 37;
		public const int TYPE_SALE_COMIC = 43;
		public const int TYPE_SELIAL_BALLOON = 42;
		public const int TYPE_SERIAL_EVENT = 46;
		public const int TYPE_TITLE = 29;
		public const int TYPE_TROPHY = 36;
		public const int TYPE_USE_ITEM = 33;
		public const int TYPE_WINNING = 48;
		public const int DISP_WINDOW_WITDH = 236;
		public const int DISP_DIALOG_WITDH = 230;
		public const int DISP_DIALOG_HEIGHT = 132;
		public const int DISP_DLG_BOX_SIZE = 200;
		public const int DISP_PAGE_ARRORW_SPACE = 186;
		public const int DISP_SCROLL_BAR_X = 226;
		public const int CALL_MENU_PRIZE = 15;
		public const int CALL_MENU_NETRANK = 16;
		public const int GROW_UP_COUNT_MAX = 80;
		public const int SELECT_PUBLISHER_MAIN = 0;
		public const int SELECT_PUBLISHER_DENIAL = 1;
		public AppData ap_ = AppData.GetInstance();
		public Canvas gc_ = Canvas.GetInstance();
		public EventWindow dialog_;
		public int dialogPushState;
		public int winExeNum_;
		public int[] winFocus_ = new int[4];
		public int scrollFocus_;
		public bool refreshBackImgFlag_;
		public Counter winBlinkCount_ = new Counter(4);
		public Counter blinkCount_ = new Counter(6);
		public Comic winCom_;
		public Publisher winPub_;
		public int aboutFrame_;
		public int eventPayPrice_;
		public int createReturnState_;
		public int[] oldSerialParam_;
		public Vector growUpStar_;
		public Vector[] problemList_;
		public int[] problemFocus_;
		public int[] problemWorkFocus_;
		public int problemTransPoint_;
		public int problemTransCount_;
		public Vector2D addRoomPos_;
		public int[] addRoomList_;
		public int[] addRoomPrice_;
		public Room addTmpRoom_;
		public int addRoomBlackCount_;
		public int addRoomFlag_;
		public Vector addAssiList_;
		public Comic writingCompStockComic_;
		public MyString writingCompWord_;
		public int writingCompFlyingPos_;
		public int writingCompPublishIndex_;
		public Counter requestIcon_;
		public int selectPubMode_;
		public Vector openPublisherList_;
		public Room growUpRoom_;
		public bool growSuperUp_;
		public int growUpBalloonType_;
		public Counter growUpCount_;
		public Counter growUpBlinkCount_;
		public int[] growUpPoint_;
		public int[] growUpPointPos_;
		public int growUpAssiIndex_;
		public int[] growSubScriptData_;
		public int growSubScriptPoint_;
		public ProblemData growUpData_;
		public Vector growUpAssi_;
		public int growUpAssiFlag_;
		public Counter[] debugHumanAnime_;
		public Vector2D debugHumanAnimeScroll_;
		public int debugHumanAnimeFocus_;
		public int debugHumanAnimeHeadID_;
		public int debugHumanAnimeBodyID_;
		public Vector bigEventHumans_;
		public int bigEventWindowType_;
		public int bigEventEndWait_;
		public long bigEventMovieCount_;
		public long bigEventMovieSubRate_;
		public long bigEventMovieHumanNum_;
		public int bigEventMovieColWait_;
		public int bigEventMovieWaitCount_;
		public bool bigEventBgmFlag_;
		public int bigEventSaleAddWait_;
		public int bigEventSubRate_;
		public int bigEventNextWait_;
		public int bigEventHumanWait_;
		public RoomObject roomObj_;
		public string orgObjName_;
		public int selectObjDefType_;
		public int[] selectObjList_;
		public int[] selectObjPointPos_;
		public int[] selectObjTmpPoint_;
		public int selectObjWorkFocus_;
		public Vector profilePlanList_;
		public Vector detailsComicList_;
		public Vector2D detailsFocus_;
		public Vector goOutList_;
		public int goOutTime_;
		public int goOutAllMinute_;
		public int goOutNowMinute_;
		public Counter goOutAnimCount_;
		public int goOutAnimStep_;
		public int[] goOutAnimPos_;
		public int goOutExeType_;
		public int goOutExeTypeId_;
		public int goOutExePoint_;
		public int goOutExeAllMoney_;
		public int goOutExeDispOldPoint_;
		public string goOutExeStr_;
		public RoomObject useItemObj_;
		public int useItemMode_;
		public int[] paramUpList_;
		public int[] paramUpPos_;
		public string paramUpTitle_;
		public string paramUpWord_;
		public bool paramUpMoveFlag_;
		public string paramUpExpWord_;
		public int paramUpDef_;
		public int paramUpType_;
		public int[] fanAddList_;
		public int[] fanAddAnimPos_;
		public Publisher fanAddPub_;
		public Vector2D trophyFocus_;
		public int trophyPageFocus_;
		public Publisher requestPub_;
		public int deadLineDay_;
		public Vector deadLineStock_;
		public Publisher deadLinePub_;
		public bool deliveryFlag_;
		public int deadLineDontPassCount_;
		public Publisher resultPub_;
		public int readOneResult_;
		public int readOneResultPay_;
		public int readOneResultExp_;
		public int readOneResultType_;
		public int moveBlackCount_;
		public string moverName_;
		public bool nextRankDownFlag_;
		public bool grandFinal_;
		public int restCheck_;
		public int serialEndCheck_;
		public Vector2D bigBalloonPos_;
		public Comic saleComic_;
		public Publisher salePub_;
		public PlanData exePlan_;
		public Comic exePlanComic_;
		public int exePlanBlackCount_;
		public int exePlanTime_;
		public int exePlanMaxTime_;
		public int[] exePlanAddPoint_;
		public int exePlanAllMinute_;
		public int exePlanNowMinute_;
		public int exePlanOldMinute_;
		public string[] exePlanStr_;
		public MyString[] exePlanWord_;
		public int exePlanTalkFocus_;
		public Vector newFindList_;
		public Vector newFindAssi_;
		public Vector newFindCompany_;
		public int newFindAnimCount_;
		public Vector findAssiList_;
		public Vector findCompanyList_;
		public SerialEvent seEvent_;
		public Comic seCom_;
		public Publisher sePub_;
		public bool evasionFlag_;
		public FanLetterEvent fanletterEvent_;
		public Vector winningList_;
		public string winningStr_;
		public Counter winningStrCount_;
		public int winningBlackCount_;
		public int winningIndex_;
		public MyString winningWord_;
		public Counter winningWordEndCnt_;
		public bool winningBgmFlag_;
		public bool winningRoolFlag_;
		public Vector rankingList_;
		public int getStateType_;
		public MyString getStateWord_;
		public Vector getStateList_;
		public Vector2D getStateFocus_;
		public int getStateAnim_;
		public int getExpPoint_;
		public Counter getExpPointCount_;
		public bool getExpSeFlag_;
		public string getExpExplain_;
		public int knowEventAnim_;
		public NetRankPoint rankPoint_;
		public string rankTitle_;
		public int changeRhythmOldState_;
		public int[] bringingComment_;
		public int bringingCount_;
		public int bringingStep_;
		public int denialType;
		public int confidenceChangeType;
		public int confidenceChangeCount_;
		public int stageThemeType;
		public int stageThemeIndex;
		public int stageThemePoint;
		public int stageThemeCount_;
		public int generalReportType;
		public int[] generalReportVal_;
		public int generalReportCount_;
		public int circulationCount_;
		public int[] circulationValue_;
		/** 一般ウィンドウの種類 */
		public const int TYPE_DIALOG = 3;
		public const int TYPE_POPUP = 4;
		public const int TYPE_TALK = 5;
		public const int TYPE_EVENT = 6;

		/** ポップアップを出しておくフレーム数 */
		private const int POPUP_TIME = 90;

		/** ウィンドウの種類 */
		private int winType_;
		/** 描画中に ResetTouchList された（このフレームのタッチは受けない） */
		private bool touchReset_;

		/** ダイアログ・ポップアップ・イベントの本文（行ごと） */
		private string[] dialogText_;
		/** ダイアログの種類 1:はい/いいえ 0:了解 */
		private int dialogType_;

		/** 会話の話し手 */
		private string talkName_;
		private int talkHeadID_;
		private int talkBodyID_;
		/** 会話の文（差し込み済み）と今の文 */
		private string[] talkList_;
		private int talkIndex_;
		private MyString talkWord_;

		/** ポップアップの経過フレームと顔の位置 0:左 1:右 */
		private int popUpCount_;
		private int popUpFaceSide_;

		/** イベントウィンドウの種類（2:稿酬）と題 */
		private int eventType_;
		private string eventTitle_;

		public EventWindow(int type, int after) : this(type, after, 0)
		{
		}

		// after（終了判定順）と mode はこの移植では使わない
		public EventWindow(int type, int after, int mode)
		{
			winType_ = type;
		}

		public int GetWindowType()
		{
			return winType_;
		}

		/** 一フレームの処理。終わったら true */
		public bool Process()
		{
			switch (winType_) {
			case TYPE_DIALOG:				return ProDialog();
			case TYPE_POPUP:				return ProPopUpMessage();
			case TYPE_TALK:					return ProTalk();
			case TYPE_EVENT:				return ProEventWindow();
			case 7:							return ProProfile();
			case 12:						return ProObjSelect();
			case 19:						return ProAddRoomSelect();
			case TYPE_DEBUG_HUMAN_ANIME:	return ProDebugHumanAnime();
			case 23:						return ProSelectPublisher();
			case TYPE_BIG_EVENT:			return ProBigEvent();
			case TYPE_DETAILS:				return ProDetiles();
			case TYPE_GROW_ASSI:			return ProGrowAssi();
			case TYPE_USE_ITEM:				return ProUseItem();
			case TYPE_PARAM_UP:				return ProParamUp();
			case TYPE_FAN_LIST:				return ProFunList();
			case TYPE_TROPHY:				return ProTrophy();
			case TYPE_REQUEST:				return ProRequest();
			case TYPE_DEAD_LINE:			return ProDeadLine();
			case TYPE_READ_ONE_RESULT:		return ProReadOneResult();
			case TYPE_MOVE:					return ProMove();
			case TYPE_NEXT_SERIAL:			return ProNextSerial();
			case TYPE_SELIAL_BALLOON:		return ProSerialBalloon();
			case TYPE_SALE_COMIC:			return ProSaleComic();
			case TYPE_EXE_PLAN:				return ProExePlan(false);
			case TYPE_NEW_FIND:				return ProNewFind();
			case TYPE_SERIAL_EVENT:			return ProSerialEvent();
			case TYPE_FIND_ASSI:			return ProFindAssi();
			case TYPE_WINNING:				return ProWinning();
			case TYPE_RANKING:				return ProRanking();
			case TYPE_GET_STATE:			return ProGetState();
			case TYPE_GET_EXP:				return ProGetExp();
			case TYPE_KNOW_EVENT:			return ProKnowEvent();
			case TYPE_PLAY_POINT:			return ProPlayPoint();
			case TYPE_COMIC_PARAM_INFO:		return ProComicParamInfo();
			case TYPE_FIND_COMPANY:			return ProFindCompany();
			case TYPE_FANLETTER_EVENT:		return ProFanLetterEvent();
			case TYPE_CHANGE_RHYTHM:		return ProChangeRhythm();
			case TYPE_BRINGING:				return ProBringing();
			case TYPE_EVALUATION:			return ProEvaluation();
			case TYPE_AUTO_DENIAL:			return ProAutoDenial();
			case TYPE_CONFIDENCE_CHANGE:	return ProConfidenceChange();
			case TYPE_RECIEVE_SERIAL:		return ProRecieveSerial();
			case TYPE_FIRST_STAGE_THEME:	return ProFirstStageTheme();
			case TYPE_GENERAL_REPORT:		return ProGeneralReport();
			case TYPE_CIRCULATION:			return ProCirculation();
			case TYPE_DELIVERY:				return ProDelivery();
			case TYPE_AWARD_RACE:			return ProAwardRace();
			case TYPE_PROBLEM_TRANS:		return ProProblemTrans();
			case 9:							return ProProblem();
			case 10:						return ProWritingComplete();
			case 11:						return ProCreateStart();
			case 20:						return ProAddAssistant();
			case 24:						return ProGrowUp();
			case TYPE_GO_OUT_HOME:			return ProGoOutHome();
			}
			// することのないウィンドウは終わり
			return true;
		}

		/** 描画。描画オフセットは 0 から始め、終わったら元に戻す */
		public void Draw(Graphics g)
		{
			int[] off = GraphicsEx.GetOffSetPos();
			GraphicsEx.SetOffsetPos(0, 0);
			touchReset_ = false;
			switch (winType_) {
			case TYPE_DIALOG:				DrawDialogWindow(g); break;
			case TYPE_POPUP:				DrawPopUpMessage(g); break;
			case TYPE_TALK:					DrawTalk(g); break;
			case TYPE_EVENT:				DrawEventWindow(g); break;
			case 7:							DrawProfile(g); break;
			case 9:							DrawProblem(g); break;
			case 10:						DrawWritingComplete(g); break;
			case 12:						DrawObjSelect(g); break;
			case 19:						DrawAddRoomSelect(g); break;
			case TYPE_DEBUG_HUMAN_ANIME:	DrawDebugHumanAnime(g); break;
			case 23:						DrawSelectPublisher(g); break;
			case TYPE_BIG_EVENT:			DrawBigEvent(g); break;
			case TYPE_GO_OUT_HOME:			DrawGoOutHome(g); break;
			case TYPE_GROW_ASSI:			DrawGrowAssi(g); break;
			case TYPE_USE_ITEM:				DrawUseItem(g); break;
			case TYPE_PARAM_UP:				DrawParamUp(g); break;
			case TYPE_FAN_LIST:				DrawFunList(g); break;
			case TYPE_TROPHY:				DrawTrophy(g); break;
			case TYPE_REQUEST:				DrawRequest(g); break;
			case TYPE_DEAD_LINE:			DrawDeadLine(g); break;
			case TYPE_READ_ONE_RESULT:		DrawReadOneResult(g); break;
			case TYPE_MOVE:					DrawMove(g); break;
			case TYPE_NEXT_SERIAL:			DrawNextSerial(g); break;
			case TYPE_SELIAL_BALLOON:		DrawSerialBalloon(g); break;
			case TYPE_SALE_COMIC:			DrawSaleComic(g); break;
			case TYPE_EXE_PLAN:				DrawExePlan(g); break;
			case TYPE_NEW_FIND:				DrawNewFind(g); break;
			case TYPE_SERIAL_EVENT:			DrawSerialEvent(g); break;
			case TYPE_FIND_ASSI:			DrawFindAssi(g); break;
			case TYPE_WINNING:				DrawWinning(g); break;
			case TYPE_RANKING:				DrawRanking(g); break;
			case TYPE_GET_STATE:			DrawGetState(g); break;
			case TYPE_GET_EXP:				DrawGetExp(g); break;
			case TYPE_KNOW_EVENT:			DrawKnowEvent(g); break;
			case TYPE_PLAY_POINT:			DrawPlayPoint(g); break;
			case TYPE_COMIC_PARAM_INFO:		DrawComicParamInfo(g); break;
			case TYPE_FIND_COMPANY:			DrawFindCompany(g); break;
			case TYPE_FANLETTER_EVENT:		DrawFanLetterEvent(g); break;
			case TYPE_CHANGE_RHYTHM:		DrawChangeRhythm(g); break;
			case TYPE_BRINGING:				DrawBringing(g); break;
			case TYPE_EVALUATION:			DrawEvaluation(g); break;
			case TYPE_AUTO_DENIAL:			DrawAutoDenial(g); break;
			case TYPE_CONFIDENCE_CHANGE:	DrawConfidenceChange(g); break;
			case TYPE_RECIEVE_SERIAL:		DrawRecieveSerial(g); break;
			case TYPE_FIRST_STAGE_THEME:	DrawFirstStageTheme(g); break;
			case TYPE_GENERAL_REPORT:		DrawGeneralReport(g); break;
			case TYPE_CIRCULATION:			DrawCirculation(g); break;
			case TYPE_DELIVERY:				DrawDelivery(g); break;
			case TYPE_AWARD_RACE:			DrawAwardRace(g); break;
			case TYPE_PROBLEM_TRANS:		DrawProblemTrans(g); break;
			case 11:						DrawCreateStart(g); break;
			case 20:						DrawAddAssistant(g); break;
			case 24:						DrawGrowUp(g); break;
			case TYPE_DETAILS:				DrawDetails(g); break;
			}
			GraphicsEx.SetOffsetPos(off[0], off[1]);
		}

		/** 中の窓（会話の順番待ち）があればそれ */
		private EventWindow GetSubWindow()
		{
			if (dialog_ != null) {
				return dialog_;
			}
			if (winType_ == TYPE_SERIAL_EVENT && 0 < seEvent_.scrWindow_.Size()) {
				return (EventWindow)seEvent_.scrWindow_.ElementAt(0);
			}
			if (winType_ == TYPE_FANLETTER_EVENT && 0 < fanletterEvent_.scrWindow_.Size()) {
				return (EventWindow)fanletterEvent_.scrWindow_.ElementAt(0);
			}
			return null;
		}

		/** タッチ領域の種類ごとの今の値（選択位置・スクロール位置） */
		public int GetTouchValue(int type, int index)
		{
			EventWindow sub = GetSubWindow();
			if (sub != null) {
				return sub.GetTouchValue(type, index);
			}
			switch (type) {
			case 0x030000:
				if (winType_ == TYPE_RANKING) {
					return scrollFocus_;
				}
				return winFocus_[0];
			case 0x040000:	return winFocus_[0];
			case 0x100000:	return winFocus_[1];
			case 0x110000:	return problemWorkFocus_[winFocus_[0]];
			case 0x130000:	return winFocus_[0];
			case 0x140000:	return getStateFocus_.y;
			case 0x160000:	return problemFocus_[winFocus_[0]];
			case 0x170000:	return trophyFocus_.x * 10 + trophyFocus_.y;
			case 0x180000:	return trophyPageFocus_;
			case 0x190000:	return ap_.player.stateList[9];
			case 0x1A0000:	return ap_.lifeRyhthm_;
			case 0x1B0000:	return selectObjWorkFocus_;
			}
			return 0;
		}

		/**
			タップされた領域の id を受ける（type は id の上位ビットのまま）。
			選択位置を合わせ、決定するものは決定キーを押す
		*/
		public void SetTouchValue(int type, int value)
		{
			EventWindow sub = GetSubWindow();
			if (sub != null) {
				sub.SetTouchValue(type, value);
				return;
			}
			if (touchReset_) {
				return;
			}
			switch (type) {
			case 0:
				// 0:画面タップで次へ、それ以外はそのキー
				gc_.KeyClick(value == 0 ? 1048576 : 1 << value);
				break;
			case 0x010000:
				gc_.KeyClick(1 << value);
				break;
			case 0x030000:
				if (winType_ == TYPE_RANKING) {
					winFocus_[0] = System.Math.Min(value, rankingList_.Size() - 8);
					scrollFocus_ = winFocus_[0];
				}
				else if (winType_ == TYPE_CHANGE_RHYTHM) {
					winFocus_[0] = value;
				}
				else if (winType_ == TYPE_GO_OUT_HOME) {
					winFocus_[0] = TouchRow(winFocus_[0], value);
				}
				else {
					winFocus_[0] = value;
					gc_.KeyClick(1048576);
				}
				break;
			case 0x040000:
				winFocus_[0] = value;
				break;
			case 0x100000:
				if (winType_ == 12) {
					winFocus_[1] = TouchRow(winFocus_[1], value);
				}
				else {
					winFocus_[1] = value;
					if (winType_ != 23 && !(winType_ == 19 && value == 0)) {
						gc_.KeyClick(1048576);
					}
				}
				break;
			case 0x110000:
				problemWorkFocus_[winFocus_[0]] = value;
				problemFocus_[winFocus_[0]] = AppData.Clamp(problemFocus_[winFocus_[0]], value, value + 2);
				break;
			case 0x130000:
				winFocus_[0] = value;
				gc_.KeyClick(1048576);
				break;
			case 0x140000:
				getStateFocus_.y = TouchRow(getStateFocus_.y, value);
				break;
			case 0x160000:
				problemFocus_[winFocus_[0]] = TouchRow(problemFocus_[winFocus_[0]], value);
				break;
			case 0x170000:
				trophyFocus_.x = value / 10;
				trophyFocus_.y = value % 10;
				break;
			case 0x180000:
				trophyPageFocus_ = value;
				break;
			case 0x190000:
				winFocus_[0] = 0;
				ap_.player.stateList[9] = value;
				break;
			case 0x1A0000:
				winFocus_[0] = 1;
				ap_.lifeRyhthm_ = value;
				break;
			case 0x1B0000:
				selectObjWorkFocus_ = value;
				winFocus_[1] = AppData.Clamp(winFocus_[1], value, value + 4);
				break;
			}
		}

		/** リストの行のタップ：選択中の行なら決定、違えばその行を選ぶ */
		private int TouchRow(int focus, int row)
		{
			if (focus == row) {
				gc_.KeyClick(1048576);
			}
			return row;
		}

		//---------------------------------------------------------------
		// ダイアログ（type 3）
		//---------------------------------------------------------------
		/**
			メッセージのダイアログ。type 1 ははい/いいえで、閉じたとき dialogPushState に
			0:はい 1:いいえ が入る。それ以外は了解だけ
		*/
		public static EventWindow CreateDialogWindow(int after, string message, int type)
		{
			EventWindow ew = new EventWindow(TYPE_DIALOG, after, 0);
			ew.dialogText_ = CanvasEx.Split(message, "\n");
			ew.dialogType_ = type;
			return ew;
		}

		private bool ProDialog()
		{
			if (dialogType_ == 1) {
				gc_.SetSoftLabel(string.Empty, "返回", null, null);
				winFocus_[0] = FocusPro(winFocus_[0], 2, 1);
				if (CanvasEx.GetKeyD(gc_, 4194304)) {
					dialogPushState = 1;
					return true;
				}
			}
			else {
				gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
			}
			if (CanvasEx.GetKeyD(gc_, 1048576)) {
				dialogPushState = winFocus_[0];
				return true;
			}
			return false;
		}

		private void DrawDialogWindow(Graphics g)
		{
			DrawDialog(g, dialogText_, dialogType_, winFocus_[0]);
			if (dialogType_ == 1) {
				// 選んでいるボタン
				int[] pos = GraphicsEx.GetAnchorPos(DISP_DIALOG_WITDH, DISP_DIALOG_HEIGHT, 0, 0, 240, 240, 2);
				GraphicsEx.SetOffsetPos(pos[0], pos[1]);
				if (winFocus_[0] == 0) {
					DrawGeneralBottom(g, 20, DISP_DIALOG_HEIGHT - 17, "是", true);
				}
				else {
					DrawGeneralBottom(g, DISP_DIALOG_WITDH / 2 + 10, DISP_DIALOG_HEIGHT - 17, "否", true);
				}
				GraphicsEx.SetOffsetPos(0, 0);
			}
		}

		//---------------------------------------------------------------
		// 会話（type 5）
		//---------------------------------------------------------------
		/**
			会話ウィンドウ。talk の文を順に出す（決定かタップで次へ）。
			feed は \t 区切りの言葉で、文中の %s に順に差し込む。
			headID が int.MinValue なら顔を出さない
		*/
		public static EventWindow CreateTalkWindow(int after, int headID, int bodyID, string name, string[] talk, string feed)
		{
			EventWindow ew = new EventWindow(TYPE_TALK, after, 0);
			ew.talkHeadID_ = headID;
			ew.talkBodyID_ = bodyID;
			ew.talkName_ = name;
			string[] words = (feed == null || feed.Length == 0) ? new string[0] : CanvasEx.Split(feed, "\t");
			int w = 0;
			ew.talkList_ = new string[talk.Length];
			for (int i = 0; i < talk.Length; i++) {
				string s = talk[i];
				int p = s.IndexOf("%s");
				while (0 <= p && w < words.Length) {
					s = s.Substring(0, p) + words[w] + s.Substring(p + 2);
					w++;
					p = s.IndexOf("%s", p + words[w - 1].Length);
				}
				ew.talkList_[i] = s;
			}
			ew.talkIndex_ = 0;
			if (0 < ew.talkList_.Length) {
				ew.talkWord_ = CreateTalkWord(ew.talkList_[0]);
			}
			return ew;
		}

		/** 一つの文を 4 行ずつ出す文字列にする */
		private static MyString CreateTalkWord(string talk)
		{
			return new MyString(CanvasEx.ToStrCustomArray(CanvasEx.Split(talk, "\n"), 4, 15), 16, 4, 0);
		}

		private bool ProTalk()
		{
			gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
			if (talkIndex_ >= talkList_.Length) {
				return true;
			}
			if (talkWord_.Process(false, false, CanvasEx.GetKeyD(gc_, 1048576)) == 2) {
				talkIndex_++;
				if (talkIndex_ >= talkList_.Length) {
					return true;
				}
				talkWord_ = CreateTalkWord(talkList_[talkIndex_]);
			}
			return false;
		}

		private void DrawTalk(Graphics g)
		{
			if (talkIndex_ >= talkList_.Length) {
				return;
			}
			// 画面下の会話枠
			GraphicsEx.SetOffsetPos(5, 144);
			g.SetColor(72, 128, 186);
			GraphicsEx.DrawRectEx(g, 0, 0, DISP_DIALOG_WITDH - 1, 91);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_WHITE);
			GraphicsEx.FillRectEx(g, 1, 1, DISP_DIALOG_WITDH - 2, 90);
			if (talkName_ != null && 0 < talkName_.Length) {
				GraphicsEx.FillString(g, talkName_, 8, -3, GraphicsEx.DEFAULT_COLOR_WHITE, true, Graphics.GetColorOfRGB(72, 128, 186));
			}
			int textX = 10;
			if (talkHeadID_ != int.MinValue) {
				GraphicsEx.SetClipEx(g, 8, 12, 24, 27);
				Human.DrawHuman(g, 0, talkHeadID_, talkBodyID_, 12, 29);
				GraphicsEx.ClearClipEx(g);
				textX = 40;
			}
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			talkWord_.DrawString(g, textX, 26, 1);
			if (talkWord_.state_ == 1 && blinkCount_.BlinkCount()) {
				GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(1), 214, 80, 86, 21, 7, 5);
			}
			AddTouchListEx(2, 0, 0, 0, 0, 0, null);
			GraphicsEx.SetOffsetPos(0, 0);
		}

		//---------------------------------------------------------------
		// ポップアップ（type 4）
		//---------------------------------------------------------------
		/**
			画面上の小さな知らせ。しばらくするか決定で閉じる。
			a は表示の種類（0 だけ使われる）、b は顔の位置 0:左 1:右
		*/
		public static EventWindow CreatePopUpMessage(int after, int headID, int bodyID, string message, int a, int b)
		{
			EventWindow ew = new EventWindow(TYPE_POPUP, after, 0);
			ew.talkHeadID_ = headID;
			ew.talkBodyID_ = bodyID;
			ew.dialogText_ = CanvasEx.Split(message, "\n");
			ew.popUpFaceSide_ = b;
			return ew;
		}

		private bool ProPopUpMessage()
		{
			popUpCount_++;
			if (POPUP_TIME < popUpCount_ || CanvasEx.GetKeyD(gc_, 1048576)) {
				return true;
			}
			return false;
		}

		private void DrawPopUpMessage(Graphics g)
		{
			int w = 220;
			int h = 12 + dialogText_.Length * 15;
			if (h < 34) {
				h = 34;
			}
			GraphicsEx.SetOffsetPos(10, 4);
			g.SetColor(72, 128, 186);
			GraphicsEx.DrawRectEx(g, 0, 0, w - 1, h - 1);
			g.SetColor(255, 255, 224);
			GraphicsEx.FillRectEx(g, 1, 1, w - 2, h - 2);
			int faceX = popUpFaceSide_ == 0 ? 4 : w - 28;
			int textX = popUpFaceSide_ == 0 ? 34 : 8;
			if (talkHeadID_ != int.MinValue) {
				GraphicsEx.SetClipEx(g, faceX, 4, 24, 27);
				Human.DrawHuman(g, popUpFaceSide_ == 0 ? 0 : 2, talkHeadID_, talkBodyID_, faceX + 4, 21);
				GraphicsEx.ClearClipEx(g);
			}
			else {
				textX = 8;
			}
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			for (int i = 0; i < dialogText_.Length; i++) {
				GraphicsEx.DrawStringEx(g, dialogText_[i], textX, 18 + i * 15);
			}
			AddTouchListEx(3, 0, 0, w, h, 0, null);
			GraphicsEx.SetOffsetPos(0, 0);
		}

		//---------------------------------------------------------------
		// イベント（type 6）
		//---------------------------------------------------------------
		/** 題つきの知らせ。type 2 は稿酬（eventPayPrice_ を出す）。決定で閉じる */
		public static EventWindow CreateEventWindow(int after, int type, string message, string sub)
		{
			EventWindow ew = new EventWindow(TYPE_EVENT, after, 0);
			ew.eventType_ = type;
			ew.eventTitle_ = message;
			ew.dialogText_ = CanvasEx.Split(sub, "\n");
			return ew;
		}

		private bool ProEventWindow()
		{
			gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
			if (winExeNum_ == 0) {
				winExeNum_ = 1;
				ap_.sndMana_.PlaySe(7);
			}
			if (CanvasEx.GetKeyD(gc_, 1048576)) {
				return true;
			}
			return false;
		}

		private void DrawEventWindow(Graphics g)
		{
			DrawExDialog(g, eventTitle_, dialogText_, "了解");
			if (eventType_ == 2) {
				int[] pos = GraphicsEx.GetAnchorPos(DISP_DIALOG_WITDH, DISP_DIALOG_HEIGHT, 0, 0, 240, 240, 2);
				GraphicsEx.SetOffsetPos(pos[0], pos[1]);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLUE);
				GraphicsEx.DrawAnchorString(g, "+" + CanvasEx.CommaSeparate(eventPayPrice_) + "万円", DISP_DIALOG_WITDH / 2, 90, 2);
				GraphicsEx.SetOffsetPos(0, 0);
			}
		}

		/** 創作開始の窓（EventWindow.15） */
		public static EventWindow CreateCreateStart(int after, Comic com, int mode)
		{
			return CreateCreateStartEx(after, com, mode);
		}

		/** 原稿完成の窓（EventWindow.15） */
		public static EventWindow CreateWritingCompleteWindow(int after, Comic com)
		{
			return CreateWritingCompleteWindowEx(after, com);
		}

		//---------------------------------------------------------------
		// 描画の道具
		//---------------------------------------------------------------
		/** 記号 0:Lv 1:矢印 2:星 3:！（common 7 の記号の列） */
		public static void DrawMark(Graphics g, int x, int y, int type)
		{
			GraphicsEx.DrawImageEx(g, AppData.GetInstance().commonImg.GetImg(7), x, y, type * 16, 186, 16, 16);
		}

		/** ボタン（80x24、y は文字の基準線） */
		public static void DrawGeneralBottom(Graphics g, int x, int y, string text, bool focus)
		{
			if (focus) {
				g.SetColor(GraphicsEx.DEFAULT_CURSOR_COLOR);
			}
			else {
				g.SetColor(230, 240, 255);
			}
			GraphicsEx.FillRectEx(g, x, y - 19, 80, 24);
			g.SetColor(72, 128, 186);
			GraphicsEx.DrawRectEx(g, x, y - 19, 80, 24);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawAnchorString(g, text, x + 40, y, 2);
		}

		/** ウィンドウ下のボタン（押すと決定キー） */
		public static void DrawWindowBottom(Graphics g, int w, int y, string text, bool enable)
		{
			DrawWindowBottom(g, w, y, text, enable, -1, -1, -1);
		}

		/**
			ウィンドウ下中央のボタン。enable のときだけ押せる。
			touchId -1 は決定キー、color -1 は標準の文字色、option -1 は付加情報なし
		*/
		public static void DrawWindowBottom(Graphics g, int w, int y, string text, bool enable, int touchId, int color, int option)
		{
			int x = w / 2 - 40;
			if (enable) {
				g.SetColor(230, 240, 255);
			}
			else {
				g.SetColor(GraphicsEx.DEFAULT_COLOR_GRAY);
			}
			GraphicsEx.FillRectEx(g, x, y - 10, 80, 20);
			g.SetColor(72, 128, 186);
			GraphicsEx.DrawRectEx(g, x, y - 10, 80, 20);
			if (color != -1) {
				g.SetColor(color);
			}
			else {
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			}
			GraphicsEx.DrawAnchorString(g, text, w / 2, y + 5, 2);
			if (enable) {
				AddTouchListEx(3, x, y - 10, 80, 20, touchId == -1 ? 65556 : touchId, option == -1 ? null : TouchOption.Create(option));
			}
		}

		/** タッチ領域（id 0） */
		public static void AddTouchListEx(int type, int x, int y, int w, int h)
		{
			AddTouchListEx(type, x, y, w, h, 0, null);
		}

		/**
			描画オフセットからの位置でタッチ領域を登録する。
			種類 2 で大きさ 0 は画面全体、種類 12 はスクロールバーで、位置ごとに id+位置 の領域に分ける
		*/
		public static void AddTouchListEx(int type, int x, int y, int w, int h, int id, TouchOption option)
		{
			if (type == 2 && (w <= 0 || h <= 0)) {
				GameView.AddTouch((Graphics)null, type, 0, 0, GameView.GAME_WIDTH, GameView.GAME_HEIGHT, id, option);
				return;
			}
			x += GraphicsEx.GetOffSetPosX();
			y += GraphicsEx.GetOffSetPosY();
			if (type == 12) {
				int n = option == null ? 1 : option.total_ - option.view_ + 1;
				if (n < 2) {
					return;
				}
				for (int i = 0; i < n; i++) {
					int sy = y + h * i / n;
					GameView.AddTouch(type, x - 10, sy, w + 20, y + h * (i + 1) / n - sy, id + i, option);
				}
				return;
			}
			GameView.AddTouch(type, x, y, w, h, id, option);
		}

		/** 描画中の Graphics の原点からの位置でタッチ領域を登録する（描画オフセットは足さない） */
		public static void AddTouchList(int type, int x, int y, int w, int h, int id, TouchOption option)
		{
			GameView.AddTouch(type, x, y, w, h, id, option);
		}

		/** このフレームにこのウィンドウが描いたタッチ領域を無効にする */
		public void ResetTouchList()
		{
			touchReset_ = true;
		}

		/** 上下（dir 0）か左右（dir 1）のキーで選択位置を動かす（端で回る） */
		public int FocusPro(int focus, int max, int dir)
		{
			if (max <= 0) {
				return focus;
			}
			int prev = dir == 0 ? 131072 : 65536;
			int next = dir == 0 ? 524288 : 262144;
			if (CanvasEx.GetKeyDtoA(gc_, prev)) {
				focus = (focus - 1 + max) % max;
			}
			if (CanvasEx.GetKeyDtoA(gc_, next)) {
				focus = (focus + 1) % max;
			}
			return focus;
		}

		/** 選択位置が見える範囲（view 行）に入るように scrollFocus_ を動かす */
		public void ScrollPro(int focus, int max, int view, bool up, bool down)
		{
			if (up || down) {
				if (focus < scrollFocus_) {
					scrollFocus_ = focus;
				}
				if (scrollFocus_ + view <= focus) {
					scrollFocus_ = focus - view + 1;
				}
			}
			scrollFocus_ = AppData.Clamp(scrollFocus_, 0, System.Math.Max(0, max - view));
		}

		/**
			縦のスクロールバー。位置は touchId の値（GetTouchValue）、touchId -1 なら scrollFocus_。
			touchId があれば位置ごとのタッチ領域を付ける
		*/
		public void DrawVerticalScroll(Graphics g, int x, int y, int w, int h, int touchId, int total, int view)
		{
			g.SetColor(GraphicsEx.DEFAULT_COLOR_GRAY);
			GraphicsEx.FillRectEx(g, x, y, w, h);
			int barH = h;
			int barY = y;
			if (view < total) {
				int pos = touchId == -1 ? scrollFocus_ : GetTouchValue(touchId & -65536, 0);
				pos = AppData.Clamp(pos, 0, total - view);
				barH = System.Math.Max(4, h * view / total);
				barY = y + (h - barH) * pos / (total - view);
			}
			g.SetColor(GraphicsEx.DEFAULT_CURSOR_COLOR);
			GraphicsEx.FillRectEx(g, x, barY, w, barH);
			if (touchId != -1) {
				AddTouchListEx(12, x, y, w, h, touchId, TouchOption.Create(total, view));
			}
		}

		/** 道具の効果（上がる能力）の説明 */
		public string GetItemExplainText(int effect)
		{
			return Player.skillStrList[effect] + "上升";
		}

		/** 読者層の一覧（EventWindow.15） */
		public void DrawFunList(Graphics g, Publisher pub, bool move, int[] addList, int[] animPos, int exeNum)
		{
			DrawFunListEx(g, pub, move, addList, animPos, exeNum);
		}

	}
}
