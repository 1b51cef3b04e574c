/*
 * Models one publisher's editorial department. Load(String) builds its fixed settings from one
 * '|'-separated text record, read in a strict field order with count-prefixed arrays. Save and
 * Load(DataInputStream) persist only the changing state, in matching order. ColComicPoint turns a
 * comic's parameters into a weighted score. GetPointJudgment compares that score with
 * passingDefPoint_ and this department's Adopt threshold rows, calling ColComicGrade first to
 * write per-parameter grades into the comic. The AppData singleton supplies the Adopt list,
 * comEvent_ sizes, images and player fans.
 */
namespace script
{
	using System;
	using mySystem.io;
	using java.io;
	using resource;
	using mySystem.lib.graphics;
	using mySystem.ui;
	using bririlin.unity.ui;
	using bririlin.unity.util;
	
	public class Publisher
	{

		/// <summary>
		/// Fetched once when the object is constructed and used for adoptList_, comEvent_,
		/// commonImg and the player.
		/// </summary>
		private main.AppData ap_ = main.AppData.GetInstance();

		/** 雑誌傾向、読み切り志向*/
		public const int POLICY_PICTURE = 0;
		/** 雑誌傾向、作画型*/
		public const int POLICY_PRODUCTION = 1;
		/** 雑誌傾向、スコア型*/
		public const int POLICY_DEVELOP = 2;
		/** 雑誌傾向、特化型*/
		public const int POLICY_UNIQUE = 3;
		/** 雑誌傾向、人気*/
		public const int POLICY_POPULAR = 4;
		/** 雑誌傾向の数*/
		public const int POLICY_ALL_NUM = 5;
		/** 雑誌顔色、最低*/
		public const int WORST = 0;
		/** 雑誌顔色、悪い*/
		public const int BAD = 1;
		/** 雑誌顔色、標準*/
		public const int OK = 2;
		/** 雑誌顔色、良い*/
		public const int GOOD = 3;
		/** 雑誌顔色、最高*/
		public const int BEST = 4;
		/** 編集部名*/
		public String name;
		/** 編集部ID*/
		public int ID;
		/** 雑誌名*/
		public String magazineName;
		/** 配属先路線ID*/
		public int roadID_;
		/** 雑誌の色属性*/
		public int attribute_;
		/** ImageID*/
		public int imgID;
		/** 編集部説明文*/
		public String explain;
		/** 在庫確率*/
		public int[] releaseDate_;
		/** 雑誌傾向 0:読み切り1:作画2:スコア3:特化型4:人気型*/
		public int policy_;
		/** web年齢層別読者割合*/
		public int[][] fanLayer_;
		/** 基本審査値*/
		public int passingDefPoint_;
		/** 基本稿料*/
		public int payDef_;
		/** 基本審査公開flag 0:表示させない1:表示*/
		public int defOpen_ = 1;
		/** headID*/
		public int headID_;
		/** bodyID*/
		public int bodyID_;
		/** 締切日数*/
		public int deadLine_;
		/** 締切延長日数*/
		public int deadLinePlus_;
		/** 新連載用アンケ利得条件*/
		public int[][] nominatTerm_;
		/** 新連載用アンケ利得結果*/
		public int[][] nominatOKMove_;
		/** 新連載用アンケ低調結果*/
		public int[][] nominatNGMove_;
		/** 新連載用アンケ利得条件*/
		public String nominatTermStr_;
		/** 新連載用アンケ利得*/
		public String nominatOKStr_;
		/** 新連載用アンケ低調*/
		public String nominatNGStr_;
		/** 新連載用条件：ランキング判定*/
		public int[] rankingList_;
		/** 読み切りアンケ利得条件*/
		public int[][] winningTerm_;
		/** 読み切りアンケ利得結果*/
		public int[][] winningOKMove_;
		/** 読み切りアンケ低調結果*/
		public int[][] winningNGMove_;
		/** 読み切りアンケ利得条件*/
		public String winningTermStr_;
		/** 読み切りアンケ利得*/
		public String winningOKStr_;
		/** 読み切りアンケ低調*/
		public String winningNGStr_;
		/** 信頼値*/
		public int confidence_;
		/** 投稿累積累積カウント*/
		public int contributionCount_;
		/** 編集部訪問回数*/
		public int visitCount_;
		/** 編集部訪問待ち回数*/
		public int visitWait_;
		/** コミックス販売部数の割合 percent*/
		public int commodityRatio_;
		/** トロフィー取得フラグ*/
		public byte[] getTrophyFlag_;
		/** web年齢層人数状況増減*/
		public int[][] fanAddCount_;
		/** webアンケ制度のリミットシリアル数*/
		public int maxSerialNum_;
		/** 部屋追加フラグ*/
		public int addRoomFlag_;
		/** 今回の通知振り分け後責任数*/
		public int exeSerialNum_;
		/** 新連載でのアンケートを有効にするか*/
		public byte nominatFlag_ = 1;
		/// <summary>
		/// Both start at 1 and are kept across sessions only through Save and
		/// Load(DataInputStream).
		/// </summary>
		public int readOneAutoDenial_ = 1;
		public int serialAutoDenial_ = 1;

