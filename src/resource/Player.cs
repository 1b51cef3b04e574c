/*
 * Holds the protagonist's whole game state: date and time, skills, money, fans, unlock flags,
 * owned items, and the shop and request lists. The constructor builds a new game for one road from
 * AppData's master data and sizes the per-entry arrays from those tables. GetForwardHour measures
 * clock progress while the clock is fast-forwarded. GetCreateSpeed turns skills, equipment,
 * assistants and a timed boost into manuscript progress per hour, using equipment bonuses cached
 * in equipParam_. Save and Load handle every persisted field in one matching order, and Load also
 * clears the fast-forward baseline and the equipment cache.
 */
using bririlin.unity.ui;
using java.io;
using java.util;
using main;
using mySystem.io;
using mySystem.ui;
using objects;
using script;

namespace resource
{
	//*****************************************************
	//・主人公 (漫画家) の状態
	//  stateList  [2] 年 (1～) [3] 月 [4] 日 [5] 時 [6] 分 [8] 知識 (使える分) [9] 仕事のリズム 0 苛刻 1 普通 2 闲适
	//             [10] 曜日 (0～6) [11] 家 (AppData.roomSet) [13] 経験値 [15] 年齢 [16] 誕生月 [18] 増築した部屋数
	//             [19] 知識の最大 [20] 一作に投入した知識の最大
	//  actionState [1] 0 原稿の創作中 1 創作していない [3] 0 以外 外出中
	//  skillState  能力 (skillStrList の順、[0] 体力の最大) 上限 200
	//  physicalPoint_ 体力 x10、haveMoney 所持金 (万円)
	//  open*/comicTheme_/comicStage_ 0 = 入手済み、itemList[def][type] = { 倉庫の数, 0 = 入手済み, 引っ越しで増えた数 }
	//  requestPlanList_/shop*List_ は int[] ({ ID, … }) の Vector
	//*****************************************************
	public class Player
	{
		/** 一時間の分数 */
		public const int TimeHourWidth = 60;
		/** 能力の名前 */
		public static string[] skillStrList = { "体力", "速度", "画力", "角色", "故事", "个性" };

		/** 早送りで時計が進む分数 (1 フレーム) の目安。exePlanNowMinute_ は 2 分ごとに減る */
		private const int FORWARD_MINUTE_STEP = 2;
		/** 原稿の一時間の基本進み */
		private const int CREATE_SPEED_BASE = 10;

		// 道ごとの初期の名前と顔
		private static readonly string[] familyNameList = { "山田", "星野", "笑川" };
		/// <summary>
		/// Indexed by road, like familyNameList and humanIDList, so all three lists need one entry
		/// per road; each humanIDList entry is {head, body}.
		/// </summary>
		private static readonly string[] nameList = { "太郎", "花子", "大吉" };
		private static readonly int[][] humanIDList = { new int[] { 0, 0 }, new int[] { 1, 1 }, new int[] { 2, 2 } };

		public string name_;
		public string familyName_;
		public int headID_;
		public int bodyID_;
		public int myRoad_;
		public int[] stateList;
		public int[] actionState;
		public int[] skillState;
		public int physicalPoint_;
		public long haveMoney;
		public long maxHaveMoney_;
		public int playerFan_;
		public int comicRank_;
		public NetRankPoint netRank_;
		public int createType_;
		public int createStep_;
		public int serialIndex_;
		public int requestIndex_;
		public int[] requestState_;
		public int maxSaleUpdateAnimCount_;
		public int rankOneCount_;
		public int[] comicMaxParam_;
		public int[][] comicCombiFirstFlag_;
		public int[] serialEventUp_;
		/** 原稿の創作速度アップ [0] % [1] 残り (日) */
		public int[] createSpeedBoost_;
		public int[] serialPlanHistory_;
		public int[][][] itemList;
		public int[] openAssi_;
		public int[] openCompany_;
		public int[] openPlan_;
		public int[] openTrophy_;
		public int[] comicTheme_;
		public int[] comicStage_;
		public Vector requestPlanList_;
		public Vector shopPlanList_;
		public Vector shopThemeList_;
		public Vector shopStageList_;
		/** GetForwardHour で 2 分進んだ */
		public bool forwardMinuteFlag2_;

