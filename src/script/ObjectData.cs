/*
 * Holds one placeable object's master record and derives its skill bonus at the current level.
 * GetParam copies the base param and adds one LvUpScr_ row per level reached, so
 * Player.UpdateEquip gets level-adjusted values.
 */
using mySystem.io;

namespace script
{
	/// <summary>
	/// 部屋に置く物（器材・設備）のデータ
	/// </summary>
	public class ObjectData
	{
		/** 種類 0:助手の机 1:家具 2:器材 3:床・壁 4:設備*/
		public int def_;
		public string name;
		/** 器材の画像番号（RoomObject.itemDrawInfo）*/
		public int imgID_;
		/** レベル（0から）*/
		public int Lv;
		/** レベルアップごとの技能上昇 [Lv][技能6つ]*/
		public int[][] LvUpScr_;
		/** 技能の補正 [技能6つ]*/
		public int[] param;
		/** 効果の説明*/
		public string effectWord_;

		/// <summary>
		/// 1レコード読み込み def|name|imgID|param|lvUp|effectWord
		/// </summary>
		public void Load(string txt)
		{
			MyConnection.SetStrStream(txt, "|");
			def_ = MyConnection.GetStrStreamInt();
			name = MyConnection.GetStrStreamStr();
			imgID_ = MyConnection.GetStrStreamInt();
			param = SerialEvent.ToList(MyConnection.GetStrStreamStr());
			LvUpScr_ = SerialEvent.ToScript(MyConnection.GetStrStreamStr());
			effectWord_ = MyConnection.GetStrStreamStr().Replace("\\n", "\n");
		}

		/// <summary>
		/// レベルを反映した技能の補正
		/// </summary>
		public int[] GetParam()
		{
			int[] ret = (int[])param.Clone();
			// Level 2 adds rows 0 and 1 to a fresh copy and leaves param itself unchanged; levels
			// past the end of the table stop at its last row.
			for (int i = 0; i < Lv && i < LvUpScr_.Length; i++)
			{
				for (int k = 0; k < ret.Length; k++)
				{
					ret[k] += LvUpScr_[i][k];
				}
			}
			return ret;
		}

		public int GetParam(int index)
		{
			return GetParam()[index];
		}
	}
}
