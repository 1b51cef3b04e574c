using mySystem.io;

namespace script
{
	/// <summary>
	/// 資産ランキングのライバル
	/// </summary>
	public class Ranking
	{
		public int ID_;
		public string name_;
		/** 資産(万円)*/
		public long money_;

		/// <summary>
		/// 1レコード読み込み name|money
		/// </summary>
		public void Load(string txt)
		{
			MyConnection.SetStrStream(txt, "|");
			name_ = MyConnection.GetStrStreamStr();
			// The value is trimmed and parsed as long. An empty or non-numeric field throws
			// instead of becoming zero.
			money_ = long.Parse(MyConnection.GetStrStreamStr().Trim());
		}
	}
}
