/*
 * Holds one adoption rule of an editorial department, filled by Load from one '|' separated
 * record. List fields become int arrays through SerialEvent.ToList, and the judge table comes
 * through SerialEvent.ToScript.
 */
using mySystem.io;

namespace script
{
	/// <summary>
	/// 編集部の採用基準（判定の種類ごと）
	/// </summary>
	public class Adopt
	{
		/** 判定の種類の名前 0:投稿 1:持ち込み 2～4:親密度1～3の依頼読み切り*/
		public static string[] typeStrList = {"投稿", "登门投稿", "新人短篇", "短篇约稿", "人气短篇"};
		public int companyID_;
		public int type_;
		/** 締切日数*/
		public int deadLine_;
		/** 依頼の会話（talkList_の番号） [路線0～2, 3:共通]（[路線][0]<0なら共通を使う）*/
		public int[][] talkList_;
		/** 相性の良い読者層*/
		public int[] fanLayer_;
		/** 採用時の報酬 1:テーマ2:舞台3:企画*/
		public int[] bonusList_;
		/** 判定 {基本審査値に対する%, 稿料の上乗せ%} 上から特別・期待・合格・並・低*/
		public int[][] judge_;

		/// <summary>
		/// 1レコード読み込み companyID|type|deadLine|talk0|talk1|talk2|talkCommon|fanLayer|bonus|judge
		/// </summary>
		public void Load(string txt)
		{
			// Fields are pulled from MyConnection's string stream in record order, so the read
			// order here must match the record layout.
			MyConnection.SetStrStream(txt, "|");
			companyID_ = MyConnection.GetStrStreamInt();
			type_ = MyConnection.GetStrStreamInt();
			deadLine_ = MyConnection.GetStrStreamInt();
			talkList_ = new int[4][];
			for (int i = 0; i < talkList_.Length; i++)
			{
				talkList_[i] = SerialEvent.ToList(MyConnection.GetStrStreamStr());
			}
			fanLayer_ = SerialEvent.ToList(MyConnection.GetStrStreamStr());
			bonusList_ = SerialEvent.ToList(MyConnection.GetStrStreamStr());
			judge_ = SerialEvent.ToScript(MyConnection.GetStrStreamStr());
		}
	}
}