		/// <summary>
		/// Both start at 1 and are saved and restored as single bytes.
		/// </summary>
		public byte addExpFirstFlag_ = 1;
		public byte noRequestModeFlag_ = 1;

		/// <summary>
		/// Indexed by imgID in Draw, so imgID must be 0 to 7; each entry is built with the six-int
		/// constructor as x, y, u, v, w, h.
		/// </summary>
		public static readonly MySprite[] drawInfo = new MySprite[] 
		{
			new MySprite(18, 38, 59, 1, 23, 17),
			new MySprite(18, 33, 86, 1, 23, 22),
			new MySprite(17, 27, 58, 30, 25, 28),
			new MySprite(16, 22, 84, 25, 27, 33),
			new MySprite(16, 12, 112, 15, 27, 43),
			new MySprite(16, 9, 140, 12, 27, 46),
			new MySprite(16, 2, 168, 5, 27, 53),
			new MySprite(11, 0, 196, 3, 37, 55)
		};

		/** 人気型の場合の追加web年齢層票数*/
		public static readonly int[][] readOneAddFanRate = new int[][] {
			new int[]{5, 3, 1}, new int[]{7, 5, 3}, new int[]{10, 7, 5}};

		/** web年齢層のｽﾄﾘﾝｸﾞ番号*/
		public static readonly String[] fanListStr = new String[] {"少年层",
		"中高男子层", "大学男子层", "公司职员层", "老爷爷层", "少女层", "中高女子层", "大学女子层",
		"OL层", "主妇层"};

		/** 中キャラのIDリスト[sex] [mini_char_num]
		O6,O7,O8,Y9,Y10
		 */
		public static int[][] miniCharList_;

		/** @作品アンケ上位当選者の名前*/
		public static String[] winningManStrList_;

		/** @作品アンケ上位当選者の年齢*/
		public static int[] winningManAgeList_;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Publisher()
		{
		}

