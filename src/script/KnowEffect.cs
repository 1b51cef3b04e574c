/*
 * Holds one knowledge effect read from a '|' record and tests whether a comic meets its
 * conditions. CheckExEffect matches setting, theme and stage against the comic's setting_ slots 0
 * to 2. It then requires at least termKnow_ knowledge in slot 3 and at least termSerial_ serial
 * chapters.
 */
using mySystem.io;
using resource;

namespace script
{
	/// <summary>
	/// 知識効果（設定×テーマ×舞台と使った知識で連載中に起こる効果）
	/// </summary>
	public class KnowEffect
	{
		public const int SCR_COMMAND = 0;
		public const int SCR_PARAM_1 = 1;
		public const int SCR_PARAM_2 = 2;
		/** 結果：漫画の能力 {2, 能力番号, 値}*/
		public const int MOVE_SCR_COMIC = 2;
		public string name_;
		/** 1:良い効果 2:悪い効果（禁忌）*/
		public int effectType_;
		/** 条件 設定・テーマ・舞台（-1:問わない）*/
		public int[] term_;
		/** 条件 使った知識の下限*/
		public int termKnow_;
		/** 条件 連載話数の下限*/
		public int termSerial_;
		public int[][] moveScr_;

		/// <summary>
		/// 1レコード読み込み name|effectType|setting|theme|stage|know|serial|move
		/// </summary>
		public void Load(string txt)
		{
			MyConnection.SetStrStream(txt, "|");
			name_ = MyConnection.GetStrStreamStr();
			effectType_ = MyConnection.GetStrStreamInt();
			term_ = new int[3];
			for (int i = 0; i < term_.Length; i++)
			{
				term_[i] = MyConnection.GetStrStreamInt();
			}
			termKnow_ = MyConnection.GetStrStreamInt();
			termSerial_ = MyConnection.GetStrStreamInt();
			moveScr_ = SerialEvent.ToScript(MyConnection.GetStrStreamStr());
		}

		/// <summary>
		/// 漫画がこの効果の条件を満たしているか
		/// </summary>
		public bool CheckExEffect(Comic com)
		{
			for (int i = 0; i < term_.Length; i++)
			{
				// A negative term entry matches any value, so {-1, 4, -1} requires only theme 4.
				if (0 <= term_[i] && com.setting_[i] != term_[i])
				{
					return false;
				}
			}
			return termKnow_ <= com.setting_[3] && termSerial_ <= com.serialNum_;
		}
	}
}
