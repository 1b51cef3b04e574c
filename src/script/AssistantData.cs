/*
 * Holds one assistant's master record, filled by Load from a '|' separated line. The growing
 * params and their caps are parsed with SerialEvent.ToList.
 */
using mySystem.io;

namespace script
{
	/// <summary>
	/// アシスタントのデータ
	/// </summary>
	public class AssistantData
	{
		public string name;
		/** 能力（成長する）*/
		public int[] param_;
		/** 能力の上限*/
		public int[] maxParam;
		/** 月給(万円)*/
		public int pay_;
		/** 持っている企画ID (0:なし)*/
		public int havePlan_;
		public int headID;
		public int bodyID;
		public string introduce;

		/// <summary>
		/// 1レコード読み込み name|param|maxParam|pay|havePlan|headID|bodyID|introduce
		/// </summary>
		public void Load(string txt)
		{
			// Fields are read from MyConnection's string stream in record order, so any change to
			// the record layout must be mirrored here.
			MyConnection.SetStrStream(txt, "|");
			name = MyConnection.GetStrStreamStr();
			param_ = SerialEvent.ToList(MyConnection.GetStrStreamStr());
			maxParam = SerialEvent.ToList(MyConnection.GetStrStreamStr());
			pay_ = MyConnection.GetStrStreamInt();
			havePlan_ = MyConnection.GetStrStreamInt();
			headID = MyConnection.GetStrStreamInt();
			bodyID = MyConnection.GetStrStreamInt();
			introduce = MyConnection.GetStrStreamStr();
		}
	}
}
