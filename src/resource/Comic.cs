/*
 * Holds the state of one comic across creation, serialization and sales, plus the code to save and
 * load it. The constructor sets every grade to -1, every event flag to 1 (not yet occurred) and
 * six history slots to int.MinValue. Load builds a default Comic and then replaces each field in
 * the order Save wrote them, so the two methods must change together.
 */
using bririlin.unity.ui;
using java.io;
using java.util;
using main;
using mySystem.io;
using mySystem.ui;

namespace resource
{
	//*****************************************************
	//・漫画一作
	//  setting_ [0] 設定 (comSetting_[road].settingName) [1] テーマ (comTheme_) [2] 舞台 (comStage_) [3] 投入した知識
	//  param_   [0] 画力 [1] 角色 [2] 故事 [3] 个性 (x100) [4] 人气
	//  gradePoint_ 評価 [0] 総合 [1..4] param_ の順 (-1 = 未評価)
	//  rankHistory 連載の順位 int[] { 順位 } の Vector
	//  serialEventFlag_[comEvent_ の ID] 0 = 起きた、knowEffectHistory_ 知識効果の履歴 (最後が最新、int.MinValue = 無し)
	//*****************************************************
	public class Comic
	{
		/** 能力の名前 */
		public static string[] paramNameStr = { "画力", "角色", "故事", "个性", "人气" };
		/** param_ の上限 (x100) */
		public const int PARAM_MAX = 9999 * 100;

		public string name_;
		public int createID_;
		public int comicState_;
		public int[] setting_;
		public int[] param_;
		public int[] gradePoint_;
		public int createNowPeriod_;
		public int createEndPeriod_;
		public int createEndFlag_;
		public int publisherIndex_;
		public int readOneWait_;
		public Vector rankHistory;
		public int comicSaleNum_;
		public long comicSaleAllNum_;
		public int comicSaleRate_;
		public long movieGuestNum_;
		public int serialNum_;
		public int serialState_;
		public int serialEndCount_;
		public string serialEndDay_;
		public int[] serialAveParam_;
		public int[] serialEventFlag_;
		public int[] knowEffectHistory_;
		public int oldSettingKnow_;
		public int restCount_;

		public Comic()
		{
			name_ = string.Empty;
			serialEndDay_ = string.Empty;
			setting_ = new int[4];
			param_ = new int[5];
			gradePoint_ = new int[] { -1, -1, -1, -1, -1 };
			rankHistory = new Vector();
			serialAveParam_ = new int[5];
			// Sized from AppData's event table, so AppData.GetInstance must be ready before any
			// Comic is made, including one made by Load.
			serialEventFlag_ = new int[AppData.GetInstance().comEvent_.Length];
			for (int i = 0; i < serialEventFlag_.Length; i++) {
				// 1 marks an event as not yet occurred; 0 marks it occurred.
				serialEventFlag_[i] = 1;
			}
			knowEffectHistory_ = new int[6];
			for (int i = 0; i < knowEffectHistory_.Length; i++) {
				knowEffectHistory_[i] = int.MinValue;
			}
		}

		/** この漫画に当てはまる知識効果 (AppData.knowEffect_ の番号)、無ければ int.MinValue */
		public int GetKnowEffect()
		{
			AppData ap = AppData.GetInstance();
			// Returns the first match, so the order of knowEffect_ sets the priority when several
			// entries match.
			for (int i = 0; i < ap.knowEffect_.Length; i++) {
				if (ap.knowEffect_[i].CheckExEffect(this)) {
					return i;
				}
			}
			return int.MinValue;
		}

		/** param_[index] に point (x100) を足す、0～PARAM_MAX */
		public void AddParam(int index, int point)
		{
			param_[index] = AppData.Clamp(param_[index] + point, 0, PARAM_MAX);
		}

