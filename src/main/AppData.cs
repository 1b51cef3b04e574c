/*
 * Holds the shared game state and the master data. The constructor makes the new object the one
 * GetInstance returns and fills in default settings. LoadMasterData reads the res text files into
 * arrays, and LoadSettingData reads options and high scores. NewGame or LoadSaveData then builds
 * the per-game state: the player, comics, rooms, humans and effects. Static helpers draw windows,
 * arrows and digit images, and InsertGameObject and Zsort order objects back to front through
 * shared buffers. The save and settings files are untagged streams, so each write method and its
 * read method must keep the same field order.
 */
using System;
using System.IO;
using bririlin.unity.ui;
using java.io;
using java.util;
using mySystem.io;
using mySystem.lib.geom;
using mySystem.lib.graphics;
using mySystem.resource;
using mySystem.ui;
using objects;
using resource;
using script;

namespace main
{
	//*****************************************************
	//・ゲームの状態とマスターデータ (シングルトン)
	//  new AppData() で今のインスタンスになる。LoadMasterData → LoadSettingData →
	//  NewGame(road) か LoadSaveData(true) の順に使う。
	//*****************************************************
	public class AppData
	{
		public const int FORMID_GAME = 0;
		/// <summary>
		/// GetDebugFlag returns this value whatever id it is given.
		/// </summary>
		public static readonly bool DEBUG_INFO = false;
		public static string debugComicStr_ = "";

		/** セーブの置き場所を決める環境変数 (無ければ作業フォルダの save) */
		public const string SAVE_DIR_ENV = "GAME_SAVE_DIR";
		/// <summary>
		/// SaveGameData writes the game file and then the settings file; LoadSettingData reads the
		/// settings file on its own.
		/// </summary>
		public const string SAVE_FILE = "save.dat";
		public const string SETTING_FILE = "setting.dat";

		/** ウィンドウの枠・矢印・指の絵 (commonImg) */
		private const int WINDOW_IMG = 3;
		private const int ARROW_IMG = 5;
		private const int FINGER_IMG = 6;

		/** 固定イベントの ID の数 */
		private const int FIXED_EVENT_MAX = 100;

		private static AppData instance_;
		/** 矢印・指を揺らすコマ */
		private static int arrowCount_;

		/** 部屋の名前 [Room.roomNameIndex_] */
		public static string[] roomName = new string[] {
			"工作室", "玄关", "客厅", "卧室", "仓库", "助手室", "多功能室", "车库", "浴室", "资料室", "角落房间", "空地"
		};

		/** 家ごとの部屋の並び { 行数, 列数, 部屋の種類 (行ごとに左から) … } 0 アパート 1 一軒家 2 屋敷 */
		public static int[][] roomSet = new int[][] {
			new int[] { 2, 3,	0, 19, 20,
								1, 20, 20 },
			new int[] { 2, 4,	2, 4, 20, 20,
								3, 19, 20, 20 },
			new int[] { 2, 5,	5, 11, 15, 20, 20,
								6, 14, 16, 20, 20 },
		};

		/** 部屋の種類ごとの歩行点 (部屋の左上から) [Room.roomType_][点] */
		public static Vector2D[][] roomWalkPos;
		/** 歩行点ごとの { その点, つながった点 … } [Room.roomType_][点] */
		public static int[][][] roomWalkPosIndex;

		public ImageManager commonImg = new ImageManager("common", 190);
		public ImageManager guestImage = new ImageManager("guest", 12);
		public ImageManager headImg_ = new ImageManager("head", 16);
		public ImageManager bodyImg_ = new ImageManager("body", 16);
		public ImageManager roomImg = new ImageManager("room", 8);
		public ImageManager objImg = new ImageManager("obj", 4);
		public ImageManager trophyImg_ = new ImageManager("trophy", 16);
		/** 家ごとの床まわりの絵 */
		private ImageManager[] floorSetImg_;
		public SoundManager sndMana_ = new SoundManager();

		public Player player;
		public Vector subEvent = new Vector();			// EventWindow
		public Vector popUpMessage = new Vector();	// EventWindow
		public EventWindow workWindow_;
		public Vector comicList_ = new Vector();		// Comic
		public Vector human_ = new Vector();			// Human
		public Vector effectObj_ = new Vector();		// ObjectBase (仕事場に飛ぶ能力アップ・品質アップ・吹き出し)
		/// <summary>
		/// Indexed as [row][column]; built by SetRoom or by LoadSaveData.
		/// </summary>
		public Room[][] room_;

		/** [1] BGM 音量 0〜5 [5] CM ID [7] セーブ 0 = あり 1 = なし [8] 空のモード [10] 1 = スコアをネットから戻す */
		public int[] systemSettingInfo_;
		/** 道ごとのクリア 0 = クリア済み 1 = まだ */
		public int[] systemGameModeClearFlag_;
		public int scale_ = 100;
		public Vector2D mainCurPos_ = new Vector2D();
		public Vector2D mainCamera_ = new Vector2D();
		public int lifeRhythm_;
		public long eventAfterAddMoney_;
		public bool firstAddRoomFlag_;
		public int plagiarismWait_;
		public MyFormBase[] forms_ = new MyFormBase[1];

		/** Zsort の結果 { 種類, 番号, x, y } (y, x の順) */
		public int[][] ZSortList = new int[0][];
		/// <summary>
		/// Entries from InsertGameObject wait here until Zsort copies them in order into ZSortList;
		/// ZSortListClear empties both.
		/// </summary>
		private Vector zsortWork_ = new Vector();

		/** GetDataList で選ばれた成長 { 能力 (0〜5), 上がる値 } の並び */
		public int[][] growUpParam_;
		/** 成長データ [ID] = { 能力 (0〜5), 上がる値 } の並び (道具の effectNum_、修行の移動スクリプトが指す) */
		public int[][][] dataList_ = new int[][][] {
			new int[][] { new int[] { 0, 1 } },
			new int[][] { new int[] { 1, 1 } },
			new int[][] { new int[] { 2, 1 } },
			new int[][] { new int[] { 3, 1 } },
			new int[][] { new int[] { 4, 1 } },
			new int[][] { new int[] { 5, 1 } },
			new int[][] { new int[] { 0, 2 } },
			new int[][] { new int[] { 1, 2 } },
			new int[][] { new int[] { 2, 2 } },
			new int[][] { new int[] { 3, 2 } },
			new int[][] { new int[] { 4, 2 } },
			new int[][] { new int[] { 5, 2 } },
			new int[][] { new int[] { 0, 3 } },
			new int[][] { new int[] { 1, 3 } },
			new int[][] { new int[] { 2, 3 } },
			new int[][] { new int[] { 3, 3 } },
			new int[][] { new int[] { 4, 3 } },
			new int[][] { new int[] { 5, 3 } },
			new int[][] { new int[] { 0, 1 }, new int[] { 1, 1 } },
			new int[][] { new int[] { 2, 1 }, new int[] { 3, 1 } },
			new int[][] { new int[] { 4, 1 }, new int[] { 5, 1 } },
			new int[][] { new int[] { 0, 1 }, new int[] { 1, 1 }, new int[] { 2, 1 }, new int[] { 3, 1 }, new int[] { 4, 1 }, new int[] { 5, 1 } },
		};