		/// <summary>
		/// 編集部テキストファイルをロードして初期化する
		/// </summary>
		public void Load(String  txt)
		{
			// Every field below is read in a fixed order from one stream split on '|'; adding or
			// moving a read shifts every value after it.
			MyConnection.SetStrStream(txt, "|");
			name = MyConnection.GetStrStreamStr();//編集部の名前
			roadID_ = MyConnection.GetStrStreamInt();//配属ルートID
			attribute_ = MyConnection.GetStrStreamInt();//色属性
			magazineName = MyConnection.GetStrStreamStr();//雑誌名
			imgID = MyConnection.GetStrStreamInt();//画像ID
			
			// Tabs in the record become line breaks in the description.
			explain = MyConnection.GetStrStreamStr().Replace('\t', '\n');
			
			// Count-prefixed list: the first int gives the length and that many ints follow; a
			// count of 0 gives an empty array.
			releaseDate_ = new int[MyConnection.GetStrStreamInt()];
			{
				for(int i = 0;i < releaseDate_.Length;i ++)
				{
					releaseDate_[i] = MyConnection.GetStrStreamInt();//掲載できるFLAG
				}
			}
			policy_ = MyConnection.GetStrStreamInt();
			// Two-level count prefix: an outer count, then for each row its own length and values,
			// e.g. 2|2|5|6|1|7 gives {{5, 6}, {7}}. GetFanAllNum reads index 1 of each row, so
			// each row needs at least two entries.
			fanLayer_ = new int[MyConnection.GetStrStreamInt()][];
			{
				for(int i = 0;i < fanLayer_.Length;i ++)
				{
					fanLayer_[i] = new int[MyConnection.GetStrStreamInt()];
					for(int k = 0;k < fanLayer_[i].Length;k ++)
					{
						fanLayer_[i][k] = MyConnection.GetStrStreamInt();
					}
				}
			}
			passingDefPoint_ = MyConnection.GetStrStreamInt();//合格判定固定値
			payDef_ = MyConnection.GetStrStreamInt();
			// Inverted flag: a nonzero value in the record hides the base judgment value (defOpen_
			// = 0), while zero keeps it shown.
			defOpen_ = 1;
			if(MyConnection.GetStrStreamInt() != 0)
			{
				defOpen_ = 0;//基本審査を表示させない
			}
			
			headID_ = MyConnection.GetStrStreamInt() ;
			bodyID_ = MyConnection.GetStrStreamInt() ;
			rankingList_ = new int[MyConnection.GetStrStreamInt()];
			{
				for(int i = 0;i < rankingList_.Length;i ++)
				{
					rankingList_[i] = MyConnection.GetStrStreamInt();
				}
			}
			commodityRatio_ = MyConnection.GetStrStreamInt();//コミック率
			maxSerialNum_ = MyConnection.GetStrStreamInt();	//リミットシリアル数
			// The same inversion applies here: a nonzero value in the record sets addRoomFlag_ to
			// 0.
			addRoomFlag_ = 1;
			if(MyConnection.GetStrStreamInt() != 0)
			{
				addRoomFlag_ = 0;//部屋追加不可
			}
			//新連載用アンケ利得条件
			nominatTerm_ = new int[MyConnection.GetStrStreamInt()][];
			{
				for(int i = 0;i < nominatTerm_.Length;i ++)
				{
					nominatTerm_[i] = new int[MyConnection.GetStrStreamInt()];
					for(int k = 0;k < nominatTerm_[i].Length;k ++)
					{
						nominatTerm_[i][k] = MyConnection.GetStrStreamInt();
					}
				}
			}
			//新連載用アンケ利得結果
			nominatOKMove_ = new int[MyConnection.GetStrStreamInt()][];
			{
				for(int i = 0;i < nominatOKMove_.Length;i ++)
				{
					nominatOKMove_[i] = new int[MyConnection.GetStrStreamInt()];
					for(int k = 0;k < nominatOKMove_[i].Length;k ++)
					{
						nominatOKMove_[i][k] = MyConnection.GetStrStreamInt();
					}
				}
			}
			//新連載用アンケ低調結果
			nominatNGMove_ = new int[MyConnection.GetStrStreamInt()][];
			{
				for(int i = 0;i < nominatNGMove_.Length;i ++)
				{
					nominatNGMove_[i] = new int[MyConnection.GetStrStreamInt()];
					for(int k = 0;k < nominatNGMove_[i].Length;k ++)
					{
						nominatNGMove_[i][k] = MyConnection.GetStrStreamInt();
					}
				}
			}
			//読み切りアンケ利得条件
			winningTerm_ = new int[MyConnection.GetStrStreamInt()][];
			{
				for(int i = 0;i < winningTerm_.Length;i ++)
				{
					winningTerm_[i] = new int[MyConnection.GetStrStreamInt()];
					for(int k = 0;k < winningTerm_[i].Length;k ++)
					{
						winningTerm_[i][k] = MyConnection.GetStrStreamInt();
					}
				}
			}
			//読み切りアンケ利得結果
			winningOKMove_ = new int[MyConnection.GetStrStreamInt()][];
			{
				for(int i = 0;i < winningOKMove_.Length;i ++)
				{
					winningOKMove_[i] = new int[MyConnection.GetStrStreamInt()];
					for(int k = 0;k < winningOKMove_[i].Length;k ++)
					{
						winningOKMove_[i][k] = MyConnection.GetStrStreamInt();
					}
				}
			}
			//読み切りアンケ低調結果
			winningNGMove_ = new int[MyConnection.GetStrStreamInt()][];
			{
				for(int i = 0;i < winningNGMove_.Length;i ++)
				{
					winningNGMove_[i] = new int[MyConnection.GetStrStreamInt()];
					for(int k = 0;k < winningNGMove_[i].Length;k ++)
					{
						winningNGMove_[i][k] = MyConnection.GetStrStreamInt();
					}
				}
			}
			//新連載用アンケ利得条件
			nominatTermStr_ = MyConnection.GetStrStreamStr().Replace(';', ',');
			//新連載用アンケ利得
			nominatOKStr_ = MyConnection.GetStrStreamStr().Replace(';', ',');
			//新連載用アンケ低調結果
			nominatNGStr_ = MyConnection.GetStrStreamStr().Replace(';', ',');
			//読み切りアンケ利得条件
			winningTermStr_ = MyConnection.GetStrStreamStr().Replace(';', ',');
			//読み切りアンケ利得
			winningOKStr_ = MyConnection.GetStrStreamStr().Replace(';', ',');
			//読み切りアンケ低調結果
			winningNGStr_ = MyConnection.GetStrStreamStr().Replace(';', ',');
			// Not read from the record. Rows 0 and 1 each hold one counter, and row 2 has one slot
			// per entry of ap_.comEvent_, so comEvent_ must already be set.
			fanAddCount_ = new int[3][];
			fanAddCount_[0] = new int[1];
			fanAddCount_[1] = new int[1];
			fanAddCount_[2] = new int[ap_.comEvent_.Length];
			// All three trophy flags start at 1 here; Load(DataInputStream) later replaces the
			// whole array with the saved one.
			getTrophyFlag_ = new byte[3];
			// ロード、初回にtrueにしておく処理
			getTrophyFlag_[0] = 1;
			getTrophyFlag_[1] = 1;
			getTrophyFlag_[2] = 1;
		}


