/*
 * Runs the game's modal windows from one class. Static Create methods set winType_ and that type's
 * state. Process is called each frame and dispatches to a Pro method that returns true when the
 * window is done; Draw dispatches to the matching Draw method with the drawing offset zeroed and
 * then restored. Most Pro methods step a state machine in winExeNum_, keep selections in
 * winFocus_, and poll a child dialog_ until it ends. Draw methods register touch areas, and
 * SetTouchValue routes their ids to the front child window or turns them into focus changes and
 * key clicks through gc_. Results leave through fields such as dialogPushState, or through windows
 * queued in ap_.subEvent or set as ap_.workWindow_.
 */
using System;
using bririlin.unity.surface;
using bririlin.unity.ui;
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
		public const int TYPE_RECEIVE_SERIAL = 62;
		public const int TYPE_REQUEST = 37;
		public const int TYPE_SALE_COMIC = 43;
		public const int TYPE_SERIAL_BALLOON = 42;
		public const int TYPE_SERIAL_EVENT = 46;
		public const int TYPE_TITLE = 29;
		public const int TYPE_TROPHY = 36;
		public const int TYPE_USE_ITEM = 33;
		public const int TYPE_WINNING = 48;
		public const int DISP_WINDOW_WIDTH = 236;
		public const int DISP_DIALOG_WIDTH = 230;
		public const int DISP_DIALOG_HEIGHT = 132;
		public const int DISP_DLG_BOX_SIZE = 200;
		public const int DISP_PAGE_ARROW_SPACE = 186;
		public const int DISP_SCROLL_BAR_X = 226;
		public const int CALL_MENU_PRIZE = 15;
		public const int CALL_MENU_NETRANK = 16;
		public const int GROW_UP_COUNT_MAX = 80;
		public const int SELECT_PUBLISHER_MAIN = 0;
		public const int SELECT_PUBLISHER_DENIAL = 1;
		public AppData ap_ = AppData.GetInstance();
		public Canvas gc_ = Canvas.GetInstance();
		/// <summary>
		/// Child window owned by this one. While it is set it receives the touches, and most steps
		/// poll its Process until it returns true and then clear it.
		/// </summary>
		public EventWindow dialog_;
		/// <summary>
		/// Answer a dialog leaves: 0 for yes or OK, 1 for no or cancel.
		/// </summary>
		public int dialogPushState;
		/// <summary>
		/// Step of this window's state machine; each type gives the values its own meaning.
		/// </summary>
		public int winExeNum_;
		/// <summary>
		/// Four focus slots: [0] is usually the list row or page, and [1] often picks between a
		/// chooser row and a bottom button.
		/// </summary>
		public int[] winFocus_ = new int[4];
		/// <summary>
		/// First visible row, kept by ScrollPro and used by DrawVerticalScroll when it is given no
		/// touch id.
		/// </summary>
		public int scrollFocus_;
		public bool refreshBackImgFlag_;
		/// <summary>
		/// winBlinkCount_ makes the gains blink in DrawFanList; blinkCount_ blinks the page-end
		/// mark in DrawTalk.
		/// </summary>
		public Counter winBlinkCount_ = new Counter(4);
		public Counter blinkCount_ = new Counter(6);
		public Comic winCom_;
		public Publisher winPub_;
		public int aboutFrame_;
		public int eventPayPrice_;
		public int createReturnState_;
		public int[] oldSerialParam_;
		public Vector growUpStar_;
		/// <summary>
		/// Per page of the action window: the entries, the focused index and the first of the three
		/// visible rows.
		/// </summary>
		public Vector[] problemList_;
		public int[] problemFocus_;
		public int[] problemWorkFocus_;
		/// <summary>
		/// Experience paid by the last PayProblem; it is drawn rising during step 1 and then passed
		/// to CreateProblemTrans.
		/// </summary>
		public int problemTransPoint_;
		public int problemTransCount_;
		public Vector2D addRoomPos_;
		public int[] addRoomList_;
		public int[] addRoomPrice_;
		public Room addTmpRoom_;
		/// <summary>
		/// Fade counter for room building: it runs from 255 down past -150 and then back up past
		/// 255.
		/// </summary>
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
		/// <summary>
		/// Gains per stat; growUpPointPos_ holds their slide offsets in 1/4096 px.
		/// </summary>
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
		public bool winningRollFlag_;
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
			case TYPE_DETAILS:				return ProDetails();
			case TYPE_GROW_ASSI:			return ProGrowAssi();
			case TYPE_USE_ITEM:				return ProUseItem();
			case TYPE_PARAM_UP:				return ProParamUp();
			case TYPE_FAN_LIST:				return ProFanList();
			case TYPE_TROPHY:				return ProTrophy();
			case TYPE_REQUEST:				return ProRequest();
			case TYPE_DEAD_LINE:			return ProDeadLine();
			case TYPE_READ_ONE_RESULT:		return ProReadOneResult();
			case TYPE_MOVE:					return ProMove();
			case TYPE_NEXT_SERIAL:			return ProNextSerial();
			case TYPE_SERIAL_BALLOON:		return ProSerialBalloon();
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
			case TYPE_RECEIVE_SERIAL:		return ProReceiveSerial();
			case TYPE_FIRST_STAGE_THEME:	return ProFirstStageTheme();
			case TYPE_GENERAL_REPORT:		return ProGeneralReport();
			case TYPE_CIRCULATION:			return ProCirculation();
			case TYPE_DELIVERY:				return ProDelivery();
			case TYPE_AWARD_RACE:			return ProAwardRace();
			case TYPE_PROBLEM_TRANS:		return ProProblemTrans();
			case TYPE_PROBLEM:				return ProProblem();
			case TYPE_WRITING_COMPLETE:		return ProWritingComplete();
			case TYPE_CREATE_START:			return ProCreateStart();
			case 20:						return ProAddAssistant();
			case TYPE_ASSI_INFO:			return ProAssiInfo();
			case 24:						return ProGrowUp();
			case TYPE_GO_OUT_HOME:			return ProGoOutHome();
			}
			// することのないウィンドウは終わり
			return true;
		}

		/** 描画。描画オフセットは 0 から始め、終わったら元に戻す */
		public void Draw(Graphics g)
		{
			// Each window draws from offset 0, so its coordinates are window-relative. The
			// caller's offset is put back at the end even if the window moved it.
			int[] off = GraphicsEx.GetOffSetPos();
			GraphicsEx.SetOffsetPos(0, 0);
			// Cleared before drawing, so only a ResetTouchList made during this frame's draw
			// blocks taps.
			touchReset_ = false;
			switch (winType_) {
			case TYPE_DIALOG:				DrawDialogWindow(g); break;
			case TYPE_POPUP:				DrawPopUpMessage(g); break;
			case TYPE_TALK:					DrawTalk(g); break;
			case TYPE_EVENT:				DrawEventWindow(g); break;
			case 7:							DrawProfile(g); break;
			case TYPE_PROBLEM:				DrawProblem(g); break;
			case TYPE_WRITING_COMPLETE:		DrawWritingComplete(g); break;
			case 12:						DrawObjSelect(g); break;
			case 19:						DrawAddRoomSelect(g); break;
			case TYPE_DEBUG_HUMAN_ANIME:	DrawDebugHumanAnime(g); break;
			case 23:						DrawSelectPublisher(g); break;
			case TYPE_BIG_EVENT:			DrawBigEvent(g); break;
			case TYPE_GO_OUT_HOME:			DrawGoOutHome(g); break;
			case TYPE_GROW_ASSI:			DrawGrowAssi(g); break;
			case TYPE_USE_ITEM:				DrawUseItem(g); break;
			case TYPE_PARAM_UP:				DrawParamUp(g); break;
			case TYPE_FAN_LIST:				DrawFanList(g); break;
			case TYPE_TROPHY:				DrawTrophy(g); break;
			case TYPE_REQUEST:				DrawRequest(g); break;
			case TYPE_DEAD_LINE:			DrawDeadLine(g); break;
			case TYPE_READ_ONE_RESULT:		DrawReadOneResult(g); break;
			case TYPE_MOVE:					DrawMove(g); break;
			case TYPE_NEXT_SERIAL:			DrawNextSerial(g); break;
			case TYPE_SERIAL_BALLOON:		DrawSerialBalloon(g); break;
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
			case TYPE_RECEIVE_SERIAL:		DrawReceiveSerial(g); break;
			case TYPE_FIRST_STAGE_THEME:	DrawFirstStageTheme(g); break;
			case TYPE_GENERAL_REPORT:		DrawGeneralReport(g); break;
			case TYPE_CIRCULATION:			DrawCirculation(g); break;
			case TYPE_DELIVERY:				DrawDelivery(g); break;
			case TYPE_AWARD_RACE:			DrawAwardRace(g); break;
			case TYPE_PROBLEM_TRANS:		DrawProblemTrans(g); break;
			case TYPE_CREATE_START:			DrawCreateStart(g); break;
			case 20:						DrawAddAssistant(g); break;
			case TYPE_ASSI_INFO:			DrawAssiInfo(g); break;
			case 24:						DrawGrowUp(g); break;
			case TYPE_DETAILS:				DrawDetails(g); break;
			}
			GraphicsEx.SetOffsetPos(off[0], off[1]);
		}

		/** 中の窓（会話の順番待ち）があればそれ */
		private EventWindow GetSubWindow()
		{
			// Order: the open dialog_, then the first queued script window of a serial or
			// fan-letter event. Touch get and set are forwarded to it so taps reach the window in
			// front.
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
			// type is the id's upper 16 bits. 0x110000 gives the scroll top that
			// DrawVerticalScroll uses to place the bar, and 0x170000 packs the trophy grid as
			// x*10+y.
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
			case 0x1A0000:	return ap_.lifeRhythm_;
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
				gc_.KeyClick(value == 0 ? Canvas.KEY_OK : 1 << value);
				break;
			// The value is a key bit number: id 65552 arrives as value 16 and clicks key 65536,
			// the left key that FocusPro dir 1 reads.
			case 0x010000:
				gc_.KeyClick(1 << value);
				break;
			case 0x030000:
				if (winType_ == TYPE_RANKING) {
					// Ranking keeps the top row at most at size-8; with 20 entries, a tap at 15
					// gives 12.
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
					gc_.KeyClick(Canvas.KEY_OK);
				}
				break;
			case 0x040000:
				winFocus_[0] = value;
				break;
			case 0x100000:
				// Object selection uses tap to select and tap again to confirm. Other windows
				// confirm at once, except type 23 and the chooser row (value 0) of type 19, which
				// only move focus.
				if (winType_ == 12) {
					winFocus_[1] = TouchRow(winFocus_[1], value);
				}
				else {
					winFocus_[1] = value;
					if (winType_ != 23 && !(winType_ == 19 && value == 0)) {
						gc_.KeyClick(Canvas.KEY_OK);
					}
				}
				break;
			case 0x110000:
				// The band value becomes the top row, and the focus is pulled into the three
				// visible rows; focus 0 with top 4 becomes 4.
				problemWorkFocus_[winFocus_[0]] = value;
				problemFocus_[winFocus_[0]] = AppData.Clamp(problemFocus_[winFocus_[0]], value, value + 2);
				break;
			case 0x130000:
				winFocus_[0] = value;
				gc_.KeyClick(Canvas.KEY_OK);
				break;
			case 0x140000:
				getStateFocus_.y = TouchRow(getStateFocus_.y, value);
				break;
			case 0x160000:
				problemFocus_[winFocus_[0]] = TouchRow(problemFocus_[winFocus_[0]], value);
				break;
			case 0x170000:
				// Reverses the packing in GetTouchValue: 23 becomes x 2, y 3.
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
				ap_.lifeRhythm_ = value;
				break;
			case 0x1B0000:
				selectObjWorkFocus_ = value;
				// Same as the problem list, but with five visible rows (value to value+4).
				winFocus_[1] = AppData.Clamp(winFocus_[1], value, value + 4);
				break;
			}
		}

		/** リストの行のタップ：選択中の行なら決定、違えばその行を選ぶ */
		private int TouchRow(int focus, int row)
		{
			if (focus == row) {
				gc_.KeyClick(Canvas.KEY_OK);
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
			// Yes/no dialogs move between two buttons with left/right, and cancel answers 1 at
			// once. OK answers with the focused button, so an OK-only dialog always answers 0
			// because its focus never moves.
			if (dialogType_ == 1) {
				gc_.SetSoftLabel(string.Empty, "返回", null, null);
				winFocus_[0] = FocusPro(winFocus_[0], 2, 1);
				if (CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL)) {
					dialogPushState = 1;
					return true;
				}
			}
			else {
				gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
			}
			if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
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
				int[] pos = GraphicsEx.GetAnchorPos(DISP_DIALOG_WIDTH, DISP_DIALOG_HEIGHT, 0, 0, 240, 240, 2);
				GraphicsEx.SetOffsetPos(pos[0], pos[1]);
				if (winFocus_[0] == 0) {
					DrawGeneralBottom(g, 20, DISP_DIALOG_HEIGHT - 17, "是", true);
				}
				else {
					DrawGeneralBottom(g, DISP_DIALOG_WIDTH / 2 + 10, DISP_DIALOG_HEIGHT - 17, "否", true);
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
			// Feed words fill the %s marks in order across all sentences, not sentence by
			// sentence: talk {"A%s", "B%s"} with feed "x\ty" gives "Ax" and "By". The search
			// resumes after the inserted word, so a %s inside a word is left alone. Marks left
			// over once the words run out stay as literal text.
			string[] words = (feed == null || feed.Length == 0) ? new string[0] : CanvasEx.Split(feed, "\t");
			int wordIndex = 0;
			ew.talkList_ = new string[talk.Length];
			for (int i = 0; i < talk.Length; i++) {
				string s = talk[i];
				int p = s.IndexOf("%s");
				while (0 <= p && wordIndex < words.Length) {
					s = s.Substring(0, p) + words[wordIndex] + s.Substring(p + 2);
					wordIndex++;
					p = s.IndexOf("%s", p + words[wordIndex - 1].Length);
				}
				ew.talkList_[i] = s;
			}
			ew.talkIndex_ = 0;
			// An empty talk leaves talkWord_ null. ProTalk and DrawTalk check talkIndex_ against
			// the length first, so talkWord_ is not reached.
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
			// State 2 from MyString.Process means the sentence is finished; passing the OK key
			// lets the player push it on.
			if (talkWord_.Process(false, false, CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) == 2) {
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
			GraphicsEx.DrawRectEx(g, 0, 0, DISP_DIALOG_WIDTH - 1, 91);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_WHITE);
			GraphicsEx.FillRectEx(g, 1, 1, DISP_DIALOG_WIDTH - 2, 90);
			if (talkName_ != null && 0 < talkName_.Length) {
				GraphicsEx.FillString(g, talkName_, 8, -3, GraphicsEx.DEFAULT_COLOR_WHITE, true, Graphics.GetColorOfRGB(72, 128, 186));
			}
			int textX = 10;
			// Callers pass int.MinValue (-2147483648) to hide the face; with a face shown, the
			// text moves from x 10 to 40.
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
			// A zero-sized type-2 area covers the whole screen with id 0, which SetTouchValue
			// turns into an OK click to advance.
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
			// The count rises before the test, so without OK the popup returns true on its 91st
			// frame.
			popUpCount_++;
			if (POPUP_TIME < popUpCount_ || CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
				return true;
			}
			return false;
		}

		private void DrawPopUpMessage(Graphics g)
		{
			int w = 220;
			// Height grows 15 px per line with a floor of 34: one line gives 34, three lines give
			// 57.
			int h = 12 + dialogText_.Length * 15;
			if (h < 34) {
				h = 34;
			}
			GraphicsEx.SetOffsetPos(10, 4);
			g.SetColor(72, 128, 186);
			GraphicsEx.DrawRectEx(g, 0, 0, w - 1, h - 1);
			g.SetColor(255, 255, 224);
			GraphicsEx.FillRectEx(g, 1, 1, w - 2, h - 2);
			// Side 0 puts the face at the left with text at 34. Side 1 puts the face at 192 with
			// text at 8. Without a face the text starts at 8 on either side.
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
			// Area id 0 turns a tap into an OK click, which closes the popup.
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
			// Moving winExeNum_ from 0 to 1 plays the sound on the first frame only.
			if (winExeNum_ == 0) {
				winExeNum_ = 1;
				ap_.sndMana_.PlaySe(7);
			}
			if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
				return true;
			}
			return false;
		}

		private void DrawEventWindow(Graphics g)
		{
			DrawExDialog(g, eventTitle_, dialogText_, "了解");
			if (eventType_ == 2) {
				int[] pos = GraphicsEx.GetAnchorPos(DISP_DIALOG_WIDTH, DISP_DIALOG_HEIGHT, 0, 0, 240, 240, 2);
				GraphicsEx.SetOffsetPos(pos[0], pos[1]);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLUE);
				GraphicsEx.DrawAnchorString(g, "+" + CanvasEx.CommaSeparate(eventPayPrice_) + "万円", DISP_DIALOG_WIDTH / 2, 90, 2);
				GraphicsEx.SetOffsetPos(0, 0);
			}
		}

		//---------------------------------------------------------------
		// 描画の道具
		//---------------------------------------------------------------
		/** 記号 0:Lv 1:矢印 2:星 3:！（common 7 の記号の列） */
		public static void DrawMark(Graphics g, int x, int y, int type)
		{
			// Marks are 16x16 cells side by side on row 186 of common image 7, with cell x =
			// type*16.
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
			// The box spans y-19 to y+5 around the text baseline.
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
			// Centred 80x20 box from y-10 to y+10. A disabled button is grey and gets no touch
			// area.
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
				// Default id 65556 reaches SetTouchValue as type 0x010000 with value 20 and clicks
				// key 1<<20.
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
			// Full-screen areas ignore the offset; every other area is shifted by the current
			// drawing offset.
			if (type == 2 && (w <= 0 || h <= 0)) {
				GameView.AddTouch(null, type, 0, 0, GameView.GAME_WIDTH, GameView.GAME_HEIGHT, id, option);
				return;
			}
			x += GraphicsEx.GetOffSetPosX();
			y += GraphicsEx.GetOffSetPosY();
			// One band per possible top row, n = total - view + 1, each widened 10 px on both
			// sides and given id id+i. With total 5, view 3 and h 160 the bands span 0-53, 53-106
			// and 106-160. With fewer than 2 positions, or no option, nothing is registered.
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
			// Wraps at both ends: focus 0 with max 3 and the previous key gives 2. Pressing both
			// keys in one frame cancels out. Dir 1 reads key bits 65536 and 262144, the same bits
			// the arrow touch areas click.
			if (max <= 0) {
				return focus;
			}
			int prev = dir == 0 ? Canvas.KEY_UP : 65536;
			int next = dir == 0 ? Canvas.KEY_DOWN : 262144;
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
			// The window only follows the focus on a key press, so a scroll top set by touch stays
			// put; focus 5, top 0 and view 3 give top 3. It is always clamped to 0..max-view,
			// which is 0 when the list fits.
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
			// Bar height is h*view/total with a minimum of 4, and its top slides with the
			// position. With h 100, total 10, view 4 and position 3, the bar is 40 high at y+30.
			// When everything fits, the bar fills the track.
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



		//===============================================================
		// 行動（修行・買い物）、外出、原稿完成、創作開始、助手の採用、成長、作品一覧、読者層の窓。
		//===============================================================

		/** 行動・原稿完成・創作開始の窓の種類 */
		private const int TYPE_PROBLEM = 9;
		private const int TYPE_WRITING_COMPLETE = 10;
		private const int TYPE_CREATE_START = 11;
		/** 雇っている助手の情報（解雇）の窓 */
		public const int TYPE_ASSI_INFO = 22;

		/** 原稿の基本の長さと、投入した知識 1 あたりに延びる長さ（createEndPeriod_） */
		private const int CREATE_PERIOD_BASE = 1000;
		private const int CREATE_PERIOD_KNOW = 10;
		/** 成長を反映するまでのカウント（growUpCount_ の経過回数） */
		private const int GROW_UP_APPLY = 20;

		/** 実行中の行動 */
		private ProblemData problemExe_;

		/** 外出の出来事 { 種類 0:お金 1:体力 2:知識 3:舞台 4:テーマ, ID, 値 } の並びと次の番号 */
		private Vector goOutResult_;
		private int goOutResultIndex_;
		/** 前のフレームの時刻（分） */
		private int goOutOldTime_;
		/** 出来事の演出の経過フレーム */
		private int goOutWait_;

		/** 創作開始 -1:連載の次の話 それ以外:新作 */
		private int createStartMode_;
		/** 選んだ { 設定, テーマ（一覧の番号）, 舞台（一覧の番号）, 投入する知識, 企画（0:なし それ以外:一覧の番号+1） } */
		private int[] createSelect_;
		/** 連載の次の話で一緒に実行できる企画（持っている PlanData） */
		private Vector createPlanList_;
		/** 選べるテーマ・舞台の ID（int[] { ID }） */
		private Vector createThemeList_;
		private Vector createStageList_;

		/** 作品名を変える前の名前と候補の番号 */
		private string writingCompOldName_;
		private int writingCompNameIndex_;

		//---------------------------------------------------------------
		// 行動（修行・買い物） type 9
		//---------------------------------------------------------------
		/** 行動の窓。mode 0:修行 1:購物 のページを開く */
		public static EventWindow CreateProblem(int after, int mode)
		{
			// Entries with attribute 1 go to page 1 and all others to page 0, in problemData_
			// order; each page keeps its own focus and scroll top.
			EventWindow ew = new EventWindow(TYPE_PROBLEM, after, 0);
			ew.problemList_ = new Vector[] { new Vector(), new Vector() };
			ew.problemFocus_ = new int[2];
			ew.problemWorkFocus_ = new int[2];
			for (int i = 0; i < ew.ap_.problemData_.Length; i++) {
				ProblemData pd = ew.ap_.problemData_[i];
				ew.problemList_[pd.attribute == 1 ? 1 : 0].AddElement(pd);
			}
			ew.winFocus_[0] = mode;
			ew.winExeNum_ = 0;
			return ew;
		}

		/** 0:選ぶ 1:経験値の消費の演出 3:足りない知らせ 4:実行の確認 5:買った知らせ */
		private bool ProProblem()
		{
			if (winExeNum_ == 0) {
				gc_.SetSoftLabel(string.Empty, "返回", null, null);
				if (CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL)) {
					refreshBackImgFlag_ = true;
					return true;
				}
				winFocus_[0] = FocusPro(winFocus_[0], 2, 1);
				int page = winFocus_[0];
				Vector list = problemList_[page];
				// On an empty page only cancel and page switching work.
				if (list.Size() <= 0) {
					return false;
				}
				problemFocus_[page] = FocusPro(problemFocus_[page], list.Size(), 0);
				// 選んでいる行が見える所まで送る（3 行）
				if (problemFocus_[page] < problemWorkFocus_[page]) {
					problemWorkFocus_[page] = problemFocus_[page];
				}
				if (problemWorkFocus_[page] + 3 <= problemFocus_[page]) {
					problemWorkFocus_[page] = problemFocus_[page] - 2;
				}
				if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
					ProblemData pd = (ProblemData)list.ElementAt(problemFocus_[page]);
					string lack = GetProblemLack(pd);
					refreshBackImgFlag_ = true;
					// A missing resource opens a notice (step 3). Otherwise a yes/no confirmation
					// opens (step 4), and problemExe_ keeps the entry for after the answer.
					if (lack != null) {
						dialog_ = CreateDialogWindow(-1, lack, 0);
						winExeNum_ = 3;
					}
					else {
						problemExe_ = pd;
						dialog_ = CreateDialogWindow(-1, "「" + pd.name + "」\n" + (pd.attribute == 1 ? "要买么" : "要进行么"), 1);
						winExeNum_ = 4;
					}
				}
			}
			else if (winExeNum_ == 1) {
				// Step 1 lasts 11 frames, counted from PayProblem's reset to 0.
				problemTransCount_++;
				if (10 < problemTransCount_) {
					winExeNum_ = 0;
					if (0 < problemTransPoint_) {
						// Both follow-ups are inserted at index 0, so the grow-up window inserted
						// later ends up ahead of the transfer window in subEvent.
						ap_.subEvent.InsertElementAt(CreateProblemTrans(-1, problemTransPoint_), 0);
					}
					if (problemExe_.attribute == 1) {
						BuyProblem(problemExe_);
						dialog_ = CreateDialogWindow(-1, "「" + problemExe_.name + "」\n入手了", 0);
						winExeNum_ = 5;
					}
					else {
						// Super growth happens when GetRandInt with bound 10 returns 0.
						bool superUp = CanvasEx.GetRandInt(gc_, 10) == 0;
						ap_.subEvent.InsertElementAt(CreateGrowUpWindow(-1, problemExe_, int.MinValue, superUp), 0);
					}
					refreshBackImgFlag_ = true;
				}
			}
			else if (winExeNum_ == 3 || winExeNum_ == 5) {
				if (dialog_.Process()) {
					dialog_ = null;
					winExeNum_ = 0;
				}
			}
			else if (winExeNum_ == 4) {
				if (dialog_.Process()) {
					// Yes pays, and PayProblem itself moves to step 1; no returns to the list.
					if (dialog_.dialogPushState == 0) {
						PayProblem(problemExe_);
					}
					else {
						winExeNum_ = 0;
					}
					dialog_ = null;
				}
			}
			return false;
		}

		/** 費用（お金・知識・体力・経験値）の足りないものの知らせ、足りていれば null */
		private string GetProblemLack(ProblemData pd)
		{
			Player pl = ap_.player;
			int[][] term = pd.GetTermScript();
			// The first failing term in script order decides the message. Stamina is held in
			// tenths, so physicalPoint_ 57 covers a cost of 5 but not 6.
			for (int i = 0; i < term.Length; i++) {
				if (term[i][0] == ProblemData.TERM_MONEY && pl.haveMoney < term[i][1]) {
					return "资金不足";
				}
				if (term[i][0] == ProblemData.TERM_KNOW && pl.stateList[8] < term[i][1]) {
					return "知识不足";
				}
				if (term[i][0] == ProblemData.TERM_STAMINA && pl.physicalPoint_ / 10 < term[i][1]) {
					return "体力不足";
				}
				if (term[i][0] == ProblemData.TERM_EXP && pl.stateList[13] < term[i][1]) {
					return "经验值不足";
				}
			}
			return null;
		}

		/** 費用を払い、経験値の減る演出へ */
		private void PayProblem(ProblemData pd)
		{
			Player pl = ap_.player;
			int[][] term = pd.GetTermScript();
			problemTransPoint_ = 0;
			// Each term is taken at its own scale; only experience terms add to problemTransPoint_
			// for the animation.
			for (int i = 0; i < term.Length; i++) {
				switch (term[i][0]) {
				case ProblemData.TERM_MONEY:
					pl.haveMoney -= term[i][1];
					break;
				case ProblemData.TERM_KNOW:
					pl.stateList[8] -= term[i][1];
					break;
				case ProblemData.TERM_STAMINA:
					pl.physicalPoint_ -= term[i][1] * 10;
					break;
				case ProblemData.TERM_EXP:
					pl.stateList[13] -= term[i][1];
					problemTransPoint_ += term[i][1];
					break;
				}
			}
			// Marks the entry as done, which hides its marker in the list.
			ap_.problemFirstFlag_[pd.ID] = 1;
			problemTransCount_ = 0;
			winExeNum_ = 1;
		}

		/** 買ったものを倉庫に入れる（器材 def 2・設備 def 4） */
		private void BuyProblem(ProblemData pd)
		{
			int[][] move = pd.GetMoveScript();
			for (int i = 0; i < move.Length; i++) {
				// Equipment and facility purchases raise the stock count in itemList[def][id][0]
				// and set [1] to 0.
				int def = -1;
				if (move[i][0] == ProblemData.MOVE_BUY_EQUIP) {
					def = 2;
				}
				if (move[i][0] == ProblemData.MOVE_BUY_ROOM) {
					def = 4;
				}
				if (def != -1) {
					int[] item = ap_.player.itemList[def][move[i][1]];
					item[0]++;
					item[1] = 0;
				}
				// An item goes to the first placed object, in GetRoomAllObj order, that is not def
				// 4 and holds no item. If every such object already holds one, nothing is given.
				if (move[i][0] == ProblemData.MOVE_BUY_ITEM) {
					Vector objs = ap_.GetRoomAllObj();
					for (int k = 0; k < objs.Size(); k++) {
						RoomObject o = (RoomObject)objs.ElementAt(k);
						if (o.defType != 4 && o.item_ == null) {
							o.item_ = ObjectBase.CreateItem(move[i][1], 0, 0);
							break;
						}
					}
				}
			}
		}

		//---------------------------------------------------------------
		// 外出 type 31（出かけたら AppData.workWindow_ で時間が進む）
		//---------------------------------------------------------------
		/** 外出先を選ぶ窓 */
		public static EventWindow CreateGoOutHome(int after)
		{
			EventWindow ew = new EventWindow(TYPE_GO_OUT_HOME, after, 0);
			ew.goOutList_ = new Vector();
			for (int i = 0; i < ew.ap_.goOutData_.Length; i++) {
				ew.goOutList_.AddElement(ew.ap_.goOutData_[i]);
			}
			ew.goOutAnimCount_ = new Counter(4);
			ew.goOutAnimPos_ = new int[3];
			ew.goOutExeStr_ = string.Empty;
			ew.goOutAllMinute_ = 1;
			ew.winExeNum_ = 0;
			return ew;
		}

		/** 0:選ぶ 1:外出中 2:出来事の演出 3:出来事の結果（時間が尽きていれば了解で帰る） */
		private bool ProGoOutHome()
		{
			if (winExeNum_ == 0) {
				if (dialog_ != null) {
					if (dialog_.Process()) {
						dialog_ = null;
					}
					return false;
				}
				gc_.SetSoftLabel(string.Empty, "返回", null, null);
				if (CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL)) {
					refreshBackImgFlag_ = true;
					return true;
				}
				bool up = CanvasEx.GetKeyDtoA(gc_, Canvas.KEY_UP);
				bool down = CanvasEx.GetKeyDtoA(gc_, Canvas.KEY_DOWN);
				winFocus_[0] = FocusPro(winFocus_[0], goOutList_.Size(), 0);
				ScrollPro(winFocus_[0], goOutList_.Size(), 3, up, down);
				if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK) && 0 < goOutList_.Size()) {
					GoOutData go = (GoOutData)goOutList_.ElementAt(winFocus_[0]);
					// Money must cover the cost, and stamina must exceed the hours: physicalPoint_
					// 30 (3 hours) is not enough for a 3-hour trip.
					if (ap_.player.haveMoney < go.cost_) {
						dialog_ = CreateDialogWindow(-1, "资金不足", 0);
						return false;
					}
					if (ap_.player.physicalPoint_ / 10 <= go.costTime_) {
						dialog_ = CreateDialogWindow(-1, "体力不足", 0);
						return false;
					}
					StartGoOut(go);
					// ここからは workWindow_ として動く
					return true;
				}
				return false;
			}

			// From step 1 on, the window runs as ap_.workWindow_. The time that passed on the game
			// clock is added each frame before the step runs.
			UpdateGoOutTime();
			if (winExeNum_ == 1) {
				if (dialog_ != null) {
					if (dialog_.Process()) {
						bool home = dialog_.dialogPushState == 0;
						dialog_ = null;
						if (home) {
							return EndGoOut();
						}
					}
					return false;
				}
				gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
				int n = goOutResult_.Size();
				// 出来事は外出の時間に均等に起きる（最後は帰る時）
				if (goOutResultIndex_ < n && goOutAllMinute_ * (goOutResultIndex_ + 1) / n <= goOutNowMinute_) {
					SetGoOutResult((int[])goOutResult_.ElementAt(goOutResultIndex_));
					goOutResultIndex_++;
					winExeNum_ = 2;
					return false;
				}
				// Once every event has been shown and the time is used up, step 3 waits for OK to
				// go home.
				if (goOutResultIndex_ >= n && goOutTime_ <= 0) {
					winExeNum_ = 3;
					return false;
				}
				// OK during the trip asks whether to go home early, and yes ends the trip at once.
				if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
					dialog_ = CreateDialogWindow(-1, "要回家么", 1);
				}
			}
			else if (winExeNum_ == 2) {
				gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
				ProGoOutAnim();
			}
			else if (winExeNum_ == 3) {
				// After an event, step 3 returns to step 1 on OK or after 61 frames. After the
				// last event, with the time used up, only OK is accepted, and it ends the trip.
				goOutWait_++;
				if (goOutResultIndex_ >= goOutResult_.Size() && goOutTime_ <= 0) {
					gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
					if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
						return EndGoOut();
					}
				}
				else if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK) || 60 < goOutWait_) {
					winExeNum_ = 1;
				}
			}
			return false;
		}

		/** 出かける：費用と体力を払い、出来事を決め、workWindow_ になる */
		private void StartGoOut(GoOutData go)
		{
			Player pl = ap_.player;
			int time = go.costTime_;
			// 駐車場があれば半分の時間
			Vector roomAllObj = ap_.GetRoomAllObj();
			for (int i = 0; i < roomAllObj.Size(); i++) {
				RoomObject ro = (RoomObject)roomAllObj.ElementAt(i);
				if (ro.defType == 4 && ap_.objData_[ro.defType][ro.objType_].name.Equals("停车场")) {
					time = go.costTime_ / 2;
				}
			}
			time = AppData.ClampMin(time, 1);
			pl.haveMoney -= go.cost_;
			// Stamina is charged for the possibly shortened time, in tenths.
			pl.physicalPoint_ -= time * 10;
			go.playNum++;
			ap_.goOutFirstFlag_[go.ID] = 1;

			goOutTime_ = time;
			goOutAllMinute_ = time * Player.TimeHourWidth;
			goOutNowMinute_ = 0;
			goOutOldTime_ = pl.stateList[5] * Player.TimeHourWidth + pl.stateList[6];
			goOutExeAllMoney_ = go.cost_;
			goOutResult_ = new Vector();
			// The cost becomes the first event so that the payment is shown. Each move row {type,
			// id, min, max} adds an event whose value comes from GetRand(min, max).
			if (0 < go.cost_) {
				goOutResult_.AddElement(new int[] { 0, 0, -go.cost_ });
			}
			for (int i = 0; i < go.moveScr_.Length; i++) {
				int[] m = go.moveScr_[i];
				goOutResult_.AddElement(new int[] { m[0], m[1], CanvasEx.GetRand(gc_, m[2], m[3]) });
			}
			goOutResultIndex_ = 0;
			// actionState[3] stays 1 until EndGoOut clears it.
			pl.actionState[3] = 1;
			ap_.workWindow_ = this;
			winExeNum_ = 1;
			refreshBackImgFlag_ = true;
		}

		/** 時計の進んだ分だけ外出の時間を進める */
		private void UpdateGoOutTime()
		{
			int[] st = ap_.player.stateList;
			int day = 24 * Player.TimeHourWidth;
			int now = st[5] * Player.TimeHourWidth + st[6];
			// Adds the minutes since the last frame, adding a day before the modulo so time wraps
			// past midnight; progress is capped at the trip length. goOutTime_ is the remaining
			// hours rounded up, so a single unit left still counts as 1 hour.
			int pass = (now - goOutOldTime_ + day) % day;
			goOutOldTime_ = now;
			goOutNowMinute_ = Math.Min(goOutNowMinute_ + pass, goOutAllMinute_);
			goOutTime_ = (goOutAllMinute_ - goOutNowMinute_ + Player.TimeHourWidth - 1) / Player.TimeHourWidth;
		}

		/** 出来事 { 種類, ID, 値 } を出す準備 */
		private void SetGoOutResult(int[] res)
		{
			goOutExeType_ = res[0];
			goOutExeTypeId_ = res[1];
			goOutExePoint_ = res[2];
			switch (goOutExeType_) {
			case 0:
				goOutExeStr_ = "支付了费用";
				break;
			case 1:
				goOutExeStr_ = "心情舒畅，恢复了精神";
				break;
			case 2:
				goOutExeStr_ = "学到了新的知识";
				break;
			case 3:
				goOutExeStr_ = "对舞台「" + ap_.comStage_[goOutExeTypeId_].name + "」有了灵感";
				break;
			case 4:
				goOutExeStr_ = "对主题「" + ap_.comTheme_[goOutExeTypeId_].name + "」有了灵感";
				break;
			}
			// Resets the 17 px slide offsets and the counters that ProGoOutAnim uses.
			goOutAnimStep_ = 0;
			goOutAnimPos_[0] = 17;
			goOutAnimPos_[1] = 17;
			goOutAnimPos_[2] = 0;
			goOutAnimCount_.Reset();
			goOutWait_ = 0;
			refreshBackImgFlag_ = true;
		}

		/** 0:！の点滅 1:文が入る 2:値の点滅 3:反映して値が動く */
		private void ProGoOutAnim()
		{
			goOutAnimCount_.BlinkCount();
			goOutWait_++;
			// Step 0 waits 17 frames. Step 1 slides both offsets in by 2 px per frame, from 17 to
			// 0 in 9 frames. Step 2 waits 17 frames and applies the result. Step 3 slides the
			// value in; for a stage or theme it also waits until the counter's pass count reaches
			// the points gained.
			if (goOutAnimStep_ == 0) {
				if (16 < goOutWait_) {
					goOutAnimStep_ = 1;
					goOutWait_ = 0;
				}
			}
			else if (goOutAnimStep_ == 1) {
				goOutAnimPos_[0] = Math.Max(goOutAnimPos_[0] - 2, 0);
				goOutAnimPos_[1] = Math.Max(goOutAnimPos_[1] - 2, 0);
				if (goOutAnimPos_[0] == 0 && goOutAnimPos_[1] == 0) {
					goOutAnimStep_ = 2;
					goOutWait_ = 0;
				}
			}
			else if (goOutAnimStep_ == 2) {
				if (16 < goOutWait_) {
					ApplyGoOutResult();
					goOutAnimStep_ = 3;
					goOutAnimPos_[2] = 17;
					goOutAnimCount_.Reset();
					goOutWait_ = 0;
				}
			}
			else if (goOutAnimStep_ == 3) {
				goOutAnimPos_[2] = Math.Max(goOutAnimPos_[2] - 2, 0);
				bool end = goOutAnimPos_[2] == 0;
				if (goOutExeType_ == 3 || goOutExeType_ == 4) {
					end = goOutExePoint_ <= goOutAnimCount_.GetPassCount();
				}
				if (end) {
					winExeNum_ = 3;
					goOutWait_ = 0;
				}
			}
		}

		/** 出来事を反映（お金は出かける時に払った） */
		private void ApplyGoOutResult()
		{
			Player pl = ap_.player;
			if (goOutExeType_ == 1) {
				// The stamina gain is in tenths and is capped at ten times GetTotalParam()[0].
				pl.physicalPoint_ = Math.Min(pl.physicalPoint_ + goOutExePoint_ * 10, pl.GetTotalParam()[0] * 10);
			}
			if (goOutExeType_ == 2) {
				ap_.AddKnowPoint(goOutExePoint_);
			}
			if (goOutExeType_ == 3 || goOutExeType_ == 4) {
				ComicData cd = goOutExeType_ == 3 ? ap_.comStage_[goOutExeTypeId_] : ap_.comTheme_[goOutExeTypeId_];
				// createNum is saved before the points are added, because a level-up resets it to
				// 0.
				goOutExeDispOldPoint_ = cd.createNum;
				AddComicDataPoint(cd, goOutExePoint_);
			}
		}

		/** 帰る */
		private bool EndGoOut()
		{
			ap_.player.actionState[3] = 0;
			refreshBackImgFlag_ = true;
			return true;
		}

		/** テーマ・舞台の熟練ポイントを足す。次のレベルに届いたらレベルが上がり 0 から */
		private static void AddComicDataPoint(ComicData cd, int point)
		{
			// At most one level per call, and surplus points are lost: if LvUpTable[1] is 5, Lv 1
			// at 4 plus 3 becomes Lv 2 at 0. At the last level the points keep adding up.
			cd.createNum += point;
			if (cd.Lv < ComicData.LvUpTable.Length - 1 && ComicData.LvUpTable[cd.Lv] <= cd.createNum) {
				cd.Lv++;
				cd.createNum = 0;
			}
		}

		//---------------------------------------------------------------
		// 原稿完成 type 10
		//---------------------------------------------------------------
		/**
			原稿完成の窓。
			今できた漫画なら完成の知らせから、保存していた原稿（状態 4、作品一覧から送る）なら出し先を選ぶところから
		*/
		public static EventWindow CreateWritingCompleteWindow(int after, Comic com)
		{
			EventWindow ew = new EventWindow(TYPE_WRITING_COMPLETE, after, 0);
			// Null means the comic added most recently to comicList_.
			if (com == null) {
				com = (Comic)ew.ap_.comicList_.LastElement();
			}
			ew.winCom_ = com;
			ew.requestIcon_ = new Counter(8);
			ew.writingCompWord_ = new MyString(new string[] { "终于画完了！" }, 16, 2, 1);
			ew.writingCompFlyingPos_ = 0;
			ew.writingCompPublishIndex_ = 0;
			// A stored manuscript (state 4) skips the completion and naming steps.
			if (com.comicState_ != 4) {
				ew.writingCompStockComic_ = null;
				ew.winExeNum_ = 0;
			}
			else {
				ew.writingCompStockComic_ = com;
				ew.winExeNum_ = 3;
			}
			return ew;
		}

		/** 初めて使った舞台・テーマの経験値（この窓の後に出る）、熟練ポイント、組み合わせを知る */
		private void FirstComplete(Comic com)
		{
			ComicData theme = ap_.comTheme_[com.setting_[1]];
			ComicData stage = ap_.comStage_[com.setting_[2]];
			// Checked before AddComicDataPoint, which would make createNum nonzero. The first-use
			// windows are appended at the end of subEvent.
			if (stage.Lv == 1 && stage.createNum == 0) {
				ap_.subEvent.AddElement(CreateFirstStageTheme(-1, 1, com.setting_[2]));
			}
			if (theme.Lv == 1 && theme.createNum == 0) {
				ap_.subEvent.AddElement(CreateFirstStageTheme(-1, 2, com.setting_[1]));
			}
			AddComicDataPoint(stage, 1);
			AddComicDataPoint(theme, 1);
			ap_.player.comicCombiFirstFlag_[theme.ID][com.setting_[2]] = 0;
		}

		/** 0:完成の知らせ 1:状態（作品名を変える/継続） 2:作品名を選ぶ 3:保存/登门/竞选大赏 4:出版社選び 5:登门 8:投稿 */
		private bool ProWritingComplete()
		{
			Comic c = winCom_;
			requestIcon_.Count();
			if (winExeNum_ == 0) {
				gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
				if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
					FirstComplete(c);
					winFocus_[0] = 1;
					winExeNum_ = 1;
					refreshBackImgFlag_ = true;
				}
			}
			else if (winExeNum_ == 1) {
				gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
				winFocus_[0] = FocusPro(winFocus_[0], 2, 1);
				if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
					// Focus 0 goes to renaming. The other choice records every parameter above
					// comicMaxParam_ and moves on to the send-out choice.
					if (winFocus_[0] == 0) {
						writingCompOldName_ = c.name_;
						writingCompNameIndex_ = 0;
						winExeNum_ = 2;
					}
					else {
						// 最高の値を更新（NEW の印はここまで）
						for (int i = 0; i < c.param_.Length; i++) {
							if (ap_.player.comicMaxParam_[i] < c.param_[i]) {
								ap_.player.comicMaxParam_[i] = c.param_[i];
							}
						}
						winFocus_[0] = 0;
						winExeNum_ = 3;
					}
					refreshBackImgFlag_ = true;
				}
			}
			else if (winExeNum_ == 2) {
				gc_.SetSoftLabel(string.Empty, "返回", null, null);
				string[] names = GetComicNameList(c);
				int old = writingCompNameIndex_;
				// Left/right cycle the candidates and apply each one at once. Cancel restores the
				// saved name, and OK keeps the current one.
				writingCompNameIndex_ = FocusPro(writingCompNameIndex_, names.Length, 1);
				if (old != writingCompNameIndex_) {
					c.name_ = names[writingCompNameIndex_];
				}
				if (CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL)) {
					c.name_ = writingCompOldName_;
					winExeNum_ = 1;
				}
				else if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
					winFocus_[0] = 1;
					winExeNum_ = 1;
				}
			}
			else if (winExeNum_ == 3) {
				gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
				// Three choices: 0 stores the manuscript and closes, while 1 and 2 open the
				// publisher picker. winFocus_[0] keeps the choice while the picker runs.
				winFocus_[0] = FocusPro(winFocus_[0], 3, 1);
				if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
					refreshBackImgFlag_ = true;
					if (winFocus_[0] == 0) {
						// 保存：締切に編集が持って行くか、後で出す
						c.comicState_ = 4;
						return true;
					}
					dialog_ = CreateSelectPublisherWindow(-1, 0);
					winExeNum_ = 4;
				}
			}
			else if (winExeNum_ == 4) {
				if (dialog_.Process()) {
					int id = dialog_.winFocus_[0];
					dialog_ = null;
					refreshBackImgFlag_ = true;
					// The picker leaves int.MinValue in its winFocus_[0] when it is cancelled.
					if (id == int.MinValue) {
						winExeNum_ = 3;
						return false;
					}
					writingCompPublishIndex_ = id;
					c.publisherIndex_ = id;
					if (winFocus_[0] == 1) {
						// 登门：持ち込みは次の日に読まれる
						c.comicState_ = 19;
						c.readOneWait_ = 1;
						dialog_ = CreateBringing(-1, ap_.publishData_[ap_.player.myRoad_][id]);
						winExeNum_ = 5;
					}
					else {
						// 竞选大赏：郵送は三日後に読まれる
						c.comicState_ = 2;
						c.readOneWait_ = 3;
						writingCompFlyingPos_ = 0;
						winExeNum_ = 8;
					}
				}
			}
			else if (winExeNum_ == 5) {
				if (dialog_.Process()) {
					dialog_ = null;
					refreshBackImgFlag_ = true;
					return true;
				}
			}
			else if (winExeNum_ == 8) {
				gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
				// The send animation moves 4 px per frame up to 280, which takes 70 frames, before
				// OK can close the window.
				if (writingCompFlyingPos_ < 280) {
					writingCompFlyingPos_ += 4;
				}
				else if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
					refreshBackImgFlag_ = true;
					return true;
				}
			}
			return false;
		}

		/** 作品名の候補（0 は今の名前） */
		private string[] GetComicNameList(Comic c)
		{
			string setting = ap_.comSetting_[ap_.player.myRoad_].settingName[c.setting_[0]];
			string theme = ap_.comTheme_[c.setting_[1]].name;
			string stage = ap_.comStage_[c.setting_[2]].name;
			// The current name is always entry 0, so index 0 means no change; candidates equal to
			// it are skipped.
			string[] list = { stage + "的" + theme, theme + "物语", setting + theme, stage + setting };
			Vector v = new Vector();
			v.AddElement(writingCompOldName_);
			for (int i = 0; i < list.Length; i++) {
				if (!list[i].Equals(writingCompOldName_)) {
					v.AddElement(list[i]);
				}
			}
			string[] ret = new string[v.Size()];
			for (int i = 0; i < ret.Length; i++) {
				ret[i] = (string)v.ElementAt(i);
			}
			return ret;
		}

		//---------------------------------------------------------------
		// 創作開始 type 11
		//---------------------------------------------------------------
		/**
			創作開始の窓。mode -1 は連載 com の次の話（設定は決まっていて知識だけ選ぶ）、
			それ以外は新しい原稿で、設定・テーマ・舞台・知識を選ぶ。mode 2（企画から）で com があればその連載の話を描き直す。
			連載の次の話では企画も選べ、始めると workWindow_ で実行される。
			閉じたとき createReturnState_ 1:創作を始めた 0:やめた
		*/
		public static EventWindow CreateCreateStart(int after, Comic com, int mode)
		{
			EventWindow ew = new EventWindow(TYPE_CREATE_START, after, 0);
			Player pl = ew.ap_.player;
			// Mode 2 with a comic is treated as a next episode (-1).
			if (mode == 2 && com != null) {
				mode = -1;
			}
			ew.createStartMode_ = mode;
			ew.createReturnState_ = 0;
			ew.winCom_ = mode == -1 ? com : null;
			ew.createThemeList_ = new Vector();
			// Open themes and stages (flag 0) are stored by id. Plans start at 1 because
			// planData_[0] supplies the name shown for choice 0.
			for (int i = 0; i < pl.comicTheme_.Length; i++) {
				if (pl.comicTheme_[i] == 0) {
					ew.createThemeList_.AddElement(new int[] { i });
				}
			}
			ew.createStageList_ = new Vector();
			for (int i = 0; i < pl.comicStage_.Length; i++) {
				if (pl.comicStage_[i] == 0) {
					ew.createStageList_.AddElement(new int[] { i });
				}
			}
			ew.createPlanList_ = new Vector();
			for (int i = 1; i < pl.openPlan_.Length; i++) {
				if (pl.openPlan_[i] == 0) {
					ew.createPlanList_.AddElement(ew.ap_.planData_[i]);
				}
			}
			ew.createSelect_ = new int[5];
			// The knowledge to invest defaults to all the player holds.
			ew.createSelect_[3] = pl.stateList[8];
			ew.winFocus_[0] = 0;
			if (mode == -1) {
				ew.createSelect_[0] = com.setting_[0];
				// A next episode keeps the comic's setting and starts on the knowledge row.
				ew.winFocus_[0] = 3;
			}
			return ew;
		}

		private bool ProCreateStart()
		{
			gc_.SetSoftLabel(string.Empty, "返回", null, null);
			if (CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL)) {
				createReturnState_ = 0;
				refreshBackImgFlag_ = true;
				return true;
			}
			// New works move over rows 0-3. Next episodes move over rows 3-4 by shifting the
			// index: from 4, down gives (1+1)%2 = 0, which is row 3.
			if (createStartMode_ != -1) {
				winFocus_[0] = FocusPro(winFocus_[0], 4, 0);
			}
			else {
				winFocus_[0] = 3 + FocusPro(winFocus_[0] - 3, 2, 0);
			}
			int row = winFocus_[0];
			if (createStartMode_ != -1 || 3 <= row) {
				if (row == 0) {
					createSelect_[0] = FocusPro(createSelect_[0], ap_.comSetting_[ap_.player.myRoad_].settingName.Length, 1);
				}
				if (row == 1) {
					createSelect_[1] = FocusPro(createSelect_[1], createThemeList_.Size(), 1);
				}
				if (row == 2) {
					createSelect_[2] = FocusPro(createSelect_[2], createStageList_.Size(), 1);
				}
				if (row == 3) {
					// Knowledge changes by one per left/right repeat and is clamped to
					// 0..stateList[8].
					if (CanvasEx.GetKeyDtoA(gc_, 65536)) {
						createSelect_[3]--;
					}
					if (CanvasEx.GetKeyDtoA(gc_, 262144)) {
						createSelect_[3]++;
					}
					createSelect_[3] = AppData.Clamp(createSelect_[3], 0, ap_.player.stateList[8]);
				}
				if (row == 4) {
					// Plan choice 0 means none; choice n means entry n-1 of createPlanList_.
					createSelect_[4] = FocusPro(createSelect_[4], createPlanList_.Size() + 1, 1);
				}
			}
			if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
				StartCreate();
				refreshBackImgFlag_ = true;
				return true;
			}
			return false;
		}

		/** 原稿の創作を始める（新作は comicList_ に入る）。進みは GameScene が createNowPeriod_ に足す */
		private void StartCreate()
		{
			Player pl = ap_.player;
			Comic com = winCom_;
			if (createStartMode_ != -1) {
				// List positions in createSelect_ are turned into theme and stage ids here.
				int theme = ((int[])createThemeList_.ElementAt(createSelect_[1]))[0];
				int stage = ((int[])createStageList_.ElementAt(createSelect_[2]))[0];
				com = new Comic();
				// The new id is one above the largest existing createID_, or 1 for an empty list;
				// the comic joins comicList_ in state 1.
				int id = 0;
				for (int i = 0; i < ap_.comicList_.Size(); i++) {
					id = Math.Max(id, ((Comic)ap_.comicList_.ElementAt(i)).createID_);
				}
				com.createID_ = id + 1;
				com.setting_[0] = createSelect_[0];
				com.setting_[1] = theme;
				com.setting_[2] = stage;
				com.name_ = ap_.comStage_[stage].name + "的" + ap_.comTheme_[theme].name;
				com.comicState_ = 1;
				ap_.comicList_.AddElement(com);
				pl.createType_ = 1;
			}
			int know = createSelect_[3];
			com.setting_[3] = know;
			// The invested knowledge is spent, and stateList[20] keeps the largest amount ever
			// invested.
			pl.stateList[8] -= know;
			if (pl.stateList[20] < know) {
				pl.stateList[20] = know;
			}
			com.createNowPeriod_ = 0;
			// Length grows with knowledge: investing 30 gives 1000 + 300 = 1300.
			com.createEndPeriod_ = CREATE_PERIOD_BASE + know * CREATE_PERIOD_KNOW;
			com.createEndFlag_ = 1;
			pl.actionState[1] = 0;
			createReturnState_ = 1;
			// A chosen plan starts only when no other workWindow_ is running.
			if (0 < createSelect_[4] && ap_.workWindow_ == null) {
				ap_.workWindow_ = CreateExePlan(-1, (PlanData)createPlanList_.ElementAt(createSelect_[4] - 1), com);
			}
		}

		private void DrawCreateStart(Graphics g)
		{
			int w = DISP_WINDOW_WIDTH;
			int h = 218;
			string title = "创作新原稿";
			if (createStartMode_ == -1) {
				title = winCom_.name_ + "　第" + (winCom_.serialNum_ + 1) + "话";
			}
			AppData.DrawWindow(g, -1, title, w, h, 1, null, true, false);
			AppData.DrawBox(g, 8, 43, 218, 139);
			string[] label = { "设定", "主题", "舞台", "知识", "企划" };
			string[] value = new string[5];
			value[0] = ap_.comSetting_[ap_.player.myRoad_].settingName[createSelect_[0]];
			if (createStartMode_ == -1) {
				value[1] = ap_.comTheme_[winCom_.setting_[1]].name;
				value[2] = ap_.comStage_[winCom_.setting_[2]].name;
			}
			else {
				value[1] = ap_.comTheme_[((int[])createThemeList_.ElementAt(createSelect_[1]))[0]].name;
				value[2] = ap_.comStage_[((int[])createStageList_.ElementAt(createSelect_[2]))[0]].name;
			}
			value[3] = createSelect_[3] + " / " + ap_.player.stateList[8];
			value[4] = createSelect_[4] == 0 ? ap_.planData_[0].name : ((PlanData)createPlanList_.ElementAt(createSelect_[4] - 1)).name;
			// Next episodes show the plan row and grey out the three fixed rows, which get no
			// touch areas.
			int rows = createStartMode_ == -1 ? 5 : 4;
			for (int i = 0; i < rows; i++) {
				int y = 50 + i * 26;
				bool fix = createStartMode_ == -1 && i < 3;
				if (winFocus_[0] == i) {
					g.SetColor(GraphicsEx.DEFAULT_CURSOR_COLOR);
					GraphicsEx.DrawRectEx(g, 14, y, 206, 26);
				}
				g.SetColor(59, 112, 112);
				GraphicsEx.DrawStringEx(g, label[i], 22, y + 19);
				g.SetColor(fix ? GraphicsEx.DEFAULT_COLOR_GRAY : GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawAnchorString(g, value[i], 140, y + 19, 2);
				// The focused row gets left/right tap zones (key bits 16 and 18, which FocusPro
				// dir 1 and the knowledge row read). Other rows take a 0x040000|row tap that only
				// moves focus.
				if (winFocus_[0] == i && !fix) {
					AppData.DrawMoveArrow(g, 1, 2, 80, y + 7, 112);
					AddTouchListEx(1, 60, y, 80, 26, 65552, TouchOption.Create().Margin(0, 0, 0, 0));
					AddTouchListEx(1, 140, y, 80, 26, 65554, TouchOption.Create().Margin(0, 0, 0, 0));
				}
				else if (!fix) {
					AddTouchListEx(3, 14, y, 206, 26, 262144 | i, TouchOption.Create().Margin(0, 0, 0, 0));
				}
			}
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			if (rows == 4) {
				GraphicsEx.DrawAnchorString(g, "投入的知识越多，原稿越花时间", w / 2, 177, 2);
			}
			DrawWindowBottom(g, w, h - 14, "开始", true, -1, -1, -1);
		}

		//---------------------------------------------------------------
		// 助手の採用 type 20
		//---------------------------------------------------------------
		/** 0:助手を選ぶ 1:雇う確認 2:資金不足 3:雇える助手がいない */
		private bool ProAddAssistant()
		{
			// Step 3, which CreateAddAssistant sets when nobody can be hired, posts a notice and
			// closes on the first frame.
			if (winExeNum_ == 3) {
				ap_.subEvent.InsertElementAt(CreateDialogWindow(-1, "没有可以雇佣的助手", 0), 0);
				return true;
			}
			if (winExeNum_ == 0) {
				gc_.SetSoftLabel(string.Empty, "返回", null, null);
				if (CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL)) {
					refreshBackImgFlag_ = true;
					return true;
				}
				winFocus_[0] = FocusPro(winFocus_[0], addAssiList_.Size(), 1);
				if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
					AssistantData ad = ap_.assiData_[((int[])addAssiList_.ElementAt(winFocus_[0]))[0]];
					dialog_ = CreateDialogWindow(-1, ad.name + "\n月薪" + ad.pay_ + "万円\n要雇佣么", 1);
					winExeNum_ = 1;
					refreshBackImgFlag_ = true;
				}
			}
			else if (winExeNum_ == 1) {
				if (dialog_.Process()) {
					refreshBackImgFlag_ = true;
					if (dialog_.dialogPushState == 0) {
						int id = ((int[])addAssiList_.ElementAt(winFocus_[0]))[0];
						AssistantData ad = ap_.assiData_[id];
						// Money is checked only after yes. A shortfall shows a notice (step 2) and
						// then returns to the list.
						if (ap_.player.haveMoney < ad.pay_) {
							dialog_ = CreateDialogWindow(-1, "资金不足", 0);
							winExeNum_ = 2;
							return false;
						}
						// 最初の月の給料を払って仕事場へ
						ap_.player.haveMoney -= ad.pay_;
						// The new Human joins human_, and a self-introduction talk is placed at
						// the front of subEvent.
						Human human = new Human(ad.headID, ad.bodyID, id);
						ap_.human_.AddElement(human);
						human.MoveStateInit();
						string[] talk = { "我是" + ad.name + "。\n今后请多关照！" };
						ap_.subEvent.InsertElementAt(CreateTalkWindow(-1, ad.headID, ad.bodyID, ad.name, talk, string.Empty), 0);
						dialog_ = null;
						return true;
					}
					dialog_ = null;
					winExeNum_ = 0;
				}
			}
			else if (winExeNum_ == 2) {
				if (dialog_.Process()) {
					dialog_ = null;
					winExeNum_ = 0;
				}
			}
			return false;
		}

		private void DrawAddAssistant(Graphics g)
		{
			if (winExeNum_ == 3) {
				return;
			}
			// Step 3 returned above, so the list has at least one entry here.
			int index = ((int[])addAssiList_.ElementAt(winFocus_[0]))[0];
			DrawAssistantPage(g, 0, index, addAssiList_.Size(), winFocus_[0]);
			if (dialog_ != null) {
				dialog_.Draw(g);
			}
		}

		//---------------------------------------------------------------
		// 助手の情報 type 22（雇っている助手は助手の成長と同じ一覧）
		//---------------------------------------------------------------
		public static EventWindow CreateAssiInfo(int after)
		{
			// Keeps the list and step that CreateGrowAssi sets and changes only winType_, so that
			// Process and Draw route to the info handlers.
			EventWindow eventWindow = CreateGrowAssi(after);
			eventWindow.winType_ = TYPE_ASSI_INFO;
			return eventWindow;
		}

		/** 0:助手がいない 1:助手を選ぶ 2:解雇の確認 */
		private bool ProAssiInfo()
		{
			if (winExeNum_ == 0) {
				return ProGrowAssi();
			}
			// Steps 1 and 2 need the focused staff member and their name for the dialog and the
			// removal.
			Human human = (Human)growUpAssi_.ElementAt(winFocus_[0]);
			string name = ap_.assiData_[human.assistantID_].name;
			if (winExeNum_ == 1) {
				gc_.SetSoftLabel(string.Empty, "返回", null, null);
				if (CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL)) {
					refreshBackImgFlag_ = true;
					return true;
				}
				winFocus_[0] = FocusPro(winFocus_[0], growUpAssi_.Size(), 1);
				if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
					dialog_ = CreateDialogWindow(-1, name + "\n要解雇么", 1);
					winExeNum_ = 2;
					refreshBackImgFlag_ = true;
				}
			}
			else if (dialog_.Process()) {
				refreshBackImgFlag_ = true;
				bool yes = dialog_.dialogPushState == 0;
				dialog_ = null;
				if (yes) {
					// 仕事場からいなくなり、給料も止まる
					ap_.human_.RemoveElement(human);
					ap_.AddPopup(CreatePopUpMessage(-1, ap_.player.headID_, ap_.player.bodyID_, name + "\n被解雇了", 0, 1));
					return true;
				}
				winExeNum_ = 1;
			}
			return false;
		}

		private void DrawAssiInfo(Graphics g)
		{
			if (winExeNum_ == 0) {
				return;
			}
			Human human = (Human)growUpAssi_.ElementAt(winFocus_[0]);
			DrawAssistantPage(g, 1, human.assistantID_, growUpAssi_.Size(), winFocus_[0]);
			if (dialog_ != null) {
				dialog_.Draw(g);
			}
		}

		//---------------------------------------------------------------
		// 成長 type 24
		//---------------------------------------------------------------
		/** 0:成長の演出（決定で飛ばす） 1:反映した（決定で閉じる） */
		private bool ProGrowUp()
		{
			gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
			growUpCount_.Count();
			growUpBlinkCount_.BlinkCount();
			// Runs backwards so that removing a finished star does not skip the next one.
			for (int i = growUpStar_.Size() - 1; 0 <= i; i--) {
				ObjectBase star = (ObjectBase)growUpStar_.ElementAt(i);
				if (star.Process()) {
					growUpStar_.RemoveElementAt(i);
				}
			}
			if (winExeNum_ == 0) {
				// Growth applies after GROW_UP_APPLY counts or on OK, whichever comes first.
				if (GROW_UP_APPLY <= growUpCount_.GetPassCount() || CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
					ApplyGrowUp();
					ap_.sndMana_.PlaySe(7);
					winExeNum_ = 1;
				}
			}
			else {
				// 上がった値が所定の位置まで入る
				for (int i = 0; i < growUpPointPos_.Length; i++) {
					if (growUpPointPos_[i] < 0) {
						// The offsets move toward 0 by 6144 (1.5 px) per frame, so 65536 reaches 0
						// in 11 frames.
						growUpPointPos_[i] = Math.Min(growUpPointPos_[i] + 6144, 0);
					}
					if (0 < growUpPointPos_[i]) {
						growUpPointPos_[i] = Math.Max(growUpPointPos_[i] - 6144, 0);
					}
				}
				if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
					refreshBackImgFlag_ = true;
					return true;
				}
			}
			return false;
		}

		/** 成長を反映：主人公は能力（上限 200）とサブ成長、助手は能力（上限 maxParam）と上がった分の月給 */
		private void ApplyGrowUp()
		{
			// int.MinValue marks the player. Skills clamp to 0..200; in growSubScriptData_, [1]
			// picks stage (0) or theme and [4] holds the id.
			if (growUpAssiIndex_ == int.MinValue) {
				int[] skill = ap_.player.skillState;
				for (int i = 0; i < growUpPoint_.Length && i < skill.Length; i++) {
					skill[i] = AppData.Clamp(skill[i] + growUpPoint_[i], 0, 200);
				}
				if (growSubScriptData_ != null) {
					int id = growSubScriptData_[4];
					AddComicDataPoint(growSubScriptData_[1] == 0 ? ap_.comStage_[id] : ap_.comTheme_[id], growSubScriptPoint_);
				}
			}
			else {
				AssistantData ad = ap_.assiData_[growUpAssiIndex_];
				int up = 0;
				for (int i = 0; i < growUpPoint_.Length; i++) {
					// Assistant params clamp to maxParam, and pay rises by the sum of the raw
					// points: +3 and +2 add 5 even when clamping absorbed part of them.
					ad.param_[i] = AppData.Clamp(ad.param_[i] + growUpPoint_[i], 0, ad.maxParam[i]);
					up += growUpPoint_[i];
				}
				ad.pay_ += up;
			}
		}

		private void DrawGrowUp(Graphics g)
		{
			int w = DISP_WINDOW_WIDTH;
			int h = 218;
			bool player = growUpAssiIndex_ == int.MinValue;
			string title = "成长";
			if (growUpData_ != null) {
				title = growUpData_.name;
			}
			if (!player) {
				title = ap_.assiData_[growUpAssiIndex_].name + "的成长";
			}
			AppData.DrawWindow(g, -1, title, w, h, 1, null, true, false);

			// 成長記録の部屋を背に本人
			g.SetColor(96, 164, 131);
			GraphicsEx.DrawRectEx(g, 14, 32, 75, 75);
			GraphicsEx.SetClipEx(g, 15, 33, 74, 74);
			growUpRoom_.Draw(g, -50, 40);
			int head = player ? ap_.player.headID_ : ap_.assiData_[growUpAssiIndex_].headID;
			int body = player ? ap_.player.bodyID_ : ap_.assiData_[growUpAssiIndex_].bodyID;
			Human.DrawHuman(g, 0, head, body, 51, 92);
			for (int i = 0; i < growUpStar_.Size(); i++) {
				((ObjectBase)growUpStar_.ElementAt(i)).Draw(g);
			}
			GraphicsEx.ClearClipEx(g);
			if (winExeNum_ == 1) {
				DrawFukidashi(g, 51, 52, growUpBalloonType_);
			}

			// 能力と上がる値（主人公は六つ、助手は速度と画力）
			int n = player ? Player.skillStrList.Length : growUpPoint_.Length;
			for (int i = 0; i < n; i++) {
				int y = 44 + i * 19;
				int now = player ? ap_.player.skillState[i] : ap_.assiData_[growUpAssiIndex_].param_[i];
				string name = player ? Player.skillStrList[i] : Player.skillStrList[i + 1];
				g.SetColor(59, 112, 112);
				GraphicsEx.DrawStringEx(g, name, 100, y + 12);
				AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), "" + now, 170, y + 1, 1, 80, 8, 12, 0, 4);
				// Gains blink before they apply and stay shown afterwards, sliding in by
				// growUpPointPos_/4096 px.
				if (growUpPoint_[i] != 0 && (winExeNum_ == 1 || growUpBlinkCount_.GetFlag())) {
					int v = 0 < growUpPoint_[i] ? 80 : 67;
					string s = (0 < growUpPoint_[i] ? ":" : "") + growUpPoint_[i];
					AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), s, 216, y + 1 - growUpPointPos_[i] / 4096, 1, v, 8, 12, 0, 4);
				}
			}

			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			if (growSubScriptData_ != null) {
				int id = growSubScriptData_[4];
				string sub = growSubScriptData_[1] == 0 ? "舞台「" + ap_.comStage_[id].name + "」" : "主题「" + ap_.comTheme_[id].name + "」";
				GraphicsEx.DrawAnchorString(g, sub + "熟练度 +" + growSubScriptPoint_, w / 2, 174, 2);
			}
			if (growSuperUp_) {
				GraphicsEx.DrawStringBoldEx(g, "超成长！", 51, 126, GraphicsEx.DEFAULT_COLOR_RED, GraphicsEx.DEFAULT_COLOR_WHITE, 2);
			}
			if (winExeNum_ == 1) {
				DrawWindowBottom(g, w, h - 14, "了解", true, -1, -1, -1);
			}
			else {
				// Before growth applies, a full-screen tap clicks OK to skip ahead.
				AddTouchListEx(2, 0, 0, 0, 0, 0, null);
			}
		}

		//---------------------------------------------------------------
		// 作品一覧 type 28（処理は ProDetails）
		//---------------------------------------------------------------
		/** detailsFocus_.x が作品、detailsFocus_.y がページ 0:能力 1:状態 2:連載の順位 3:売り上げ */
		private void DrawDetails(Graphics g)
		{
			if (winExeNum_ == 0) {
				return;
			}
			int w = DISP_WINDOW_WIDTH;
			int h = 218;
			// Page arrows appear only when browsing a list of more than one comic.
			bool move = winCom_ == null && 1 < detailsComicList_.Size();
			Comic c = winCom_ != null ? winCom_ : (Comic)detailsComicList_.ElementAt(detailsFocus_.x);
			string title = "作品";
			if (move) {
				title += "　" + (detailsFocus_.x + 1) + "/" + detailsComicList_.Size();
			}
			AppData.DrawWindow(g, -1, title, w, h, 1, null, true, false);
			if (move) {
				AppData.DrawMoveArrow(g, 1, 2, 20, 5, DISP_PAGE_ARROW_SPACE);
				AddTouchListEx(1, 0, 0, 120, 48, 65552, TouchOption.Create().Margin(0, 0, 0, 0));
				AddTouchListEx(1, 120, 0, 120, 48, 65554, TouchOption.Create().Margin(0, 0, 0, 0));
			}

			// 設定 × テーマ × 舞台 と作品名
			string str = "<co=3d64c8>" + ap_.comSetting_[ap_.player.myRoad_].settingName[c.setting_[0]] +
						 "</co> × <co=3d64c8>" + ap_.comTheme_[c.setting_[1]].name +
						 "</co>  × <co=3d64c8>" + ap_.comStage_[c.setting_[2]].name + "</co>";
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.SetFontSize(g, 11);
			g.DrawString2(str, 120f, 40 + GraphicsEx.GetOffSetPosY() + GraphicsEx.GetFontOffset(g), 2);
			GraphicsEx.SetFontSize(g, 12);
			GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(145), 15, 46);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_WHITE);
			GraphicsEx.DrawStringEx(g, "作品名", 22, 62);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawAnchorString(g, c.name_, 70, 62, 150, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);

			// Serials running or finished (12, 13) have four pages, stored ones (4) have one, and
			// all others two. The page is clamped, so a comic with fewer pages shows its last one.
			int pages = 2;
			if (c.comicState_ == 12 || c.comicState_ == 13) {
				pages = 4;
			}
			if (c.comicState_ == 4) {
				pages = 1;
			}
			int page = Math.Min(detailsFocus_.y, pages - 1);
			if (1 < pages) {
				AppData.DrawMoveArrow(g, 1, 1, 214, 76, 80);
				// Vertical taps click key bits 17 and 19.
				AddTouchListEx(1, 200, 66, 40, 50, 65553, TouchOption.Create().Margin(0, 0, 0, 0));
				AddTouchListEx(1, 200, 118, 40, 50, 65555, TouchOption.Create().Margin(0, 0, 0, 0));
			}
			if (page == 0) {
				DrawComicState(g, c, 0, w, h);
				return;
			}
			AppData.DrawBox(g, 8, 70, 190, 110);
			string[] label = null;
			string[] value = null;
			if (page == 1) {
				label = new string[] { "状态", "出版社", "使用知识" };
				// The publisher is shown only once the comic is neither in creation (1) nor stored
				// (4).
				value = new string[] { GetComicStateStr(c.comicState_), "—", c.setting_[3] + "" };
				if (c.comicState_ != 1 && c.comicState_ != 4) {
					value[1] = ap_.publishData_[ap_.player.myRoad_][c.publisherIndex_].name;
				}
			}
			if (page == 2) {
				// 最近の順位（新しい順に 5 つ）
				int size = c.rankHistory.Size();
				label = new string[] { "连载", "", "", "", "", "" };
				value = new string[label.Length];
				value[0] = c.serialNum_ + "话";
				for (int i = 1; i < label.Length; i++) {
					// Newest first: with 3 entries, rows 1-3 show entries 2, 1 and 0 labelled 3, 2
					// and 1, and rows 4-5 stay blank.
					int k = size - i;
					value[i] = string.Empty;
					if (0 <= k) {
						label[i] = "第" + (k + 1) + "次";
						value[i] = ((int[])c.rankHistory.ElementAt(k))[0] + "/20位";
					}
				}
			}
			if (page == 3) {
				label = new string[] { "单行本", "累计销量", "观影人数" };
				value = new string[] { c.comicSaleNum_ + "卷", CanvasEx.CommaSeparate(c.comicSaleAllNum_) + "册", CanvasEx.CommaSeparate(c.movieGuestNum_) + "人" };
			}
			for (int i = 0; i < label.Length; i++) {
				int y = 88 + i * 17;
				g.SetColor(59, 112, 112);
				GraphicsEx.DrawStringEx(g, label[i], 18, y);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawAnchorString(g, value[i], 190, y, 4);
			}
		}

		/** 漫画の状態の名前 */
		private static string GetComicStateStr(int state)
		{
			switch (state) {
			case 1:		return "创作中";
			case 2:		return "投稿审查中";
			case 4:		return "保存中";
			case 9:		return "约稿审查中";
			case 10:	return "已刊登";
			case 11:	return "未采用";
			case 12:	return "连载中";
			case 13:	return "连载结束";
			case 19:	return "登门审查中";
			}
			return string.Empty;
		}

		//---------------------------------------------------------------
		// 読者層の一覧
		//---------------------------------------------------------------
		/**
			出版社の読者層の人数と主人公の固定ファン。move のときは窓ごと描き、
			addList（[0] 固定ファン、[1..] 読者層）の増減を animPos（±65536 → 0）で入れる。exeNum 0 の間は増減が点滅
		*/
		public void DrawFanList(Graphics g, Publisher pub, bool move, int[] addList, int[] animPos, int exeNum)
		{
			int w = DISP_WINDOW_WIDTH;
			int h = 218;
			// end becomes true only when every animPos entry is 0, and the OK button in step 1
			// waits for it.
			bool end = true;
			if (move) {
				AppData.DrawWindow(g, -1, pub.magazineName + "　读者层", w, h, 1, null, true, false);
				AppData.DrawBox(g, 8, 43, 218, 139);
				for (int i = 0; i < animPos.Length; i++) {
					if (animPos[i] != 0) {
						end = false;
					}
				}
			}
			bool showAdd = move && (exeNum == 1 || winBlinkCount_.GetFlag());
			GraphicsEx.SetFontSize(g, 11);
			// Row 0 is the player's fixed fans and rows 1..n are the publisher's layers. When move
			// is set, addList and animPos share these indices and need fanLayer_.Length + 1
			// entries.
			for (int i = 0; i <= pub.fanLayer_.Length; i++) {
				int y = 57 + i * 12;
				string name;
				int count;
				if (i == 0) {
					name = "固有粉丝";
					count = ap_.player.playerFan_;
					g.SetColor(59, 112, 112);
				}
				else {
					name = Publisher.fanListStr[pub.fanLayer_[i - 1][0]];
					count = pub.fanLayer_[i - 1][1];
					g.SetColor(GraphicsEx.DEFAULT_COLOR_BLUE);
				}
				GraphicsEx.DrawStringEx(g, name, 18, y);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawAnchorString(g, "" + count, 150, y, 4);
				if (showAdd && addList[i] != 0) {
					g.SetColor(0 < addList[i] ? GraphicsEx.DEFAULT_COLOR_BLUE : GraphicsEx.DEFAULT_COLOR_RED);
					// Changes slide in from animPos/4096 px, so 65536 starts 16 px to the right.
					GraphicsEx.DrawStringEx(g, (0 < addList[i] ? "+" : "") + addList[i], 158 + animPos[i] / 4096, y);
				}
			}
			GraphicsEx.SetFontSize(g, GraphicsEx.DEFAULT_FONT_SIZE);
			if (move) {
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawAnchorString(g, CanvasEx.CommaSeparate(pub.GetCirculation()) + "万部发行", w - 14, 38, 4);
				if (exeNum == 1 && end) {
					DrawWindowBottom(g, w, h - 14, "了解", true, -1, -1, -1);
				}
			}
		}
	}
}