		/// <summary>
		/// Indexed as [road][ID within road], with the ID assigned by LoadPublisher.
		/// </summary>
		public Publisher[][] publishData_;
		public KnowEffect[] knowEffect_;
		public AssistantData[] assiData_;
		public ObjectData[][] objData_;
		public PlanData[] planData_;
		public ProblemData[] problemData_;
		public int[] problemFirstFlag_;		// 0 = まだ選んでいない (NEW)
		public GoOutData[] goOutData_;
		public int[] goOutFirstFlag_;		// 0 = まだ行っていない
		public ComicSetting[] comSetting_;
		public ComicData[] comTheme_;
		public ComicData[] comStage_;
		public SerialEvent[] comEvent_;
		public Adopt[] adoptList_;
		public RankData[] rankData_;
		public Ranking[] ranking_;
		public FindData[] findData_;
		public TalkData[] talkList_;
		public ObjectBase[] trophyList_;
		public ObjectBase[] itemList_;

		/** 道ごとの最高点の詳細 */
		public NetRankPoint[] netRankPoint_;
		/// <summary>
		/// These four arrays are indexed by road 0 to 2 and are kept in the settings file, not in
		/// the game save.
		/// </summary>
		private long[] localHighscore_;
		private long[] netHighscore_;
		private long[] lookHighscore_;
		private string[] highscoreName_;

		/** 固定イベント [ID] = fixedEvent.txt の一行を分けたもの (無い ID は null) */
		private string[][] fixedEventData_ = new string[FIXED_EVENT_MAX][];
		/** 固定イベントを見たか [ID] 1 = 見た */
		private int[] fixedEventFlag_ = new int[FIXED_EVENT_MAX];

		/// <summary>
		/// Fills entries for room types 0 to 20. Every type except 20 shares the same five points.
		/// Each roomWalkPosIndex entry lists the point itself first and then its neighbors: point 0
		/// links to all four others, and each outer point links to 0 and one more point.
		/// </summary>
		static AppData()
		{
			// どの部屋も同じ五つの歩行点 (真ん中と四方)、何も無いマス (20) は歩けない
			roomWalkPos = new Vector2D[21][];
			roomWalkPosIndex = new int[21][][];
			for (int i = 0; i < roomWalkPos.Length; i++) {
				if (i == 20) {
					roomWalkPos[i] = new Vector2D[0];
					roomWalkPosIndex[i] = new int[0][];
					continue;
				}
				roomWalkPos[i] = new Vector2D[] {
					new Vector2D(110, 55), new Vector2D(78, 62), new Vector2D(142, 48), new Vector2D(104, 78), new Vector2D(116, 34)
				};
				roomWalkPosIndex[i] = new int[][] {
					new int[] { 0, 1, 2, 3, 4 }, new int[] { 1, 0, 3 }, new int[] { 2, 0, 4 }, new int[] { 3, 0, 1 }, new int[] { 4, 0, 2 }
				};
			}
		}

		/** 新しいインスタンスを作り、GetInstance が返すものにする */
		public AppData()
		{
			instance_ = this;
			// One floor image set per house layout in roomSet, chosen by GetFloorSetImg.
			floorSetImg_ = new ImageManager[roomSet.Length];
			for (int i = 0; i < floorSetImg_.Length; i++) {
				floorSetImg_[i] = new ImageManager("floor" + i, 16);
			}
			SetDefaultSetting();
		}

		public static AppData GetInstance()
		{
			return instance_;
		}

		public static bool GetDebugFlag(int id)
		{
			return DEBUG_INFO;
		}

		/** 0 以上 max 未満の乱数 */
		public static int Random(int max)
		{
			// Passes the current Canvas.GetInstance(), so a Canvas must already have been
			// constructed.
			return CanvasEx.GetRandInt(Canvas.GetInstance(), max);
		}

		public static int Clamp(int v, int min, int max)
		{
			return v < min ? min : (max < v ? max : v);
		}

		public static float Clamp(float v, float min, float max)
		{
			return v < min ? min : (max < v ? max : v);
		}

		public static int ClampMin(int v, int min)
		{
			return v < min ? min : v;
		}

		/** 4 桁に分ける { 千, 百, 十, 一 } */
		public static int[] ColScore_4(int value)
		{
			// Example: 12345 gives {2, 3, 4, 5}, because digits above the thousands are dropped;
			// -7 gives {0, 0, 0, -7}, because C# remainders keep the sign.
			return new int[] { value / 1000 % 10, value / 100 % 10, value / 10 % 10, value % 10 };
		}

		//-----------------------------------
		// 描画の部品
		//-----------------------------------

		public static void DrawWindow(Graphics g, int type, string title, int w, int h, int mode)
		{
			DrawWindow(g, type, title, w, h, mode, null, true, false);
		}

		/**
			240x240 の中央に w x h のウィンドウを描き、描画オフセットをその左上にする
			@param type -1 = ページ見出し (高さ 24) それ以外 = タイトル帯の色の段
			@param mode 枠の絵の段
			@param sub タイトル帯の右に並べる小さい見出し (null = なし)
			@param drawTitle タイトルを描く
			@param darkenBack 後ろの遊び場を暗くする (問いかけ)
		*/
		public static void DrawWindow(Graphics g, int type, string title, int w, int h, int mode, string[] sub, bool drawTitle, bool darkenBack)
		{
			AppData ap = GetInstance();
			// The offset is zeroed before the optional darkening and then set to the window's
			// top-left. It stays there after the method returns, including the early return when
			// drawTitle is false, so callers draw the window contents relative to it.
			GraphicsEx.SetOffsetPos(0, 0);
			if (darkenBack) {
				ap.FillScreen2(g, GraphicsEx.DEFAULT_COLOR_BLACK, 96);
			}
			int[] pos = GraphicsEx.GetAnchorPos(w, h, 0, 0, 240, 240, 2);
			GraphicsEx.SetOffsetPos(pos[0], pos[1]);
			// 枠
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			// A black fill followed by a white fill inset by 2 leaves a 2-pixel black border.
			GraphicsEx.FillRectEx(g, 0, 0, w, h);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_WHITE);
			GraphicsEx.FillRectEx(g, 2, 2, w - 4, h - 4);
			// The border strip is 8 pixels high and as wide as the window, taken from source row
			// mode * 8 of the window image.
			GraphicsEx.DrawImageEx(g, ap.commonImg.GetImg(WINDOW_IMG), 0, 0, 0, mode * 8, w, 8);
			if (!drawTitle) {
				return;
			}
			// タイトル
			int barH = type == -1 ? 24 : 20;
			// The page heading (type -1) uses a 24-high bar from source row 16. Other types use a
			// 20-high bar from row 40 + type * 20, so type 2 uses row 80.
			if (type == -1) {
				GraphicsEx.DrawImageEx(g, ap.commonImg.GetImg(WINDOW_IMG), 2, 2, 0, 16, w - 4, barH);
			} else {
				GraphicsEx.DrawImageEx(g, ap.commonImg.GetImg(WINDOW_IMG), 2, 2, 0, 40 + type * barH, w - 4, barH);
			}
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawAnchorString(g, title, w / 2, barH - 2, 2);
			if (sub != null) {
				GraphicsEx.SetFontSize(g, 10);
				for (int i = 0; i < sub.Length; i++) {
					// Sub headings are stacked upward 10 pixels apart so that the last one sits on
					// the title line; the font size is reset to the default afterwards.
					GraphicsEx.DrawAnchorString(g, sub[i], w - 6, barH - 2 - (sub.Length - 1 - i) * 10, 4);
				}
				GraphicsEx.SetFontSize(g, GraphicsEx.DEFAULT_FONT_SIZE);
			}
		}

