using mySystem.io;

namespace script
{
	/// <summary>
	/// 行動（修行・買い物）のデータ
	/// </summary>
	public class ProblemData
	{
		/** 条件：お金 {1, 万円}*/
		public const int TERM_MONEY = 1;
		/** 条件：知識 {2, 値}*/
		public const int TERM_KNOW = 2;
		/** 条件：体力 {3, 値}*/
		public const int TERM_STAMINA = 3;
		/** 条件：経験値 {4, 値}*/
		public const int TERM_EXP = 4;
		// 結果 {1, dataList番号}：技能上昇、{4, dataList番号}：基礎修行（表示は技能1,2）
		/** 結果：器材を買う {5, 器材(def 2)の種類}*/
		public const int MOVE_BUY_EQUIP = 5;
		/** 結果：設備を買う {6, 設備(def 4)の種類}*/
		public const int MOVE_BUY_ROOM = 6;
		/** 結果：道具を買う {7, 道具(AppData.itemList_)の種類}（部屋の器材の上に置かれる）*/
		public const int MOVE_BUY_ITEM = 7;

		public int ID;
		public string name;
		/** アイコン位置*/
		public int u_;
		public int v_;
		/** 0:修行 1:買い物*/
		public int attribute;
		/** サブ成長 {確率%, 0:舞台1:テーマ, 最小, 最大, ID}*/
		public int[][] subScript;
		private int[][] termScr_;
		private int[][] moveScr_;

		/// <summary>
		/// 1レコード読み込み name|attribute|u|v|term|move|sub
		/// </summary>
		public void Load(string txt)
		{
			MyConnection.SetStrStream(txt, "|");
			name = MyConnection.GetStrStreamStr();
			attribute = MyConnection.GetStrStreamInt();
			u_ = MyConnection.GetStrStreamInt();
			v_ = MyConnection.GetStrStreamInt();
			// Term, move and sub columns use the "a,b;c,d" form of SerialEvent.ToScript. A blank
			// column becomes an empty array, not null.
			termScr_ = SerialEvent.ToScript(MyConnection.GetStrStreamStr());
			moveScr_ = SerialEvent.ToScript(MyConnection.GetStrStreamStr());
			subScript = SerialEvent.ToScript(MyConnection.GetStrStreamStr());
		}

		/// <summary>
		/// 結果スクリプト {命令, 値}
		/// </summary>
		public int[][] GetMoveScript()
		{
			// Returns the stored array itself, so a caller that edits it changes this data for
			// every later use. The same holds for the term script below.
			return moveScr_;
		}

		/// <summary>
		/// 条件（費用）スクリプト {命令, 値}
		/// </summary>
		public int[][] GetTermScript()
		{
			return termScr_;
		}
	}
}