		private bool forwardClockFlag_;
		/// <summary>
		/// int.MinValue means there is no baseline yet; the next GetForwardHour call takes the
		/// current time as its baseline and returns 0.
		/// </summary>
		private int forwardOldTime_ = int.MinValue;	// 前回 GetForwardHour を呼んだ時刻 (分)
		private int forwardMinute_;					// 2 分に満たない進み
		private int[] equipParam_;					// 器材の能力 (UpdateEquip、null = まだ)

		/** 時計の早送り中 (計画の実行)。止めると GetForwardHour の基準が消える */
		public bool forwardClockFlag
		{
			get { return forwardClockFlag_; }
			set
			{
				forwardClockFlag_ = value;
				// Leaving fast-forward drops the baseline, so time that passes outside
				// fast-forward is not counted when it starts again.
				if (!value) {
					forwardOldTime_ = int.MinValue;
					forwardMinute_ = 0;
				}
			}
		}

		/** 新しいゲーム (road 0 故事 1 少女 2 搞笑) の主人公。AppData のマスターデータが要る */
		public Player(int road)
		{
			AppData ap = AppData.GetInstance();
			myRoad_ = road;
			familyName_ = familyNameList[road];
			name_ = nameList[road];
			headID_ = humanIDList[road][0];
			bodyID_ = humanIDList[road][1];

			// stateList has 32 slots and actionState has 8; any index not set here starts at 0,
			// for example experience.
			stateList = new int[32];
			stateList[2] = 1;	// 1 年目
			stateList[3] = 4;	// 4 月
			stateList[4] = 1;	// 1 日
			stateList[5] = 9;	// 9:00
			stateList[6] = 0;
			stateList[8] = 30;	// 知識
			stateList[9] = 1;	// 普通のリズム
			stateList[10] = 0;
			stateList[11] = 0;	// アパート
			stateList[15] = 20;
			stateList[16] = CanvasEx.GetRand(Canvas.GetInstance(), 1, 12);
			stateList[19] = 30;
			actionState = new int[8];
			actionState[1] = 1;	// 創作していない

			skillState = new int[] { 30, 10, 10, 10, 10, 10 };
			// Stamina is stored times ten, so the starting maximum of 30 gives 300 points.
			physicalPoint_ = skillState[0] * 10;
			haveMoney = 30;
			maxHaveMoney_ = haveMoney;
			playerFan_ = 0;
			comicRank_ = 1;
			createType_ = 0;
			createStep_ = 0;
			serialIndex_ = int.MinValue;
			requestIndex_ = int.MinValue;
			requestState_ = new int[ap.publishData_[road].Length];
			comicMaxParam_ = new int[5];
			comicCombiFirstFlag_ = new int[ap.comTheme_.Length][];
			for (int i = 0; i < comicCombiFirstFlag_.Length; i++) {
				// Every theme × stage pair starts flagged 1; there is one row per comTheme_ entry,
				// and each row spans comStage_.
				comicCombiFirstFlag_[i] = NewFilled(ap.comStage_.Length, 1);
			}
			serialEventUp_ = new int[5];
			createSpeedBoost_ = new int[2];
			serialPlanHistory_ = new int[ap.planData_.Length];

			// 器材の 0 (空き・備え付け) は最初から持っている
			itemList = new int[ap.objData_.Length][][];
			for (int d = 0; d < itemList.Length; d++) {
				itemList[d] = new int[ap.objData_[d].Length][];
				for (int t = 0; t < itemList[d].Length; t++) {
					// Each entry is {stock, owned flag, count from moving}; type 0 gets flag 0
					// (owned), and all other types get 1.
					itemList[d][t] = new int[] { 0, t == 0 ? 0 : 1, 0 };
				}
			}
			openAssi_ = NewFilled(ap.assiData_.Length, 1);
			openCompany_ = NewFilled(ap.publishData_[road].Length, 1);
			// Only the first company, theme and stage start unlocked (0). Every other entry stays
			// 1 until something sets it to 0, as FindData.ExeScript does.
			openCompany_[0] = 0;
			openPlan_ = NewFilled(ap.planData_.Length, 1);
			openTrophy_ = NewFilled(ap.trophyList_.Length, 1);
			comicTheme_ = NewFilled(ap.comTheme_.Length, 1);
			comicTheme_[0] = 0;
			comicStage_ = NewFilled(ap.comStage_.Length, 1);
			comicStage_[0] = 0;
			requestPlanList_ = new Vector();
			shopPlanList_ = new Vector();
			shopThemeList_ = new Vector();
			shopStageList_ = new Vector();

			// The ranking breakdown starts from the player's name, comic rank and maximum money.
			netRank_ = new NetRankPoint();
			netRank_.name_ = GetFullName();
			netRank_.comicRank_ = comicRank_;
			netRank_.maxMoney_ = maxHaveMoney_;
		}