		public static void DrawWindow(Graphics g, string title, int w, int h)
		{
			DrawWindow(g, 0, title, w, h, 0, null, true, false);
		}

		/** ウィンドウの中の囲み */
		public static void DrawBox(Graphics g, int x, int y, int w, int h)
		{
			g.SetColor(235, 245, 240);
			GraphicsEx.FillRectEx(g, x, y, w, h);
			g.SetColor(154, 201, 192);
			GraphicsEx.DrawRectEx(g, x, y, w, h);
		}

		/**
			揺れる矢印
			@param type 矢印の色の段
			@param dir 1 = 上と下 (下は y + space) 2 = 左と右 (右は x + space) 3 = 上だけ 4 = 下だけ
		*/
		public static void DrawMoveArrow(Graphics g, int type, int dir, int x, int y, int space)
		{
			Image img = GetInstance().commonImg.GetImg(ARROW_IMG);
			arrowCount_++;
			// arrowCount_ is shared with DrawFingerSelectArrow and advances on every call of
			// either method, so the offset alternates between 0 and 2 every eight calls: counts 0
			// to 7 give 0, and 8 to 15 give 2.
			int move = arrowCount_ / 8 % 2 * 2;
			int v = type * 12;
			// Source cells in the arrow image are left at column 0 and right at 8 (8 by 12), up at
			// 16 and down at 28 (12 by 8), in row type * 12. The offset pushes each arrow outward.
			if (dir == 2) {
				GraphicsEx.DrawImageEx(g, img, x - move, y, 0, v, 8, 12);
				GraphicsEx.DrawImageEx(g, img, x + space + move, y, 8, v, 8, 12);
			}
			if (dir == 1 || dir == 3) {
				GraphicsEx.DrawImageEx(g, img, x, y - move, 16, v, 12, 8);
			}
			if (dir == 1) {
				GraphicsEx.DrawImageEx(g, img, x, y + space + move, 28, v, 12, 8);
			}
			if (dir == 4) {
				// Down-only draws at y itself, without space.
				GraphicsEx.DrawImageEx(g, img, x, y + move, 28, v, 12, 8);
			}
		}

		/** 選んでいるものを指す指 (type = 向きの段、swing = 揺らす) */
		public static void DrawFingerSelectArrow(Graphics g, int type, bool swing, int x, int y)
		{
			arrowCount_++;
			int move = swing ? arrowCount_ / 8 % 2 * 2 : 0;
			GraphicsEx.DrawImageEx(g, GetInstance().commonImg.GetImg(FINGER_IMG), x + move, y, 0, type * 16, 16, 16);
		}

		/**
			数字の絵 (img の (u, v) から w x h の升が 0〜9 と ':' の順に並ぶ) で num を描く
			@param anchor 1 = x が左端 2 = x が中央 4 = x が右端
			@return 描いた幅
		*/
		public static int DrawNumImage(Graphics g, Image img, string num, int x, int y, int u, int v, int w, int h, int space, int anchor)
		{
			// Width example: "12:30" with w 8 and space 1 is 5 * 9 - 1 = 44.
			int width = num.Length * (w + space) - space;
			x = GetNumLeft(x, width, anchor);
			for (int i = 0; i < num.Length; i++) {
				int c = num[i] - '0';
				// ':' is '0' + 10, so it takes the eleventh cell; any other non-digit is skipped
				// but still keeps its slot.
				if (0 <= c && c <= 10) {
					GraphicsEx.DrawImageEx(g, img, x + i * (w + space), y, u + c * w, v, w, h);
				}
			}
			return width;
		}

		/**
			DrawNumImage の跳ねる版: 桁ごとに frame を 2 ずつ遅らせ jumpTable[frame] だけ上に描く
			@return { 描いた幅, 次に続くもののコマ }
		*/
		public static int[] DrawNumAnimeImage(Graphics g, Image img, string num, int x, int y, int u, int v, int w, int h, int space, int anchor, int[] jumpTable, int frame)
		{
			int width = num.Length * (w + space) - space;
			x = GetNumLeft(x, width, anchor);
			for (int i = 0; i < num.Length; i++) {
				// Frames outside the table draw the digit without a jump.
				int jump = 0 <= frame && frame < jumpTable.Length ? jumpTable[frame] : 0;
				int c = num[i] - '0';
				if (0 <= c && c <= 10) {
					GraphicsEx.DrawImageEx(g, img, x + i * (w + space), y - jump, u + c * w, v, w, h);
				}
				// Example: frame 5 over three digits uses jumpTable[5], [3] and [1] and returns
				// -1, so a number drawn next with that frame continues the wave.
				frame -= 2;
			}
			return new int[] { width, frame };
		}

		private static int GetNumLeft(int x, int width, int anchor)
		{
			// Right (4) is tested before center (2), so anchor 6 right-aligns.
			if ((anchor & 4) != 0) {
				return x - width;
			}
			if ((anchor & 2) != 0) {
				return x - width / 2;
			}
			return x;
		}

		/** 今の家の床まわりの絵 */
		public ImageManager GetFloorSetImg()
		{
			// stateList[11] holds the house index, the same value NewGame passes to SetRoom;
			// without a player, set 0 is used.
			return floorSetImg_[player == null ? 0 : player.stateList[11]];
		}

		/** 画面全体を color で塗る (alpha 0〜255) */
		public void FillScreen(Graphics g, int color, int alpha)
		{
			// The origin and offset are saved and zeroed so the fill covers the whole game view,
			// then restored; the Graphics color stays set to color afterwards.
			int originX = g.GetOriginX();
			int originY = g.GetOriginY();
			int[] off = GraphicsEx.GetOffSetPos();
			g.SetOrigin(0, 0);
			GraphicsEx.SetOffsetPos(0, 0);
			g.SetColor(color);
			// The fill is recorded with mode op 1 and alpha as its third value; setting op 0
			// afterwards makes later primitives record no mode.
			g.SetRenderMode(1, 255, alpha);
			GraphicsEx.FillRectEx(g, 0, 0, surface.GameView.GetInstance().GetGameWidth(), surface.GameView.GetInstance().GetGameHeight());
			g.SetRenderMode(0, 255, 0);
			GraphicsEx.SetOffsetPos(off[0], off[1]);
			g.SetOrigin(originX, originY);
		}