		/// <summary>
		/// 能力の数値を右端 x に描く。color は知識効果の強さ (-1 無し、0～3): 下地の色と上向きの矢印
		/// </summary>
		public void DrawParam(Graphics g, int index, int x, int y, int color)
		{
			AppData ap = AppData.GetInstance();
			// color -1 skips the highlight; 0 to 3 pick ever deeper orange rows of col, and larger
			// values fall outside it.
			if (0 <= color) {
				int[][] col = {
					new int[] { 255, 244, 170 },
					new int[] { 255, 222, 110 },
					new int[] { 255, 190, 70 },
					new int[] { 255, 150, 40 },
				};
				// The backing box runs from 50 left of x to 12 right of it, starts one pixel above
				// y and is 14 tall.
				GraphicsEx.FillRectEx(g, x - 50, y - 1, 62, 14, col[color][0], col[color][1], col[color][2]);
				// The 8 by 8 arrow sits 2 pixels right of x, past the number's right edge.
				GraphicsEx.DrawImageEx(g, ap.commonImg.GetImg(1), x + 2, y + 2, 82, 82, 8, 8);
			}
			// Shows only the whole part; e.g. param 123456 shows 1234, and PARAM_MAX shows 9999.
			AppData.DrawNumImage(g, ap.commonImg.GetImg(1), "" + param_[index] / 100, x, y, 1, 54, 10, 12, 0, 4);
		}

		//-----------------------------------
		// セーブ・ロード
		//-----------------------------------

		public void Save(DataOutputStream o)
		{
			// Strings go through WriteUTF and the two large running totals through WriteLong;
			// every other number is a MyConnection int or int array.
			o.WriteUTF(name_);
			MyConnection.WriteInt(o, createID_);
			MyConnection.WriteInt(o, comicState_);
			MyConnection.WriteIntArray(o, setting_);
			MyConnection.WriteIntArray(o, param_);
			MyConnection.WriteIntArray(o, gradePoint_);
			MyConnection.WriteInt(o, createNowPeriod_);
			MyConnection.WriteInt(o, createEndPeriod_);
			MyConnection.WriteInt(o, createEndFlag_);
			MyConnection.WriteInt(o, publisherIndex_);
			MyConnection.WriteInt(o, readOneWait_);
			MyConnection.WriteIntVector(o, rankHistory);
			MyConnection.WriteInt(o, comicSaleNum_);
			o.WriteLong(comicSaleAllNum_);
			MyConnection.WriteInt(o, comicSaleRate_);
			o.WriteLong(movieGuestNum_);
			MyConnection.WriteInt(o, serialNum_);
			MyConnection.WriteInt(o, serialState_);
			MyConnection.WriteInt(o, serialEndCount_);
			o.WriteUTF(serialEndDay_);
			MyConnection.WriteIntArray(o, serialAveParam_);
			MyConnection.WriteIntArray(o, serialEventFlag_);
			MyConnection.WriteIntArray(o, knowEffectHistory_);
			MyConnection.WriteInt(o, oldSettingKnow_);
			MyConnection.WriteInt(o, restCount_);
		}

		public static Comic Load(DataInputStream i)
		{
			// The constructor's defaults are all overwritten below; reading in any order other
			// than Save's would shift every later field.
			Comic com = new Comic();
			com.name_ = i.ReadUTF();
			com.createID_ = MyConnection.ReadInt(i);
			com.comicState_ = MyConnection.ReadInt(i);
			com.setting_ = MyConnection.ReadIntArray(i);
			com.param_ = MyConnection.ReadIntArray(i);
			com.gradePoint_ = MyConnection.ReadIntArray(i);
			com.createNowPeriod_ = MyConnection.ReadInt(i);
			com.createEndPeriod_ = MyConnection.ReadInt(i);
			com.createEndFlag_ = MyConnection.ReadInt(i);
			com.publisherIndex_ = MyConnection.ReadInt(i);
			com.readOneWait_ = MyConnection.ReadInt(i);
			com.rankHistory = MyConnection.ReadIntVector(i);
			com.comicSaleNum_ = MyConnection.ReadInt(i);
			com.comicSaleAllNum_ = i.ReadLong();
			com.comicSaleRate_ = MyConnection.ReadInt(i);
			com.movieGuestNum_ = i.ReadLong();
			com.serialNum_ = MyConnection.ReadInt(i);
			com.serialState_ = MyConnection.ReadInt(i);
			com.serialEndCount_ = MyConnection.ReadInt(i);
			com.serialEndDay_ = i.ReadUTF();
			com.serialAveParam_ = MyConnection.ReadIntArray(i);
			// The stored array replaces the one sized from the event table, so its length is
			// whatever was saved.
			com.serialEventFlag_ = MyConnection.ReadIntArray(i);
			com.knowEffectHistory_ = MyConnection.ReadIntArray(i);
			com.oldSettingKnow_ = MyConnection.ReadInt(i);
			com.restCount_ = MyConnection.ReadInt(i);
			return com;
		}

		/** 連載で一巻になる話数 */
		public enum SerialType
		{
			LENGTH = 9,
		}
	}
}
