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

namespace main
{
	public class AppData
	{
		public const int FORMID_GAME = 0;
		public static readonly bool DEBUG_INFO = false;
		public static string debugComicStr_;
		public static string[] roomName;
		public static int[][] roomSet;
		public static Vector2D[][] roomWalkPos;
		public static int[][][] roomWalkPosIndex;
		public ImageManager commonImg;
		public ImageManager guestImage;
		public ImageManager headImg_;
		public ImageManager bodyImg_;
		public ImageManager roomImg;
		public ImageManager objImg;
		public ImageManager trophyImg_;
		public SoundManager sndMana_;
		public Player player;
		public Vector subEvent;
		public Vector popUpMessasge;
		public EventWindow workWindow_;
		public Vector comicList_;
		public Vector human_;
		public Room[][] room_;
		public int[] systemSettingInfo_;
		public int[] systemGameModeClearFlag_;
		public int scale_;
		public Vector2D mainCurPos_;
		public Vector2D mainCamera_;
		public int lifeRyhthm_;
		public long eventAfterAddMoney_;
		public bool firstAddRoomFlag_;
		public int plagiarismWait_;
		public MyFormBase[] forms_;
		public int[][] ZSrotList;
		public int[][] growUpParam_;
		public int[][][] dataList_;
		public Publisher[][] publishData_;
		public KnowEffect[] knowEffect_;
		public AssistantData[] assiData_;
		public ObjectData[][] objData_;
		public PlanData[] planData_;
		public ProblemData[] problemData_;
		public int[] problemFirstFlag_;
		public GoOutData[] goOutData_;
		public int[] goOutFirstFlag_;
		public ComicSetting[] comSetting_;
		public ComicData[] comTheme_;
		public ComicData[] comStage_;
		public SerialEvent[] comEvent_;
		public Adopt[] adoptList_;
		public RankData[] rankData_;
		public Ranking[] ranking_;
		public FindData[] finadata_;
		public TalkData[] talkList_;
		public ObjectBase[] trophyList_;
		public ObjectBase[] itemList_;
		public NetRankPoint[] netRankPoint_;
		public static AppData GetInstance()
		{
			throw new NotImplementedException();
		}

		public static bool GetDebugFlag(int id)
		{
			throw new NotImplementedException();
		}

		public static int Random(int max)
		{
			throw new NotImplementedException();
		}

		public static int Clamp(int v, int min, int max)
		{
			throw new NotImplementedException();
		}

		public static float Clamp(float v, float min, float max)
		{
			throw new NotImplementedException();
		}

		public static int ClampMin(int v, int min)
		{
			throw new NotImplementedException();
		}

		public static int[] ColScore_4(int value)
		{
			throw new NotImplementedException();
		}

		public static void DrawWindow(Graphics g, int type, string title, int w, int h, int mode)
		{
			throw new NotImplementedException();
		}

		public static void DrawWindow(Graphics g, int type, string title, int w, int h, int mode, string[] sub, bool flag1, bool flag2)
		{
			throw new NotImplementedException();
		}

		public static void DrawWindow(Graphics g, string title, int w, int h)
		{
			throw new NotImplementedException();
		}

		public static void DrawBox(Graphics g, int x, int y, int w, int h)
		{
			throw new NotImplementedException();
		}

		public static void DrawMoveArrow(Graphics g, int type, int dir, int x, int y, int space)
		{
			throw new NotImplementedException();
		}

		public static void DrawFingerSelectArrow(Graphics g, int type, bool flag, int x, int y)
		{
			throw new NotImplementedException();
		}

		public static int DrawNumImage(Graphics g, Image img, string num, int x, int y, int anchor, int u, int v, int w, int space, int digits)
		{
			throw new NotImplementedException();
		}

		public static int[] DrawNumAnimeImage(Graphics g, Image img, string num, int x, int y, int u, int v, int w, int h, int space, int digits, int[] jumpTable, int frame)
		{
			throw new NotImplementedException();
		}

		public ImageManager getFloorSetImg()
		{
			throw new NotImplementedException();
		}

		public Comic GetComic(int createId)
		{
			throw new NotImplementedException();
		}

		public void GetDataList(int id)
		{
			throw new NotImplementedException();
		}

		public Human GetPlayerHuman()
		{
			throw new NotImplementedException();
		}

		public Vector GetRoomAllObj()
		{
			throw new NotImplementedException();
		}

		public Vector2D GetRoomArrayPos(int x, int y)
		{
			throw new NotImplementedException();
		}

		public Room GetRoom(int x, int y)
		{
			throw new NotImplementedException();
		}

		public void UpdataWall()
		{
			throw new NotImplementedException();
		}

		public void DrawOneRoom(Graphics g, Room room, bool flag)
		{
			throw new NotImplementedException();
		}

		public void InsertGameObject(int type, int index, int x, int y)
		{
			throw new NotImplementedException();
		}

		public void ZSrotListClear()
		{
			throw new NotImplementedException();
		}

		public void Zsort()
		{
			throw new NotImplementedException();
		}

		public void FillScreen(Graphics g, int color, int alpha)
		{
			throw new NotImplementedException();
		}

		public void FillScreen2(Graphics g, int color, int alpha)
		{
			throw new NotImplementedException();
		}

		public int GetColSaleRate(Comic com, Publisher pub)
		{
			throw new NotImplementedException();
		}

		public void AddKnowPoint(int point)
		{
			throw new NotImplementedException();
		}

		public void AddPopup(EventWindow popup)
		{
			throw new NotImplementedException();
		}

		public bool CheckExeEvent(int id)
		{
			throw new NotImplementedException();
		}

		public void ExeFixedEvent(int id)
		{
			throw new NotImplementedException();
		}

		public void ExeFixedEvent(Vector list, int id)
		{
			throw new NotImplementedException();
		}

		public void ExeFixedEvent(Vector list, int id, bool flag, string str, Comic com, Publisher pub)
		{
			throw new NotImplementedException();
		}

		public void SaveSettingData()
		{
			throw new NotImplementedException();
		}

		public void LoadSaveData(bool flag)
		{
			throw new NotImplementedException();
		}

		public void UpdateHighPlayPoint()
		{
			throw new NotImplementedException();
		}

		public long GetLocalHighscore(int mode)
		{
			throw new NotImplementedException();
		}

		public void SetLocalHighscore(int mode, long score)
		{
			throw new NotImplementedException();
		}

		public long GetNetHighscore(int mode)
		{
			throw new NotImplementedException();
		}

		public void SetNetHighscore(int mode, long score)
		{
			throw new NotImplementedException();
		}

		public void SetLookHighscore(int mode, long score)
		{
			throw new NotImplementedException();
		}

		public string GetHighscoreName(int mode)
		{
			throw new NotImplementedException();
		}

		public void SetHighscoreName(int mode, string name)
		{
			throw new NotImplementedException();
		}

	}
}