		/** 遊び場 (240x240、今の原点・オフセット・クリップのまま) を color で塗る */
		public void FillScreen2(Graphics g, int color, int alpha)
		{
			// Unlike FillScreen, the caller's origin and offset still apply here, so the 240x240
			// rectangle moves with them.
			g.SetColor(color);
			g.SetRenderMode(1, 255, alpha);
			GraphicsEx.FillRectEx(g, 0, 0, 240, 240);
			g.SetRenderMode(0, 255, 0);
		}

		//-----------------------------------
		// 部屋と人
		//-----------------------------------

		/** 家 house の部屋を roomSet の並びで作る */
		public void SetRoom(int house)
		{
			int[] set = roomSet[house];
			room_ = new Room[set[0]][];
			for (int y = 0; y < set[0]; y++) {
				room_[y] = new Room[set[1]];
				for (int x = 0; x < set[1]; x++) {
					// Room types are read row by row after the two size values: house 0 gives
					// types 0, 19, 20 on row 0 and 1, 20, 20 on row 1. Type 20 is an empty cell
					// with no walk points.
					room_[y][x] = new Room(set[2 + y * set[1] + x], x, y);
				}
			}
		}

		/** 列 x 行 y の部屋 */
		public Room GetRoom(int x, int y)
		{
			// Column comes first in the arguments but second in the array.
			return room_[y][x];
		}

		/** フィールドの点 (x, y) の床がある部屋の { 列, 行 } (無ければ null) */
		public Vector2D GetRoomArrayPos(int x, int y)
		{
			Vector2D ret = null;
			for (int j = 0; j < room_.Length; j++) {
				for (int i = 0; i < room_[j].Length; i++) {
					// 床の四角形: 奥 (126,0) から右 (+94,+47) と左 (-126,+63)
					int dx = x - room_[j][i].pos_.x - 126;
					int dy = y - room_[j][i].pos_.y;
					// s and t measure the point along the floor edges (94,47) and (-126,63),
					// scaled so that a full edge equals 11844, which is 63*94 + 126*47. The offset
					// (94,47) gives s 11844 and t 0, and (-126,63) gives s 0 and t 11844. The
					// point is inside when both values lie in 0 to 11843.
					int s = 63 * dx + 126 * dy;
					int t = 94 * dy - 47 * dx;
					if (0 <= s && s < 11844 && 0 <= t && t < 11844) {
						// When several rooms match, the last one in row-major order wins.
						ret = new Vector2D(i, j);
					}
				}
			}
			return ret;
		}

		/** 全部の部屋の器材 (RoomObject) */
		public Vector GetRoomAllObj()
		{
			Vector list = new Vector();
			for (int j = 0; j < room_.Length; j++) {
				for (int i = 0; i < room_[j].Length; i++) {
					for (int k = 0; k < room_[j][i].obj_.Length; k++) {
						list.AddElement(room_[j][i].obj_[k]);
					}
				}
			}
			return list;
		}

		/** 部屋が変わった後: 人を歩き直させる (部屋は作った時にそのマスに置かれている) */
		public void UpdateWall()
		{
			for (int i = 0; i < human_.Size(); i++) {
				((Human)human_.ElementAt(i)).MoveStateInit();
			}
		}

		/** 部屋一つをその場所に描く。roomOnly が false ならその部屋にいる人も (奥から) 描く */
		public void DrawOneRoom(Graphics g, Room room, bool roomOnly)
		{
			room.Draw(g, room.pos_.x, room.pos_.y);
			if (roomOnly) {
				return;
			}
			// This clears the shared sort buffers, so any sort built before this call is lost.
			ZSortListClear();
			for (int i = 0; i < human_.Size(); i++) {
				Human h = (Human)human_.ElementAt(i);
				// Human positions are divided by 4096 to get field pixels before the floor test.
				Vector2D p = GetRoomArrayPos(h.pos_.x / 4096, h.pos_.y / 4096);
				if (p != null && room_[p.y][p.x] == room) {
					InsertGameObject(0, i, h.pos_.x, h.pos_.y);
				}
			}
			Zsort();
			for (int i = 0; i < ZSortList.Length; i++) {
				((Human)human_.ElementAt(ZSortList[i][1])).Draw(g);
			}
		}

		/** 主人公の Human */
		public Human GetPlayerHuman()
		{
			for (int i = 0; i < human_.Size(); i++) {
				Human h = (Human)human_.ElementAt(i);
				// An assistantID_ of -1 marks the hero, which is how NewGame creates it.
				if (h.assistantID_ == -1) {
					return h;
				}
			}
			return null;
		}

		/** 奥から描く並べ替えに一つ入れる */
		public void InsertGameObject(int type, int index, int x, int y)
		{
			zsortWork_.AddElement(new int[] { type, index, x, y });
		}

		public void ZSortListClear()
		{
			zsortWork_.RemoveAllElements();
			ZSortList = new int[0][];
		}

		/** 入れたものを y (同じなら x) の小さい順に ZSortList へ */
		public void Zsort()
		{
			ZSortList = new int[zsortWork_.Size()][];
			for (int i = 0; i < ZSortList.Length; i++) {
				int[] o = (int[])zsortWork_.ElementAt(i);
				int k = i;
				// Insertion sort keyed on y, then x, where equal keys keep their insertion order.
				// Example with (x,y) entries: (5,10), (3,10), (1,2) come out as (1,2), (3,10),
				// (5,10).
				while (0 < k && (o[3] < ZSortList[k - 1][3] || (o[3] == ZSortList[k - 1][3] && o[2] < ZSortList[k - 1][2]))) {
					ZSortList[k] = ZSortList[k - 1];
					k--;
				}
				ZSortList[k] = o;
			}
		}

		//-----------------------------------
		// 漫画・知識・ポップアップ
		//-----------------------------------

		/** 作った番号が createId の漫画 (無ければ null) */
		public Comic GetComic(int createId)
		{
			for (int i = 0; i < comicList_.Size(); i++) {
				Comic com = (Comic)comicList_.ElementAt(i);
				if (com.createID_ == createId) {
					return com;
				}
			}
			return null;
		}

		/** 成長データ id を growUpParam_ にする */
		public void GetDataList(int id)
		{
			// Stores a reference to the table row, not a copy. IDs 0 to 17 raise ability id % 6 by
			// id / 6 + 1, so ID 8 raises ability 2 by 2. IDs 18 to 20 raise two abilities by 1
			// each, and ID 21 raises all six by 1.
			growUpParam_ = dataList_[id];
		}

