/*
 * Holds one discovery script and runs it. Each row {command, ID, chance} is rolled on its own, and
 * rows that unlock something flip the matching player flag from 1 to 0. ExeScript returns only new
 * discoveries, so an item that is already open is skipped on later runs.
 */
using bririlin.unity.ui;
using java.util;
using main;
using mySystem.io;
using mySystem.ui;
using resource;

namespace script
{
	/// <summary>
	/// 新発見スクリプト
	/// </summary>
	public class FindData
	{
		/** 命令 3:行動 4:企画 5:出版社 6:設定 7:テーマ 8:舞台 9:助手 10:外出*/
		public static string[] commandListStr = {"", "", "", "行动", "计划", "出版社", "设定", "主题", "舞台", "助手", "外出"};
		public string name_;
		/** {命令, ID, 確率%}*/
		public int[][] script_;

		/// <summary>
		/// 1レコード読み込み name|script
		/// </summary>
		public void Load(string txt)
		{
			MyConnection.SetStrStream(txt, "|");
			name_ = MyConnection.GetStrStreamStr();
			script_ = SerialEvent.ToScript(MyConnection.GetStrStreamStr());
		}

		/// <summary>
		/// スクリプトを実行して、新しく見つかったもの {命令, ID} のVectorを返す
		/// 企画・出版社・テーマ・舞台・助手は主人公の開放フラグを0（開放）にする
		/// </summary>
		public Vector ExeScript()
		{
			Player player = AppData.GetInstance().player;
			Vector ret = new Vector();
			for (int i = 0; i < script_.Length; i++)
			{
				int[] s = script_[i];
				// A row passes only when its chance exceeds the roll: chance 30 passes for rolls
				// below 30, and chance 0 never passes.
				if (s[2] <= CanvasEx.GetRandInt(Canvas.GetInstance(), 100))
				{
					continue;
				}
				int[] open = null;
				if (s[0] == 4)
				{
					open = player.openPlan_;
				}
				if (s[0] == 5)
				{
					open = player.openCompany_;
				}
				if (s[0] == 7)
				{
					open = player.comicTheme_;
				}
				if (s[0] == 8)
				{
					open = player.comicStage_;
				}
				if (s[0] == 9)
				{
					open = player.openAssi_;
				}
				// Commands with no flag array, such as 3, 6 and 10, are returned whenever their
				// roll passes.
				if (open != null)
				{
					if (open[s[1]] == 0)
					{
						continue;
					}
					open[s[1]] = 0;
				}
				ret.AddElement(new int[] {s[0], s[1]});
			}
			return ret;
		}
	}
}