		/// <summary>
		/// データセーブ
		/// </summary>
		public void Save(DataOutputStream  o)
		{
			// Writes only the runtime state; the text-defined settings are not written and come
			// from Load(String). The values carry no tags, so this order must match
			// Load(DataInputStream) exactly.
			MyConnection.WriteInt(o, confidence_);
			MyConnection.WriteInt(o, contributionCount_);
			MyConnection.WriteInt(o, visitCount_);
			MyConnection.WriteInt(o, deadLine_);
			MyConnection.WriteInt(o, deadLinePlus_);
			MyConnection.WriteInt(o, visitWait_);
			MyConnection.WriteIntDoubleArray(o, fanLayer_);
			MyConnection.WriteIntDoubleArray(o, fanAddCount_);
			MyConnection.WriteByteArray(o, getTrophyFlag_);
			MyConnection.WriteInt(o, addRoomFlag_);
			MyConnection.WriteByte(o, addExpFirstFlag_);
			MyConnection.WriteByte(o, noRequestModeFlag_);
			MyConnection.WriteInt(o, exeSerialNum_);
			MyConnection.WriteByte(o, nominatFlag_);
			MyConnection.WriteInt(o, readOneAutoDenial_);
			MyConnection.WriteInt(o, serialAutoDenial_);
		}


