using mySystem.ui;

namespace script
{
	/// <summary>
	/// 路線ごとの漫画の設定の名前
	/// </summary>
	public class ComicSetting
	{
		public string[] settingName;

		/// <summary>
		/// 1レコード（1路線）読み込み name|name|…
		/// </summary>
		public void Load(string txt)
		{
			// Trim removes surrounding whitespace such as a line end, so the first and last names
			// come out clean.
			settingName = CanvasEx.Split(txt.Trim(), "|");
		}
	}
}
