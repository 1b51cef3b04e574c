/*
 * Holds one plan's master record together with its use count and mastery level. GetMoveScript
 * returns the result script scaled by level and caches it until Lv_ changes. AddUseNum counts uses
 * and raises the level against LvUpTable.
 */
using mySystem.io;

namespace script
{
	/// <summary>
	/// 企画のデータ
	/// </summary>
	public class PlanData
	{
		/** 熟練度が上がる使用回数 [Lv]*/
		public static readonly int[] LvUpTable = {3, 8, 15, 25};

		public int ID;
		public string name;
		/** 0:通常 1:宣伝 2:特殊*/
		public int attribute_;
		/** かかる時間*/
		public int useTime_;
		/** 使用回数*/
		public int useNum_;
		/** 熟練度*/
		public int Lv_;
		private int[][] moveScr_;
		private int[][] lvMoveScr_;
		private int lvMoveScrLv_ = -1;

		/// <summary>
		/// 1レコード読み込み name|attribute|useTime|move
		/// </summary>
		public void Load(string txt)
		{
			MyConnection.SetStrStream(txt, "|");
			name = MyConnection.GetStrStreamStr();
			attribute_ = MyConnection.GetStrStreamInt();
			useTime_ = MyConnection.GetStrStreamInt();
			moveScr_ = SerialEvent.ToScript(MyConnection.GetStrStreamStr());
		}

		/// <summary>
		/// 熟練度を反映した結果スクリプト（熟練度1つにつき効果25%増し）
		/// 0:{0,体力%} 1:{1,知識最小,最大} 2:{2,能力番号,最小,最大} 3:{3}新作 7～11:{n,最小,最大} 12:{12,速度,期間} 13:{13,最小,最大}
		/// </summary>
		public int[][] GetMoveScript()
		{
			if (lvMoveScrLv_ != Lv_)
			{
				lvMoveScr_ = new int[moveScr_.Length][];
				for (int i = 0; i < moveScr_.Length; i++)
				{
					int[] src = moveScr_[i];
					int[] dst = (int[])src.Clone();
					int from = -1;
					// Commands 0, 1, 7 to 11 and 13 scale from their first value, and command 2
					// scales from its second so the skill index is kept. Other commands, such as 3
					// and 12, are copied unchanged.
					if (src[0] == 0 || src[0] == 1 || (7 <= src[0] && src[0] <= 11) || src[0] == 13)
					{
						from = 1;
					}
					if (src[0] == 2)
					{
						from = 2;
					}
					if (0 < from)
					{
						for (int k = from; k < dst.Length; k++)
						{
							// Each level adds a quarter, rounded down: 10 at level 2 becomes 10 +
							// 20 / 4 = 15.
							dst[k] = src[k] + src[k] * Lv_ / 4;
						}
					}
					lvMoveScr_[i] = dst;
				}
				lvMoveScrLv_ = Lv_;
			}
			return lvMoveScr_;
		}

		/// <summary>
		/// 使用回数を加える。熟練度が上がったらtrue
		/// </summary>
		public bool AddUseNum(int n)
		{
			useNum_ += n;
			// At most one level is gained per call, even when n passes several thresholds; once
			// level 4 is reached the table ends and no further levels are gained.
			if (Lv_ < LvUpTable.Length && LvUpTable[Lv_] <= useNum_)
			{
				Lv_++;
				return true;
			}
			return false;
		}
	}
}