		/// <summary>
		/// データロード
		/// </summary>
		public void Load(DataInputStream  o)
		{
			// Reads in the same order that Save writes. fanLayer_, fanAddCount_ and getTrophyFlag_
			// are replaced by the saved arrays, so their sizes come from the save, not from the
			// text record.
			confidence_ = MyConnection.ReadInt(o);
			contributionCount_ = MyConnection.ReadInt(o);
			visitCount_ = MyConnection.ReadInt(o);
			deadLine_ = MyConnection.ReadInt(o);
			deadLinePlus_ = MyConnection.ReadInt(o);
			visitWait_ = MyConnection.ReadInt(o);
			fanLayer_ = MyConnection.ReadIntDoubleArray(o);
			fanAddCount_ = MyConnection.ReadIntDoubleArray(o);
			getTrophyFlag_ = MyConnection.ReadByteArray(o);
			addRoomFlag_ = MyConnection.ReadInt(o);
			addExpFirstFlag_ = MyConnection.ReadByte(o);
			noRequestModeFlag_ = MyConnection.ReadByte(o);
			exeSerialNum_ = MyConnection.ReadInt(o);
			nominatFlag_ = MyConnection.ReadByte(o);
			readOneAutoDenial_ = MyConnection.ReadInt(o);
			serialAutoDenial_ = MyConnection.ReadInt(o);
		}
		
		/// <summary>
		/// 編集者名を取得する
		/// </summary>
		public String GetName()
		{
			// Appends a fixed suffix to the department name.
			return name + "编辑";
		}

		/// <summary>
		/// 漫画の投稿判定の獲得点を返す
		/// </summary>
		public int ColComicPoint(Comic  com, bool  average)
		{
			// Maps the policy onto parameter index 0 to 4. Any other policy leaves -1, and then no
			// parameter gets the higher weight.
			int feature = -1;
			if(policy_ == POLICY_PICTURE)
			{
				feature = 0;//物語;
			}
			if(policy_ == POLICY_PRODUCTION)
			{
				feature = 1;//作画;		
			}
			if(policy_ == POLICY_DEVELOP)
			{
				feature = 2;//スコア型	
			}
			if(policy_ == POLICY_UNIQUE)
			{
				feature = 3;//特化型	
			}
			if(policy_ == POLICY_POPULAR)
			{
				feature = 4;//人気それ自体は使用しない	
			}
			int point = 0;
			// Index 4 is kept at full scale, while every other parameter is divided by 100, e.g.
			// 2500 becomes 25.
			int[] param = new int[com.param_.Length];
			if(!average)
			{
				for(int i = 0;i < param.Length;i ++)
				{
					if(i != 4)
					{
						param[i] = com.param_[i] / 100;
					} else {
						param[i] = com.param_[i];
					}
				}
			} else {
				//平均の場合
				int episodeCount = com.rankHistory.Size() + 1 + com.restCount_;
				for(int i = 0;i < param.Length;i ++)
				{
					if(i != 4)
					{
						param[i] = com.serialAveParam_[i] / episodeCount / 100;
					} else {
						param[i] = com.serialAveParam_[i] / episodeCount;
					}
					if(main.AppData.DEBUG_INFO)
					{
						Log.Info("ave:" + Comic.paramNameStr[i] + ":" + param[i], null);
						String str = main.AppData.debugComicStr_;
						main.AppData.debugComicStr_ = str + "ave:" + Comic.paramNameStr[i] + ":" + param[i] + "\n";
					}
				}
			}
			// div only appears in debug output; the score itself uses weight for the featured
			// parameter and weight2 for every other.
			int div = 3;
			float weight = 0.4F;
			float weight2 = 0.25F;
			// Each product is truncated to int before it is added. With feature 1 and params {20,
			// 30}: 20 * 0.25 = 5, plus 30 * 0.4 = 12, for a total of 17.
			for(int i = 0;i < param.Length;i ++)
			{
				if(i == feature)
				{
					point += (int)(param[i] * weight);
					if(main.AppData.DEBUG_INFO)
					{
						Log.Info(Comic.paramNameStr[i] + ":" + param[i] / 2, null);
						String str = main.AppData.debugComicStr_;
						main.AppData.debugComicStr_ = str + Comic.paramNameStr[i] + ":" + param[i] / 2 + "\n";
					}
				} else {
					point += (int)(param[i] * weight2);
					if(main.AppData.DEBUG_INFO)
					{
						Log.Info(Comic.paramNameStr[i] + ":" + param[i] / div, null);
						String str = main.AppData.debugComicStr_;
						main.AppData.debugComicStr_ = str + Comic.paramNameStr[i] + ":" + param[i] / div + "\n";
					}
				}
			}
			return point;
		}

