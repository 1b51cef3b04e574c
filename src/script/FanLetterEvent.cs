/*
 * Builds a fan-letter event for one comic in two steps. The constructor picks a reader group from
 * the comic's theme or stage, works out the fan and experience gains, and queues the letter's talk
 * windows. ExecuteBonus later applies those gains to the player and appends windows that report
 * them. The type index 0 to 2 selects rows in letterStr, fanRate and expList, so all three tables
 * need one entry per type.
 */
using bririlin.unity.ui;
using java.util;
using main;
using mySystem.ui;
using resource;

namespace script
{
	/// <summary>
	/// ファンレターイベント
	/// </summary>
	public class FanLetterEvent
	{
		/** 種類ごとの手紙 0:読み切り 1:連載 2:単行本*/
		private static readonly string[][] letterStr = new string[][] {
			new string[] {"读了「{0}」\n非常有趣！", "期待老师的下一部作品！"},
			new string[] {"每周都期待着\n「{0}」的连载", "请一直连载下去吧！"},
			new string[] {"「{0}」的单行本\n买到了！", "会一直支持老师的！"}};
		/** 種類ごとの固定ファン増加率(編集部の読者数に対する%)*/
		private static readonly int[] fanRate = {2, 3, 5};
		/** 種類ごとの経験値*/
		private static readonly int[] expList = {3, 5, 8};

		/** 表示するウィンドウ（EventWindow）*/
		public Vector scrWindow_;
		/** 手紙をくれた読者層*/
		public int fanLayer_;
		/** 固定ファンの増加*/
		public int addFan_;
		/** 経験値*/
		public int addExp_;

		/// <summary>
		/// ファンレターを作る（手紙の会話まで）
		/// </summary>
		public FanLetterEvent(int type, Comic com, Publisher pub)
		{
			AppData ap = AppData.GetInstance();
			Player player = ap.player;
			fanLayer_ = ap.comTheme_[com.setting_[1]].goodFan_;
			// A random draw can switch the reader group from the theme's favored fans to the
			// stage's.
			if (CanvasEx.GetRandInt(Canvas.GetInstance(), 2) == 0)
			{
				fanLayer_ = ap.comStage_[com.setting_[2]].goodFan_;
			}
			// One fan is always added on top of the rate: 4000 readers at the 3% serial rate give
			// 1 + 120 = 121.
			addFan_ = 1 + pub.GetFanAllNum() * fanRate[type] / 100;
			addExp_ = expList[type];
			scrWindow_ = new Vector();
			scrWindow_.AddElement(EventWindow.CreateTalkWindow(-1, player.headID_, player.bodyID_, player.GetFullName(),
				new string[] {"有粉丝来信了！\n是" + Publisher.fanListStr[fanLayer_] + "的读者"}, string.Empty));
			string[] letter = new string[letterStr[type].Length];
			for (int i = 0; i < letter.Length; i++)
			{
				letter[i] = letterStr[type][i].Replace("{0}", com.name_);
			}
			scrWindow_.AddElement(EventWindow.CreateTalkWindow(-1, player.headID_, player.bodyID_, "粉丝来信", letter, string.Empty));
		}

		/// <summary>
		/// ボーナス（固定ファンと経験値）を加えて、その知らせを追加する
		/// </summary>
		public void ExecuteBonus()
		{
			Player player = AppData.GetInstance().player;
			// The new fan count is clamped between 0 and SerialEvent.FAN_MAX before it is stored.
			player.playerFan_ = AppData.Clamp(player.playerFan_ + addFan_, 0, SerialEvent.FAN_MAX);
			player.stateList[13] += addExp_;
			scrWindow_.AddElement(EventWindow.CreateTalkWindow(-1, player.headID_, player.bodyID_, player.GetFullName(),
				new string[] {"固定粉丝增加了" + addFan_ + "人"}, string.Empty));
			scrWindow_.AddElement(EventWindow.CreateGetExp(-1, addExp_, "粉丝来信…"));
		}
	}
}