		/** 単行本の売れ行き (5 フレームごとに売れる冊数): 漫画の四つの値 (連載はそれまでの話の平均) と読者 (雑誌と主人公のファン) の 10 倍にコミック率 (%) をかける */
		public int GetColSaleRate(Comic com, Publisher pub)
		{
			int point = 0;
			// The chapter count is rankHistory's size plus restCount_. With no chapters, the
			// comic's own param_ values are used instead of serialAveParam_ divided by the count.
			int chapters = com.rankHistory.Size() + com.restCount_;
			for (int i = 0; i < 4; i++) {
				// Each value is divided by 100 after that step, with integer division at every
				// stage.
				point += (0 < chapters ? com.serialAveParam_[i] / chapters : com.param_[i]) / 100;
			}
			point += pub.GetFanAllNum() / 10 + player.GetPlayerFan() / 10;
			// Example: no chapters and values 500, 300, 200 and 100 give 11; 200 magazine fans and
			// 50 hero fans add 20 + 5; a ratio of 50 then gives 36 * 50 / 10 = 180.
			return point * pub.commodityRatio_ / 10;
		}

		/** 知識を足す (最大知識まで) */
		public void AddKnowPoint(int point)
		{
			player.stateList[8] += point;
			// stateList[8] is knowledge and stateList[19] its maximum; only the upper bound is
			// applied.
			if (player.stateList[19] < player.stateList[8]) {
				player.stateList[8] = player.stateList[19];
			}
		}

		public void AddPopup(EventWindow popup)
		{
			popUpMessage.AddElement(popup);
		}

		//-----------------------------------
		// 固定イベント (res/fixedEvent.txt)
		//-----------------------------------

		/** イベント id が起きるか (あって、一度きりならまだ見ていない) */
		public bool CheckExeEvent(int id)
		{
			string[] d = fixedEventData_[id];
			// A d[1] of "1" means the event is shown once; IDs outside 0 to 99 throw.
			return d != null && !(d[1] == "1" && fixedEventFlag_[id] == 1);
		}

		public void ExeFixedEvent(int id)
		{
			ExeFixedEvent(subEvent, id);
		}

		public void ExeFixedEvent(Vector list, int id)
		{
			ExeFixedEvent(list, id, true, "", null, null);
		}

		/**
			固定イベント id のウィンドウを list に入れる
			@param append true = 後ろに足す false = 先頭に入れる
			@param str 台詞の %s に入れる言葉 (漫画名、雑誌名の後)
			@param com 台詞に名前を出す漫画 (null 可)
			@param pub 話す編集者と雑誌名 (null なら今の依頼の出版社)
		*/
		public void ExeFixedEvent(Vector list, int id, bool append, string str, Comic com, Publisher pub)
		{
			if (!CheckExeEvent(id)) {
				return;
			}
			// The event is marked as seen before its window is built.
			fixedEventFlag_[id] = 1;
			string[] d = fixedEventData_[id];
			int head = int.Parse(d[3]);
			int body = int.Parse(d[4]);
			string name = d[5];
			// Head codes: -1 uses the hero's face and name, -2 the publisher's editor, and -3 no
			// face (int.MinValue). A non-empty name field overrides the default name.
			if (head == -1) {
				head = player.headID_;
				body = player.bodyID_;
				if (name.Length == 0) {
					name = player.GetFullName();
				}
			} else if (head == -2) {
				if (pub == null) {
					// Without an active request (int.MinValue), the road's first publisher speaks.
					pub = publishData_[player.myRoad_][player.requestIndex_ != int.MinValue ? player.requestIndex_ : 0];
				}
				head = pub.headID_;
				body = pub.bodyID_;
				if (name.Length == 0) {
					name = pub.GetName();
				}
			} else if (head == -3) {
				head = int.MinValue;
				body = int.MinValue;
			}
			string feed = "";
			if (com != null) {
				feed = com.name_;
			}
			if (pub != null) {
				// Words are joined by tabs in the order comic, magazine, str, for example
				// "A\tM\tx".
				feed = (feed.Length == 0 ? "" : feed + "\t") + pub.magazineName;
			}
			if (str != null && str.Length != 0) {
				feed = (feed.Length == 0 ? "" : feed + "\t") + str;
			}
			string[] talk = new string[d.Length - 6];
			for (int i = 0; i < talk.Length; i++) {
				// Tabs inside a talk field become line breaks.
				talk[i] = d[6 + i].Replace('\t', '\n');
			}
			EventWindow win = null;
			if (d[2] == "1") {
				// The pop-up type joins all lines into one message; the last argument is 1 only
				// when the head field is the text "-1".
				win = EventWindow.CreatePopUpMessage(-1, head, body, string.Join("\n", talk), 0, d[3] == "-1" ? 1 : 0);
			} else {
				win = EventWindow.CreateTalkWindow(-1, head, body, name, talk, feed);
			}
			if (append) {
				list.AddElement(win);
			} else {
				// Inserting at index 0 puts this window ahead of those already queued.
				list.InsertElementAt(win, 0);
			}
		}

		//-----------------------------------
		// マスターデータ
		//-----------------------------------