		/// <summary>
		/// 漫画の投稿判定結果を返す
		/// 戻り値[0]:合格：2次審査へ、3：良好・×10%2次審査へ、4：超高評価、2次審査無し
		/// 稿料
		/// </summary>
		public int[] GetPointJudgment(int type, int point, Comic  com)
		{
			if(main.AppData.DEBUG_INFO)
			{
				Log.Info(Adopt.typeStrList[type] + "判定", null);
				main.AppData.debugComicStr_ = main.AppData.debugComicStr_ + Adopt.typeStrList[type] + "判定\n";
				Log.Info("基本判定値=" + passingDefPoint_, null);
				String str = main.AppData.debugComicStr_;
				main.AppData.debugComicStr_ = str + "基本判定値=" + passingDefPoint_ + "\n";
				Log.Info("漫画値=" + point, null);
				str = main.AppData.debugComicStr_;
				main.AppData.debugComicStr_ = str + "漫画値=" + point + "\n";
			}
			//ランクを決定する
			ColComicGrade(type, point, com);
			// Default result {1, 0}: a point below passingDefPoint_ fails with no fee.
			int[] i_data =  {1, 0};
			if(point < passingDefPoint_)
			{
				return i_data;
			}
			//不合格では無い
			i_data[0] = 2;
			//稿料
			i_data[1] = payDef_;
			// Scans every Adopt for this company and type. Within each, the last two judge rows
			// are skipped, and the first row whose threshold the point reaches sets the result and
			// returns.
			for(int i = 0;i < ap_.adoptList_.Length;i ++)
			{
				Adopt  d = ap_.adoptList_[i];
				if(ID == d.companyID_ && d.type_ == type)
				{
					for(int k = 0;k < d.judge_.Length - 2;k ++)
					{
						int[] judge = d.judge_[k];
						// judge[0] is a percent of the base value, e.g. passingDefPoint_ 100 and
						// judge[0] 150 give a threshold of 150.
						int threshold = passingDefPoint_ * judge[0] / 100;
						if(main.AppData.DEBUG_INFO)
						{
							Log.Info(k + ":判定値=" + (passingDefPoint_ + threshold), null);
							String str = main.AppData.debugComicStr_;
							main.AppData.debugComicStr_ = str + k + ":判定値=" + (passingDefPoint_ + threshold) + "\n";
						}
						// Row 0 yields 4 and row 1 yields 3. Any later row keeps the result at 2
						// but still applies its fee bonus.
						if(threshold <= point)
						{
							//合格
							if(k == 0)
							{
								i_data[0] = 4;//特別な結果
							}
							if(k == 1)
							{
								i_data[0] = 3;//期待の新人
							}
							// The bonus is judge[1] percent of payDef_: payDef_ 200 and judge[1]
							// 50 give 200 + 100 = 300.
							int sum = payDef_ * judge[1] / 100;
							i_data[1] = payDef_ + sum;
							if(main.AppData.DEBUG_INFO)
							{
								Log.Info(k + "稿费=" + i_data[1], null);
								String str = main.AppData.debugComicStr_;
								main.AppData.debugComicStr_ = str + k + "稿费=" + i_data[1] + "\n";
							}
							return i_data;
						}
					}
				}
			}
			// Passed, but no checked row was reached, so the result stays {2, payDef_}.
			return i_data;
		}

