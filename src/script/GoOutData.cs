using mySystem.io;

namespace script
{
	/// <summary>
	/// 外出先のデータ
	/// </summary>
	public class GoOutData
	{
		public int ID;
		public string name_;
		/** 費用(万円)*/
		public int cost_;
		/** かかる時間*/
		public int costTime_;
		/** 行った回数*/
		public int playNum;
		/** 背景画像番号*/
		public int background_;
		/** 外出の結果 {種類 1:体力2:知識3:舞台4:テーマ, ID(3,4のみ), 最小, 最大}*/
		public int[][] moveScr_;

		/// <summary>
		/// 1レコード読み込み name|cost|costTime|background|move
		/// </summary>
		public void Load(string txt)
		{
			// ID and playNum are not part of the record. The other fields follow its column order.
			MyConnection.SetStrStream(txt, "|");
			name_ = MyConnection.GetStrStreamStr();
			cost_ = MyConnection.GetStrStreamInt();
			costTime_ = MyConnection.GetStrStreamInt();
			background_ = MyConnection.GetStrStreamInt();
			moveScr_ = SerialEvent.ToScript(MyConnection.GetStrStreamStr());
		}
	}
}