		/** 姓＋名 */
		public string GetFullName()
		{
			return familyName_ + name_;
		}

		/** 主人公自身のファンの数 (発行部数の計算に使う) */
		public int GetPlayerFan()
		{
			return playerFan_;
		}

		/// <summary>
		/// 早送り中 (forwardClockFlag) に前回の呼び出しから時計が進んだ時間数。
		/// 時計が 2 分進むごとに forwardMinuteFlag2_ が立つ。時計を進めるのは GameScene。
		/// </summary>
		public int GetForwardHour()
		{
			// Minutes since midnight: 9:30 gives 570.
			int now = stateList[5] * TimeHourWidth + stateList[6];
			if (forwardOldTime_ == int.MinValue) {
				forwardOldTime_ = now;
			}
			int day = 24 * TimeHourWidth;
			// Adding a full day before the modulo keeps the difference positive across midnight:
			// from 23:58 (1438) to 0:01 (1) gives (1 - 1438 + 1440) % 1440 = 3.
			int pass = (now - forwardOldTime_ + day) % day;
			// Counts hour boundaries crossed, not full hours: 9:59 to 10:00 gives 1, and 23:00 to
			// 1:00 gives 2.
			int hour = (stateList[5] - forwardOldTime_ / TimeHourWidth + 24) % 24;
			forwardOldTime_ = now;
			forwardMinute_ += pass;
			forwardMinuteFlag2_ = false;
			// Only one 2-minute step is taken off per call, so a longer jump leaves the rest in
			// forwardMinute_ to raise the flag on later calls: a 5-minute jump sets the flag and
			// leaves 3.
			if (FORWARD_MINUTE_STEP <= forwardMinute_) {
				forwardMinute_ -= FORWARD_MINUTE_STEP;
				forwardMinuteFlag2_ = true;
			}
			return hour;
		}

		/// <summary>
		/// 原稿の一時間の進み (createNowPeriod_ に足す)。
		/// 基本＋速度 (器材込み)＋助手の速度、計画の速度アップ中は % 増し
		/// </summary>
		public int GetCreateSpeed()
		{
			AppData ap = AppData.GetInstance();
			// Index 1 of the totals is speed: the skill value plus the equipment bonus.
			int speed = CREATE_SPEED_BASE + GetTotalParam()[1];
			for (int i = 0; i < ap.human_.Size(); i++) {
				Human h = (Human)ap.human_.ElementAt(i);
				// Only humans of def type 1 add a bonus, taken from the first parameter of their
				// assistant data.
				if (h.GetDefType() == 1) {
					speed += ap.assiData_[h.assistantID_].param_[0];
				}
			}
			if (0 < createSpeedBoost_[1]) {
				// The boost applies while days remain in slot 1: base 40 with a 25% boost gives 40
				// × 125 / 100 = 50.
				speed = speed * (100 + createSpeedBoost_[0]) / 100;
			}
			// The result goes through AppData.ClampMin with 1 as its lower bound.
			return AppData.ClampMin(speed, 1);
		}