		/// <summary>
		/// web年齢層を全部足して返す
		/// </summary>
		public int GetFanAllNum()
		{
			// Sums index 1 of every fanLayer_ row.
			int ret = 0;
			for(int i = 0;i < fanLayer_.Length;i ++)
			{
				ret += fanLayer_[i][1];
			}
			return ret;
		}

		//***************************************非公開メソッド***************************************

		/// <summary>
		/// 獲得点数によって漫画のランクを決定する
		/// 審査された後の漫画の数値を高低づける
		/// </summary>
		private void ColComicGrade(int type, int point, Comic  com)
		{
			if(com == null)
			{
				return ;
			}
			int[] param = new int[com.param_.Length];
			for(int i = 0;i < param.Length;i ++)
			{
				if(i != 4)
				{
					param[i] = com.param_[i] / 100;
				} else {
					param[i] = com.param_[i];
				}
			}
			// Uses the last matching Adopt when several match. A match must exist, since stand is
			// used below without a null check.
			Adopt  stand = null;
			for(int i = 0;i < ap_.adoptList_.Length;i ++)
			{
				Adopt  d = ap_.adoptList_[i];
				if(ID == d.companyID_ && d.type_ == type)
				{
					stand = d;
				}
			}
			// Slot 0 is graded from the overall point and slot t from param[t - 1]. Rows are tried
			// from index 0, and the first threshold reached sets grade 4, 3, 2, 1 or 0 for rows 0
			// to 4. If no threshold is reached, the slot keeps its earlier value.
			for(int time = 0;time < com.gradePoint_.Length;time ++)
			{
				for(int i = 0;i < stand.judge_.Length;i ++)
				{
					int[] judge = stand.judge_[i];
					int threshold = passingDefPoint_ * judge[0] / 100;
					int score = 0;
					if(time == 0)
					{
						score = point;
					} else {
						score = param[time - 1];
					}
					if(threshold <= score)
					{
						//合格
						if(i == 0)
						{
							com.gradePoint_[time] = 4;//特別な結果
						} else if(i == 1)
						{
							com.gradePoint_[time] = 3;//期待の新人
						} else if(i == 2)
						{
							com.gradePoint_[time] = 2;
						} else if(i == 3)
						{
							com.gradePoint_[time] = 1;
						} else if(i == 4)
						{
							com.gradePoint_[time] = 0;
						}
						break;
					}
				}
			}
			//マイナス点は０点に改造
			for(int i = 0;i < com.gradePoint_.Length;i ++)
			{
				// Clamps any negative grade left in the array to zero.
				if(com.gradePoint_[i] < 0)
				{
					com.gradePoint_[i] = 0;
				}
			}
		}

		/// <summary>
		/// 描画
		/// </summary>
		public void Draw(Graphics  g, int x, int y)
		{
			// Draws a 58x58 frame from common image 25, then draws the drawInfo[imgID] piece of
			// the same image at the same origin.
			GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(25),
				x, y, 0, 0, 58, 58);
			GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(25),
				drawInfo[imgID], x, y);
		}

		/// <summary>
		/// Return circulation.
		/// </summary>
		public int GetCirculation()
		{	
			// The player's fans count at one tenth. For example, 300 department fans and 1000
			// player fans give (300 + 100) / 2 = 200.
			return (GetFanAllNum() + main.AppData.GetInstance().player.GetPlayerFan() / 10) / 2;
		}
		
		/// <summary>
		/// Return reward.
		/// </summary>
		public int GetPayDefault()
		{
			// Adds a flat 50 plus the circulation to the base fee, e.g. payDef_ 200 and
			// circulation 200 give 450.
			return payDef_ + 50 + GetCirculation();
			
		}
	}
}
