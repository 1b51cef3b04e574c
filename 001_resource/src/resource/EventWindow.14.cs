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
		public AppData ap_;
		public Canvas gc_;
		public EventWindow dialog_;
		public int dialogPushState;
		public int winExeNum_;
		public int[] winFocus_;
		public int scrollFocus_;
		public bool refreshBackImgFlag_;
		public Counter winBlinkCount_;
		public Counter blinkCount_;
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
		public EventWindow(int type, int after)
		{
			throw new NotImplementedException();
		}

		public EventWindow(int type, int after, int mode)
		{
			throw new NotImplementedException();
		}

		public int GetWindowType()
		{
			throw new NotImplementedException();
		}

		public bool Process()
		{
			throw new NotImplementedException();
		}

		public void Draw(Graphics g)
		{
			throw new NotImplementedException();
		}

		public int GetTouchValue(int type, int index)
		{
			throw new NotImplementedException();
		}

		public void SetTouchValue(int type, int value)
		{
			throw new NotImplementedException();
		}

		public static EventWindow CreateDialogWindow(int after, string message, int type)
		{
			throw new NotImplementedException();
		}

		public static EventWindow CreateTalkWindow(int after, int headID, int bodyID, string name, string[] talk, string feed)
		{
			throw new NotImplementedException();
		}

		public static EventWindow CreatePopUpMessage(int after, int headID, int bodyID, string message, int a, int b)
		{
			throw new NotImplementedException();
		}

		public static EventWindow CreateEventWindow(int after, int type, string message, string sub)
		{
			throw new NotImplementedException();
		}

		public static EventWindow CreateCreateStart(int after, Comic com, int mode)
		{
			throw new NotImplementedException();
		}

		public static EventWindow CreateWritingCompleteWindow(int after, Comic com)
		{
			throw new NotImplementedException();
		}

		public static void DrawMark(Graphics g, int x, int y, int type)
		{
			throw new NotImplementedException();
		}

		public static void DrawGeneralBottom(Graphics g, int x, int y, string text, bool focus)
		{
			throw new NotImplementedException();
		}

		public static void DrawWindowBottom(Graphics g, int w, int y, string text, bool enable)
		{
			throw new NotImplementedException();
		}

		public static void DrawWindowBottom(Graphics g, int w, int y, string text, bool enable, int touchId, int color, int option)
		{
			throw new NotImplementedException();
		}

		public static void AddTouchListEx(int type, int x, int y, int w, int h)
		{
			throw new NotImplementedException();
		}

		public static void AddTouchListEx(int type, int x, int y, int w, int h, int id, TouchOption option)
		{
			throw new NotImplementedException();
		}

		public static void AddTouchList(int type, int x, int y, int w, int h, int id, TouchOption option)
		{
			throw new NotImplementedException();
		}

		public void ResetTouchList()
		{
			throw new NotImplementedException();
		}

		public int FocusPro(int focus, int max, int dir)
		{
			throw new NotImplementedException();
		}

		public void ScrollPro(int focus, int max, int dir, bool up, bool down)
		{
			throw new NotImplementedException();
		}

		public void DrawVerticalScroll(Graphics g, int x, int y, int w, int h, int touchId, int total, int view)
		{
			throw new NotImplementedException();
		}

		public string GetItemExplainText(int effect)
		{
			throw new NotImplementedException();
		}

		public void DrawFunList(Graphics g, Publisher pub, bool move, int[] addList, int[] animPos, int exeNum)
		{
			throw new NotImplementedException();
		}

	}
}
