/*
 * Holds one theme or stage record. The static combiList holds the theme × stage affinity table,
 * which Load grows as theme records arrive. GetPopular turns base popularity and mastery level
 * into a value from 0 to 119, either for all readers or for one reader group.
 */
using main;
using mySystem.io;

namespace script
{
	/// <summary>
	/// 漫画のテーマ・舞台のデータ
	/// </summary>
	public class ComicData
	{
		public int ID;
		public string name;
		/** 好む読者層（Publisher.fanListStr の番号）*/
		public int goodFan_;
		/** 基本人気 (0..100)*/
		public int popular_;
		/** 熟練レベル*/
		public int Lv = 1;
		/** 次のレベルまでの熟練ポイント（0:まだ使っていない）*/
		public int createNum;
		/** 初挑戦ボーナスの大きさ*/
		public int volume;
		/** レベルアップに必要な熟練ポイント [Lv]*/
		public static int[] LvUpTable = {0, 5, 10, 18, 28, 40, 55, 75, 100, 130, 999};
		/** テーマ×舞台の相性 [テーマID][舞台ID] -2:糟糕 -1:微妙 0:普通 1:良作 2:杰作*/
		public static int[][] combiList = new int[0][];

		/// <summary>
		/// 1レコード読み込み ID|name|goodFan|popular|volume|combi
		/// combi（テーマのみ）は舞台ごとの相性、";"区切り
		/// </summary>
		public void Load(string txt)
		{
			MyConnection.SetStrStream(txt, "|");
			ID = MyConnection.GetStrStreamInt();
			name = MyConnection.GetStrStreamStr();
			goodFan_ = MyConnection.GetStrStreamInt();
			popular_ = MyConnection.GetStrStreamInt();
			volume = MyConnection.GetStrStreamInt();
			string combi = MyConnection.GetStrStreamStr();
			if (0 < combi.Length)
			{
				// combiList grows to ID + 1 entries and keeps the old rows; skipped IDs stay null,
				// and a record with an empty combi field leaves the table unchanged.
				if (combiList.Length <= ID)
				{
					int[][] list = new int[ID + 1][];
					System.Array.Copy(combiList, list, combiList.Length);
					combiList = list;
				}
				combiList[ID] = SerialEvent.ToList(combi);
			}
		}

		/// <summary>
		/// 人気を返す (0..119)
		/// type 0:読者全体 1～:読者層(type-1)
		/// </summary>
		public int GetPopular(int type)
		{
			// Each level above 1 adds 4: popularity 50 at level 3 gives 58, which becomes 58 × 3 /
			// 2 = 87 for the favored group and 29 for any other group.
			int ret = popular_ + (Lv - 1) * 4;
			if (type != 0)
			{
				if (type - 1 == goodFan_)
				{
					ret = ret * 3 / 2;
				}
				else
				{
					ret = ret / 2;
				}
			}
			return AppData.Clamp(ret, 0, 119);
		}
	}
}