		/** res/ のマスターデータを全部読む */
		public void LoadMasterData()
		{
			// IDs of serial events, problems, plans, outings and rankings are their record order
			// in the file.
			comEvent_ = LoadList<SerialEvent>("serialEvent.txt", (d, s) => d.Load(s));
			for (int i = 0; i < comEvent_.Length; i++) {
				comEvent_[i].ID_ = i;
			}
			LoadPublisher();
			comSetting_ = LoadList<ComicSetting>("comicSetting.txt", (d, s) => d.Load(s));
			// テーマ・舞台の ID はファイルの先頭の欄 (相性表 ComicData.combiList の番号)
			comTheme_ = LoadList<ComicData>("comicTheme.txt", (d, s) => d.Load(s));
			comStage_ = LoadList<ComicData>("comicStage.txt", (d, s) => d.Load(s));
			problemData_ = LoadList<ProblemData>("problem.txt", (d, s) => d.Load(s));
			for (int i = 0; i < problemData_.Length; i++) {
				problemData_[i].ID = i;
			}
			planData_ = LoadList<PlanData>("plan.txt", (d, s) => d.Load(s));
			for (int i = 0; i < planData_.Length; i++) {
				planData_[i].ID = i;
			}
			assiData_ = LoadList<AssistantData>("assistant.txt", (d, s) => d.Load(s));
			goOutData_ = LoadList<GoOutData>("goOut.txt", (d, s) => d.Load(s));
			for (int i = 0; i < goOutData_.Length; i++) {
				goOutData_[i].ID = i;
			}
			knowEffect_ = LoadList<KnowEffect>("knowEffect.txt", (d, s) => d.Load(s));
			adoptList_ = LoadList<Adopt>("adopt.txt", (d, s) => d.Load(s));
			rankData_ = LoadList<RankData>("rankData.txt", (d, s) => d.Load(s));
			ranking_ = LoadList<Ranking>("ranking.txt", (d, s) => d.Load(s));
			for (int i = 0; i < ranking_.Length; i++) {
				ranking_[i].ID_ = i;
			}
			findData_ = LoadList<FindData>("find.txt", (d, s) => d.Load(s));
			talkList_ = LoadList<TalkData>("talk.txt", (d, s) => d.Load(s));

			// 器材: 種類 (def_) ごとにファイルの順
			ObjectData[] obj = LoadList<ObjectData>("object.txt", (d, s) => d.Load(s));
			int defNum = 0;
			for (int i = 0; i < obj.Length; i++) {
				// The number of categories is the largest def_ plus one. A category with no
				// records gets an empty array, and each category keeps file order.
				defNum = Math.Max(defNum, obj[i].def_ + 1);
			}
			objData_ = new ObjectData[defNum][];
			for (int def = 0; def < defNum; def++) {
				Vector list = new Vector();
				for (int i = 0; i < obj.Length; i++) {
					if (obj[i].def_ == def) {
						list.AddElement(obj[i]);
					}
				}
				objData_[def] = new ObjectData[list.Size()];
				for (int i = 0; i < list.Size(); i++) {
					objData_[def][i] = (ObjectData)list.ElementAt(i);
				}
			}

			string[] rec = ReadRecords("item.txt");
			itemList_ = new ObjectBase[rec.Length];
			for (int i = 0; i < rec.Length; i++) {
				itemList_[i] = ObjectBase.LoadItem(rec[i]);
			}
			rec = ReadRecords("trophy.txt");
			trophyList_ = new ObjectBase[rec.Length];
			for (int i = 0; i < rec.Length; i++) {
				trophyList_[i] = ObjectBase.LoadTrophy(rec[i]);
			}

			// 固定イベント: id|一度きり|種類|head|body|名前|台詞…
			fixedEventData_ = new string[FIXED_EVENT_MAX][];
			rec = ReadRecords("fixedEvent.txt");
			for (int i = 0; i < rec.Length; i++) {
				string[] d = CanvasEx.Split(rec[i], "|");
				fixedEventData_[int.Parse(d[0])] = d;
			}

			// 群衆の絵 [好みの読者層 (Publisher.fanListStr)] = guestImage の番号
			Publisher.miniCharList_ = new int[][] {
				new int[] { 0, 1 }, new int[] { 1, 2 }, new int[] { 2, 3 }, new int[] { 3, 4 }, new int[] { 4, 5 },
				new int[] { 6, 7 }, new int[] { 7, 8 }, new int[] { 8, 9 }, new int[] { 9, 10 }, new int[] { 10, 11 }
			};
			Publisher.winningManStrList_ = new string[] { "渡边拓海", "佐藤花子", "铃木一郎", "高桥美咲", "田中健太" };
			Publisher.winningManAgeList_ = new int[] { 24, 19, 31, 22, 27 };

			// 吹き出しの文字 [BALLOON_*] = commonImg(8) の 64×14 のマス (4 列)
			ObjectBase.balloonList = new MySprite[160];
			for (int i = 0; i < ObjectBase.balloonList.Length; i++) {
				// Example: index 5 is column 1, row 1, at (64, 14).
				ObjectBase.balloonList[i] = new MySprite(0, 0, i % 4 * 64, i / 4 * 14, 64, 14);
			}
		}

		/** publisher.txt を読んで出版社を道ごとに並べる (ID は道の中の順番) */
		private void LoadPublisher()
		{
			Publisher[] all = LoadList<Publisher>("publisher.txt", (d, s) => d.Load(s));
			// Three roads are built, and publishers with a roadID_ outside 0 to 2 are left out.
			// The first pass counts the publishers, and the second fills the array and numbers
			// them.
			publishData_ = new Publisher[3][];
			for (int road = 0; road < publishData_.Length; road++) {
				int count = 0;
				for (int i = 0; i < all.Length; i++) {
					if (all[i].roadID_ == road) {
						count++;
					}
				}
				publishData_[road] = new Publisher[count];
				count = 0;
				for (int i = 0; i < all.Length; i++) {
					if (all[i].roadID_ == road) {
						all[i].ID = count;
						publishData_[road][count++] = all[i];
					}
				}
			}
		}

		/** file の一行ずつを新しい T に読ませる */
		private static T[] LoadList<T>(string file, Action<T, string> load) where T : new()
		{
			string[] rec = ReadRecords(file);
			T[] list = new T[rec.Length];
			for (int i = 0; i < rec.Length; i++) {
				// Each record gets a new T from its parameterless constructor, and then load
				// parses the line into it.
				list[i] = new T();
				load(list[i], rec[i]);
			}
			return list;
		}