		/** 能力＋器材の能力 ([0] 体力の最大 …) */
		public int[] GetTotalParam()
		{
			// The equipment cache is built on first use and again after Load clears it; changes to
			// the rooms are only seen after an explicit UpdateEquip call.
			if (equipParam_ == null) {
				UpdateEquip();
			}
			int[] total = new int[skillState.Length];
			for (int i = 0; i < total.Length; i++) {
				total[i] = skillState[i] + equipParam_[i];
			}
			return total;
		}

		/** 家に置いてある器材の能力を数え直す (体力は新しい最大まで) */
		public void UpdateEquip()
		{
			AppData ap = AppData.GetInstance();
			// Bonuses are summed over every object in the player's rooms, using each object's
			// level-adjusted ObjectData.GetParam, up to the shorter of the two arrays.
			equipParam_ = new int[skillState.Length];
			Vector v = ap.GetRoomAllObj();
			for (int i = 0; i < v.Size(); i++) {
				RoomObject ro = (RoomObject)v.ElementAt(i);
				int[] p = ap.objData_[ro.defType][ro.objType_].GetParam();
				for (int k = 0; k < equipParam_.Length && k < p.Length; k++) {
					equipParam_[k] += p[k];
				}
			}
			// If the maximum drops, current stamina is cut down to it (times ten): skill 30 plus
			// equipment 5 caps it at 350. A higher maximum never raises it.
			int max = (skillState[0] + equipParam_[0]) * 10;
			if (max < physicalPoint_) {
				physicalPoint_ = max;
			}
		}

		/** ファンレターのイベントを積む */
		public void PublishFanLetter(int type, Comic com, Publisher pub)
		{
			// Queues the event on AppData.subEvent instead of showing it; the FanLetterEvent
			// constructor has already built its talk windows.
			AppData.GetInstance().subEvent.AddElement(EventWindow.CreateFanLetterEvent(-1, new FanLetterEvent(type, com, pub), com, pub));
		}

		//-----------------------------------
		// セーブ・ロード
		//-----------------------------------

		public void Save(DataOutputStream o)
		{
			o.WriteUTF(familyName_);
			o.WriteUTF(name_);
			MyConnection.WriteInt(o, headID_);
			MyConnection.WriteInt(o, bodyID_);
			MyConnection.WriteInt(o, myRoad_);
			MyConnection.WriteIntArray(o, stateList);
			MyConnection.WriteIntArray(o, actionState);
			MyConnection.WriteIntArray(o, skillState);
			MyConnection.WriteInt(o, physicalPoint_);
			o.WriteLong(haveMoney);
			o.WriteLong(maxHaveMoney_);
			MyConnection.WriteInt(o, playerFan_);
			MyConnection.WriteInt(o, comicRank_);
			// The ranking breakdown sits in the middle of the player record, so its field order is
			// part of this format.
			netRank_.Save(o);
			MyConnection.WriteInt(o, createType_);
			MyConnection.WriteInt(o, createStep_);
			MyConnection.WriteInt(o, serialIndex_);
			MyConnection.WriteInt(o, requestIndex_);
			MyConnection.WriteIntArray(o, requestState_);
			MyConnection.WriteInt(o, maxSaleUpdateAnimCount_);
			MyConnection.WriteInt(o, rankOneCount_);
			MyConnection.WriteIntArray(o, comicMaxParam_);
			MyConnection.WriteIntDoubleArray(o, comicCombiFirstFlag_);
			MyConnection.WriteIntArray(o, serialEventUp_);
			MyConnection.WriteIntArray(o, createSpeedBoost_);
			MyConnection.WriteIntArray(o, serialPlanHistory_);
			// itemList is jagged three levels deep, so its outer length is written first and each
			// level below it is written as a double array.
			MyConnection.WriteInt(o, itemList.Length);
			for (int i = 0; i < itemList.Length; i++) {
				MyConnection.WriteIntDoubleArray(o, itemList[i]);
			}
			MyConnection.WriteIntArray(o, openAssi_);
			MyConnection.WriteIntArray(o, openCompany_);
			MyConnection.WriteIntArray(o, openPlan_);
			MyConnection.WriteIntArray(o, openTrophy_);
			MyConnection.WriteIntArray(o, comicTheme_);
			MyConnection.WriteIntArray(o, comicStage_);
			MyConnection.WriteIntVector(o, requestPlanList_);
			MyConnection.WriteIntVector(o, shopPlanList_);
			MyConnection.WriteIntVector(o, shopThemeList_);
			MyConnection.WriteIntVector(o, shopStageList_);
		}

