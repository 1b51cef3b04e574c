using mySystem.ui;

namespace script
{
	/// <summary>
	/// 会話データ（1ページずつ表示する）
	/// </summary>
	public class TalkData
	{
		public string[] talkList;

		/// <summary>
		/// 1レコード読み込み page|page|… ("\n"は改行、%sは送り文字列で置換)
		/// </summary>
		public void Load(string txt)
		{
			talkList = CanvasEx.Split(txt.Trim(), "|");
			for (int i = 0; i < talkList.Length; i++)
			{
				// The record holds a backslash and n as two characters; they become a real line
				// break here.
				talkList[i] = talkList[i].Replace("\\n", "\n");
			}
		}
	}
}