		/** res/file の行 (空行と # で始まる行を除く) */
		private static string[] ReadRecords(string file)
		{
			// Files are read from res under the application's base directory, not the working
			// directory; a missing file throws FileNotFoundException.
			string[] lines = System.IO.File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "res", file), System.Text.Encoding.UTF8);
			Vector list = new Vector();
			for (int i = 0; i < lines.Length; i++) {
				// The '#' test is made on the untrimmed line, so a '#' after leading spaces is
				// kept as data; blank and whitespace-only lines are dropped.
				if (lines[i].Trim().Length != 0 && !lines[i].StartsWith("#")) {
					list.AddElement(lines[i]);
				}
			}
			string[] rec = new string[list.Size()];
			for (int i = 0; i < rec.Length; i++) {
				rec[i] = (string)list.ElementAt(i);
			}
			return rec;
		}

		//-----------------------------------
		// 新しいゲームとセーブ
		//-----------------------------------

		/** 道 road (0 故事 1 少女 2 搞笑) で始める (LoadMasterData の後) */
		public void NewGame(int road)
		{
			// Only per-game state is reset here; the master data objects are left as they are.
			player = new Player(road);
			comicList_ = new Vector();
			subEvent = new Vector();
			popUpMessage = new Vector();
			workWindow_ = null;
			problemFirstFlag_ = new int[problemData_.Length];
			goOutFirstFlag_ = new int[goOutData_.Length];
			fixedEventFlag_ = new int[FIXED_EVENT_MAX];
			lifeRhythm_ = 0;
			eventAfterAddMoney_ = 0;
			firstAddRoomFlag_ = false;
			plagiarismWait_ = 0;
			mainCurPos_ = new Vector2D();
			mainCamera_ = new Vector2D();
			// The room layout follows the house index stored in the new Player.
			SetRoom(player.stateList[11]);
			human_ = new Vector();
			// At the start the hero is the only Human, with assistant ID -1.
			human_.AddElement(new Human(player.headID_, player.bodyID_, -1));
			effectObj_ = new Vector();
		}

		private static string GetSaveDir()
		{
			string dir = Environment.GetEnvironmentVariable(SAVE_DIR_ENV);
			// A relative "save" path resolves against the current working directory.
			return dir == null || dir.Length == 0 ? "save" : dir;
		}

		/** ゲームを書く (主人公、漫画、出版社、部屋、人、トロフィー、イベント、その他) */
		public void SaveGameData()
		{
			Directory.CreateDirectory(GetSaveDir());
			// File.Create truncates any existing save.
			DataOutputStream o = new DataOutputStream(System.IO.File.Create(Path.Combine(GetSaveDir(), SAVE_FILE)));
			try {
				player.Save(o);
				// The order of writes here is the file format, so LoadSaveData must read exactly
				// the same sequence. Publisher and trophy counts are not written, so the master
				// data at load time must have the same lengths.
				MyConnection.WriteInt(o, comicList_.Size());
				for (int i = 0; i < comicList_.Size(); i++) {
					((Comic)comicList_.ElementAt(i)).Save(o);
				}
				for (int road = 0; road < publishData_.Length; road++) {
					for (int i = 0; i < publishData_[road].Length; i++) {
						publishData_[road][i].Save(o);
					}
				}
				MyConnection.WriteInt(o, room_.Length);
				for (int j = 0; j < room_.Length; j++) {
					MyConnection.WriteInt(o, room_[j].Length);
					for (int i = 0; i < room_[j].Length; i++) {
						room_[j][i].Save(o);
					}
				}
				MyConnection.WriteInt(o, human_.Size());
				for (int i = 0; i < human_.Size(); i++) {
					Human h = (Human)human_.ElementAt(i);
					MyConnection.WriteInt(o, h.headID_);
					MyConnection.WriteInt(o, h.bodyID_);
					MyConnection.WriteInt(o, h.assistantID_);
				}
				for (int i = 0; i < trophyList_.Length; i++) {
					trophyList_[i].SaveTrophy(o);
				}
				SaveMasterState(o);
				MyConnection.WriteIntArray(o, fixedEventFlag_);
				MyConnection.WriteIntArray(o, problemFirstFlag_);
				MyConnection.WriteIntArray(o, goOutFirstFlag_);
				MyConnection.WriteInt(o, lifeRhythm_);
				o.WriteLong(eventAfterAddMoney_);
				o.WriteBoolean(firstAddRoomFlag_);
				MyConnection.WriteInt(o, plagiarismWait_);
				// 飛んでいる能力アップ (まだ原稿に足していない)
				Vector paramUp = new Vector();
				for (int i = 0; i < effectObj_.Size(); i++) {
					// Only parameter-up effects are written; other effect objects are not saved.
					if (((ObjectBase)effectObj_.ElementAt(i)).objType_ == ObjectBase.OBJ_TYPE_PARAM_UP) {
						paramUp.AddElement(effectObj_.ElementAt(i));
					}
				}
				MyConnection.WriteInt(o, paramUp.Size());
				for (int i = 0; i < paramUp.Size(); i++) {
					((ObjectBase)paramUp.ElementAt(i)).SaveParamUp(o);
				}
			} finally {
				o.Close();
			}
			// Reached only when all writes succeed: slot 7 becomes 0, meaning a save exists, and
			// then the settings file is written.
			systemSettingInfo_[7] = 0;
			SaveSettingData();
		}

		/**
			セーブを読む (LoadMasterData の後。無ければ player は null のまま)
			@param all false = 主人公だけ (ランキング画面で道と得点を見る)
		*/
		public void LoadSaveData(bool all)
		{
			string path = Path.Combine(GetSaveDir(), SAVE_FILE);
			// With no save file, the player and all other state stay as they were.
			if (!System.IO.File.Exists(path)) {
				return;
			}
			DataInputStream i = new DataInputStream(System.IO.File.OpenRead(path));
			try {
				// A fresh Player is filled from the stream. When all is false the method returns
				// here, and the finally block still closes the file.
				player = new Player(0);
				player.Load(i);
				if (!all) {
					return;
				}
				comicList_ = new Vector();
				int count = MyConnection.ReadInt(i);
				for (int k = 0; k < count; k++) {
					comicList_.AddElement(Comic.Load(i));
				}
				for (int road = 0; road < publishData_.Length; road++) {
					for (int k = 0; k < publishData_[road].Length; k++) {
						publishData_[road][k].Load(i);
					}
				}
				// Rooms are rebuilt from the stored row and column counts, not from roomSet.
				room_ = new Room[MyConnection.ReadInt(i)][];
				for (int j = 0; j < room_.Length; j++) {
					room_[j] = new Room[MyConnection.ReadInt(i)];
					for (int k = 0; k < room_[j].Length; k++) {
						room_[j][k] = Room.Load(i);
					}
				}
				human_ = new Vector();
				count = MyConnection.ReadInt(i);
				for (int k = 0; k < count; k++) {
					int head = MyConnection.ReadInt(i);
					int body = MyConnection.ReadInt(i);
					human_.AddElement(new Human(head, body, MyConnection.ReadInt(i)));
				}
				for (int k = 0; k < trophyList_.Length; k++) {
					trophyList_[k].LoadTrophy(i);
				}
				LoadMasterState(i);
				fixedEventFlag_ = MyConnection.ReadIntArray(i);
				problemFirstFlag_ = MyConnection.ReadIntArray(i);
				goOutFirstFlag_ = MyConnection.ReadIntArray(i);
				lifeRhythm_ = MyConnection.ReadInt(i);
				eventAfterAddMoney_ = i.ReadLong();
				firstAddRoomFlag_ = i.ReadBoolean();
				plagiarismWait_ = MyConnection.ReadInt(i);
				// After a load, effectObj_ holds only the restored parameter-up objects.
				effectObj_ = new Vector();
				count = MyConnection.ReadInt(i);
				for (int k = 0; k < count; k++) {
					effectObj_.AddElement(ObjectBase.LoadParamUp(i));
				}
				// Event queues start empty after a load.
				subEvent = new Vector();
				popUpMessage = new Vector();
				workWindow_ = null;
			} finally {
				i.Close();
			}
		}

		/** マスターデータのうち遊ぶと変わるもの (テーマ・舞台・器材の Lv、助手の能力と月給、外出回数、企画の使用回数) */
		private void SaveMasterState(DataOutputStream o)
		{
			// Must match LoadMasterState in both order and array lengths.
			for (int i = 0; i < comTheme_.Length; i++) {
				MyConnection.WriteInt(o, comTheme_[i].Lv);
				MyConnection.WriteInt(o, comTheme_[i].createNum);
			}
			for (int i = 0; i < comStage_.Length; i++) {
				MyConnection.WriteInt(o, comStage_[i].Lv);
				MyConnection.WriteInt(o, comStage_[i].createNum);
			}
			for (int def = 0; def < objData_.Length; def++) {
				for (int i = 0; i < objData_[def].Length; i++) {
					MyConnection.WriteInt(o, objData_[def][i].Lv);
				}
			}
			for (int i = 0; i < assiData_.Length; i++) {
				MyConnection.WriteIntArray(o, assiData_[i].param_);
				MyConnection.WriteInt(o, assiData_[i].pay_);
			}
			for (int i = 0; i < goOutData_.Length; i++) {
				MyConnection.WriteInt(o, goOutData_[i].playNum);
			}
			for (int i = 0; i < planData_.Length; i++) {
				MyConnection.WriteInt(o, planData_[i].useNum_);
				MyConnection.WriteInt(o, planData_[i].Lv_);
			}
		}

		private void LoadMasterState(DataInputStream i)
		{
			for (int k = 0; k < comTheme_.Length; k++) {
				comTheme_[k].Lv = MyConnection.ReadInt(i);
				comTheme_[k].createNum = MyConnection.ReadInt(i);
			}
			for (int k = 0; k < comStage_.Length; k++) {
				comStage_[k].Lv = MyConnection.ReadInt(i);
				comStage_[k].createNum = MyConnection.ReadInt(i);
			}
			for (int def = 0; def < objData_.Length; def++) {
				for (int k = 0; k < objData_[def].Length; k++) {
					objData_[def][k].Lv = MyConnection.ReadInt(i);
				}
			}
			for (int k = 0; k < assiData_.Length; k++) {
				assiData_[k].param_ = MyConnection.ReadIntArray(i);
				assiData_[k].pay_ = MyConnection.ReadInt(i);
			}
			for (int k = 0; k < goOutData_.Length; k++) {
				goOutData_[k].playNum = MyConnection.ReadInt(i);
			}
			for (int k = 0; k < planData_.Length; k++) {
				planData_[k].useNum_ = MyConnection.ReadInt(i);
				planData_[k].Lv_ = MyConnection.ReadInt(i);
			}
		}

		//-----------------------------------
		// 設定と最高点
		//-----------------------------------

		private void SetDefaultSetting()
		{
			// Sixteen slots: slot 1 (BGM volume) starts at 3 and slot 7 at 1, meaning no save. All
			// three roads start as not cleared (1).
			systemSettingInfo_ = new int[16];
			systemSettingInfo_[1] = 3;
			systemSettingInfo_[7] = 1;
			systemGameModeClearFlag_ = new int[] { 1, 1, 1 };
			localHighscore_ = new long[3];
			netHighscore_ = new long[3];
			lookHighscore_ = new long[3];
			highscoreName_ = new string[] { "", "", "" };
			netRankPoint_ = new NetRankPoint[3];
			for (int i = 0; i < netRankPoint_.Length; i++) {
				netRankPoint_[i] = new NetRankPoint();
				netRankPoint_[i].name_ = "";
			}
		}

		/** 設定 (systemSettingInfo_、クリア、道ごとの最高点と名前と詳細) を読む。無ければ初期値 */
		public void LoadSettingData()
		{
			// Defaults are set first, so a missing file leaves them in place; a file that exists
			// replaces both arrays with whatever lengths were saved.
			SetDefaultSetting();
			string path = Path.Combine(GetSaveDir(), SETTING_FILE);
			if (!System.IO.File.Exists(path)) {
				// 設定の無い初めての起動: 登録の時にネットの得点を一度戻す
				systemSettingInfo_[10] = 1;
				return;
			}
			DataInputStream i = new DataInputStream(System.IO.File.OpenRead(path));
			try {
				systemSettingInfo_ = MyConnection.ReadIntArray(i);
				systemGameModeClearFlag_ = MyConnection.ReadIntArray(i);
				// Per road: the local, net and viewed high scores, the name, and then the details,
				// in the same order SaveSettingData writes them.
				for (int mode = 0; mode < 3; mode++) {
					localHighscore_[mode] = i.ReadLong();
					netHighscore_[mode] = i.ReadLong();
					lookHighscore_[mode] = i.ReadLong();
					highscoreName_[mode] = i.ReadUTF();
					netRankPoint_[mode].Load(i);
				}
			} finally {
				i.Close();
			}
		}

		public void SaveSettingData()
		{
			Directory.CreateDirectory(GetSaveDir());
			DataOutputStream o = new DataOutputStream(System.IO.File.Create(Path.Combine(GetSaveDir(), SETTING_FILE)));
			try {
				MyConnection.WriteIntArray(o, systemSettingInfo_);
				MyConnection.WriteIntArray(o, systemGameModeClearFlag_);
				for (int mode = 0; mode < 3; mode++) {
					o.WriteLong(localHighscore_[mode]);
					o.WriteLong(netHighscore_[mode]);
					o.WriteLong(lookHighscore_[mode]);
					o.WriteUTF(highscoreName_[mode]);
					netRankPoint_[mode].Save(o);
				}
			} finally {
				o.Close();
			}
		}

		/** 今のゲームの得点の内訳を主人公から数え直し、主人公の道の最高点を超えたら最高点・名前・詳細を更新する */
		public void UpdateHighPlayPoint()
		{
			if (player == null) {
				return;
			}
			NetRankPoint now = player.netRank_;
			now.name_ = player.GetFullName();
			now.maxMoney_ = player.maxHaveMoney_;
			now.comicRank_ = player.comicRank_;
			now.createComicNum_ = comicList_.Size();
			for (int i = 0; i < comicList_.Size(); i++) {
				// maxSaleNum_ starts from its current value, so it never decreases.
				now.maxSaleNum_ = Math.Max(now.maxSaleNum_, ((Comic)comicList_.ElementAt(i)).comicSaleAllNum_);
			}
			now.openPlanNum_ = 0;
			for (int i = 0; i < player.openPlan_.Length; i++) {
				// Entries equal to 0 count as opened plans, and the trophy loop below counts the
				// same way.
				if (player.openPlan_[i] == 0) {
					now.openPlanNum_++;
				}
			}
			now.winningBonus_ = 0;
			for (int i = 0; i < player.openTrophy_.Length; i++) {
				if (player.openTrophy_[i] == 0) {
					now.winningBonus_++;
				}
			}
			// 資産ランキング: 最高資産より多い人の数 + 1
			now.moneyRank_ = 1;
			for (int i = 0; i < ranking_.Length; i++) {
				// The comparison is strict, so an entry with exactly the hero's money does not
				// lower the rank. Example: entries 100, 50 and 10 with maximum money 60 give rank
				// 2.
				if (player.maxHaveMoney_ < ranking_[i].money_) {
					now.moneyRank_++;
				}
			}
			now.highScore = now.ColHighScore();
			int road = player.myRoad_;
			// Updates only when the score is strictly higher for the hero's road.
			if (localHighscore_[road] < now.highScore) {
				localHighscore_[road] = now.highScore;
				highscoreName_[road] = now.name_;
				// 詳細を写す
				MemoryStream mem = new MemoryStream();
				// The round trip through a memory stream fills the road's own record object, so
				// the stored details do not share the hero's object.
				now.Save(new DataOutputStream(mem));
				netRankPoint_[road].Load(new DataInputStream(new MemoryStream(mem.ToArray())));
			}
		}

		public long GetLocalHighscore(int mode)
		{
			// mode is the road index, 0 to 2, for these getters and setters.
			return localHighscore_[mode];
		}

		public void SetLocalHighscore(int mode, long score)
		{
			localHighscore_[mode] = score;
		}

		public long GetNetHighscore(int mode)
		{
			return netHighscore_[mode];
		}

		public void SetNetHighscore(int mode, long score)
		{
			netHighscore_[mode] = score;
		}

		public void SetLookHighscore(int mode, long score)
		{
			lookHighscore_[mode] = score;
		}

		public string GetHighscoreName(int mode)
		{
			return highscoreName_[mode];
		}

		public void SetHighscoreName(int mode, string name)
		{
			highscoreName_[mode] = name;
		}

	}
}