		public void Load(DataInputStream i)
		{
			familyName_ = i.ReadUTF();
			name_ = i.ReadUTF();
			headID_ = MyConnection.ReadInt(i);
			bodyID_ = MyConnection.ReadInt(i);
			myRoad_ = MyConnection.ReadInt(i);
			stateList = MyConnection.ReadIntArray(i);
			actionState = MyConnection.ReadIntArray(i);
			skillState = MyConnection.ReadIntArray(i);
			physicalPoint_ = MyConnection.ReadInt(i);
			haveMoney = i.ReadLong();
			maxHaveMoney_ = i.ReadLong();
			playerFan_ = MyConnection.ReadInt(i);
			comicRank_ = MyConnection.ReadInt(i);
			netRank_ = new NetRankPoint();
			netRank_.Load(i);
			createType_ = MyConnection.ReadInt(i);
			createStep_ = MyConnection.ReadInt(i);
			serialIndex_ = MyConnection.ReadInt(i);
			requestIndex_ = MyConnection.ReadInt(i);
			requestState_ = MyConnection.ReadIntArray(i);
			maxSaleUpdateAnimCount_ = MyConnection.ReadInt(i);
			rankOneCount_ = MyConnection.ReadInt(i);
			comicMaxParam_ = MyConnection.ReadIntArray(i);
			comicCombiFirstFlag_ = MyConnection.ReadIntDoubleArray(i);
			serialEventUp_ = MyConnection.ReadIntArray(i);
			createSpeedBoost_ = MyConnection.ReadIntArray(i);
			serialPlanHistory_ = MyConnection.ReadIntArray(i);
			// Array sizes come from the saved data, not from the current master tables.
			itemList = new int[MyConnection.ReadInt(i)][][];
			for (int k = 0; k < itemList.Length; k++) {
				itemList[k] = MyConnection.ReadIntDoubleArray(i);
			}
			openAssi_ = MyConnection.ReadIntArray(i);
			openCompany_ = MyConnection.ReadIntArray(i);
			openPlan_ = MyConnection.ReadIntArray(i);
			openTrophy_ = MyConnection.ReadIntArray(i);
			comicTheme_ = MyConnection.ReadIntArray(i);
			comicStage_ = MyConnection.ReadIntArray(i);
			requestPlanList_ = MyConnection.ReadIntVector(i);
			shopPlanList_ = MyConnection.ReadIntVector(i);
			shopThemeList_ = MyConnection.ReadIntVector(i);
			shopStageList_ = MyConnection.ReadIntVector(i);
			// Setting the property clears the fast-forward baseline and leftover minutes, and
			// clearing equipParam_ makes GetTotalParam recount equipment for the loaded rooms.
			forwardClockFlag = false;
			equipParam_ = null;
		}

		/// <summary>
		/// Returns a new array of the given length with every slot set to value; a length of 0
		/// gives an empty array.
		/// </summary>
		private static int[] NewFilled(int length, int value)
		{
			int[] v = new int[length];
			for (int k = 0; k < length; k++) {
				v[k] = value;
			}
			return v;
		}
	}
}
