/*
 * Loads a serial event record and interprets the shared script format, where text like "a,b;c,d"
 * becomes rows of ints whose first value is an opcode. TermAnalysis checks condition rows against
 * the comic, the player and the publisher, and MoveAnalysis applies result rows to them. Both turn
 * talk rows into EventWindow objects, taking text from a comma-separated replacement string
 * indexed by the row's numbers. Windows are appended to the caller's Vector, so the caller decides
 * when they are shown.
 */
using bririlin.unity.ui;
using java.lang;
using java.util;
using main;
using mySystem.io;
using mySystem.ui;
using resource;

namespace script
{
	/// <summary>
	/// 連載イベント（連載中に起こるスクリプト付きイベント）
	/// 条件スクリプト・結果スクリプトの解析もここで行う（編集部の大賞判定も同じ書式）
	/// </summary>
	public class SerialEvent
	{
		/** 条件：漫画の能力 {0, 能力番号(5=4つの平均), 下限} (param_/100で比較)*/
		public const int TERM_PARAM = 0;
		/** 条件：順位 {1, 順位, 回数} 連載順位がその順位以内だった回数*/
		public const int TERM_RANK = 1;
		/** 条件：連載話数 {2, 下限}*/
		public const int TERM_SERIAL = 2;
		/** 条件：所持金 {3, 下限(万円)}*/
		public const int TERM_MONEY = 3;
		/** 条件：編集部の親密度 {4, 下限}*/
		public const int TERM_CONFIDENCE = 4;
		/** 条件：固定ファン数 {5, 下限}*/
		public const int TERM_FAN = 5;
		/** 条件：確率 {6, パーセント}*/
		public const int TERM_RANDOM = 6;
		/** 条件：累計販売部数 {7, 下限}*/
		public const int TERM_SALE = 7;
		/** 条件：漫画の設定 {8, 0:設定1:テーマ2:舞台, ID}*/
		public const int TERM_SETTING = 8;
		/** 条件：連載イベント上昇値 {9, 0:商品化1:アニメ化2:映画化3:メディア4:海外, 下限}*/
		public const int TERM_EVENT_UP = 9;
		/** 条件：発行部数 {10, 下限(万部)}*/
		public const int TERM_CIRCULATION = 10;
		/** 条件：はい/いいえの確認 {20, 文字列番号} ダイアログを追加する（はい=回避しない）*/
		public const int TERM_ASK = 20;

		/** 結果：漫画の能力 {0, 能力番号(5=4つ全部), 値}*/
		public const int MOVE_PARAM = 0;
		/** 結果：所持金 {1, 値(万円)}*/
		public const int MOVE_MONEY = 1;
		/** 結果：固定ファン {2, 値}*/
		public const int MOVE_FAN = 2;
		/** 結果：編集部のweb年齢層 {3, 年齢層(-1=全部), 値}*/
		public const int MOVE_PUB_FAN = 3;
		/** 結果：親密度 {4, 値}*/
		public const int MOVE_CONFIDENCE = 4;
		/** 結果：販売レート {5, 値}*/
		public const int MOVE_SALE_RATE = 5;
		/** 結果：経験値 {6, 値}*/
		public const int MOVE_EXP = 6;
		/** 結果：連載イベント上昇値 {7, 番号, 値}*/
		public const int MOVE_EVENT_UP = 7;
		/** 結果：累計販売部数 {8, 値}*/
		public const int MOVE_SALE = 8;
		/** 結果：体力 {9, 値}*/
		public const int MOVE_STAMINA = 9;
		/** 結果：映画化（観客の数える大型イベント）{10}*/
		public const int MOVE_MOVIE = 10;
		/** 条件・結果共通：会話 {21, 0:主人公1:編集者, 最初の文字列番号, 数}*/
		public const int SCR_TALK = 21;

		/** 固定ファンの上限*/
		public const int FAN_MAX = 9999;
		/** web年齢層人数の上限*/
		public const int PUB_FAN_MAX = 999;

		public int ID_;
		/** 0:一度だけ 1:何度でも*/
		public int attribute_;
		/** 表示するウィンドウ（EventWindow）*/
		public Vector scrWindow_ = new Vector();
		/** 発生条件*/
		public int[][] termScr_;
		/// <summary>
		/// Each script is paired with the replacement string that its talk and ask rows index into.
		/// </summary>
		public string termRepParam_;
		public int[][] moveScr_;
		public string moveRepParam_;
		public int[][] evasionTermScr_;
		public string evasionRepParam_;
		public int[][] evasionMoveScr_;
		public string evasionMoveRepParam_;

		/// <summary>
		/// 1レコード読み込み
		/// attribute|term|termStr|evasionTerm|evasionStr|move|moveStr|evasionMove|evasionMoveStr
		/// </summary>
		public void Load(string txt)
		{
			// Fields are read in record order, which interleaves each script with its string and
			// puts the evasion condition before the result script.
			MyConnection.SetStrStream(txt, "|");
			attribute_ = MyConnection.GetStrStreamInt();
			termScr_ = ToScript(MyConnection.GetStrStreamStr());
			termRepParam_ = MyConnection.GetStrStreamStr();
			evasionTermScr_ = ToScript(MyConnection.GetStrStreamStr());
			evasionRepParam_ = MyConnection.GetStrStreamStr();
			moveScr_ = ToScript(MyConnection.GetStrStreamStr());
			moveRepParam_ = MyConnection.GetStrStreamStr();
			evasionMoveScr_ = ToScript(MyConnection.GetStrStreamStr());
			evasionMoveRepParam_ = MyConnection.GetStrStreamStr();
		}

		/// <summary>
		/// スクリプト文字列 "a,b,c;d,e" を行の配列にする
		/// </summary>
		public static int[][] ToScript(string txt)
		{
			if (txt == null || txt.Trim().Length == 0)
			{
				return new int[0][];
			}
			// Rows are split on ";" and each row is parsed by ToList, so "1,2;3,4" gives
			// {{1,2},{3,4}}; null or blank text gives an empty array, so callers can loop without
			// a null check.
			string[] rows = CanvasEx.Split(txt.Trim(), ";");
			int[][] ret = new int[rows.Length][];
			for (int i = 0; i < rows.Length; i++)
			{
				ret[i] = ToList(rows[i]);
			}
			return ret;
		}

		/// <summary>
		/// "a,b,c"（"a;b;c" も同じ）を数値の配列にする
		/// </summary>
		public static int[] ToList(string txt)
		{
			if (txt == null || txt.Trim().Length == 0)
			{
				return new int[0];
			}
			// Semicolons become commas first, so "1;2,3" flattens to {1,2,3}; each piece is
			// trimmed before parsing.
			string[] list = CanvasEx.Split(txt.Trim().Replace(';', ','), ",");
			int[] ret = new int[list.Length];
			for (int i = 0; i < list.Length; i++)
			{
				ret[i] = JInteger.ParseInt(list[i].Trim());
			}
			return ret;
		}

		/// <summary>
		/// 条件スクリプトを判定する。全部の行を満たせばtrue
		/// 満たした時だけ、会話・確認のウィンドウをwindowに追加する
		/// </summary>
		public static bool TermAnalysis(Vector window, int[][] term, string repParam, Comic com, Publisher pub)
		{
			AppData ap = AppData.GetInstance();
			Player player = ap.player;
			// Windows from passing rows are held here and handed over only after every row passes,
			// so a failed check leaves the caller's list untouched.
			Vector add = new Vector();
			string[] str = GetRepParam(repParam);
			for (int i = 0; i < term.Length; i++)
			{
				int[] t = term[i];
				bool ok = true;
				switch (t[0])
				{
				case TERM_PARAM:
					// Compares whole units, because GetComicParam divides the stored hundredths by
					// 100.
					ok = GetComicParam(com, t[1]) >= t[2];
					break;
				case TERM_RANK:
					ok = GetRankCount(com, t[1]) >= t[2];
					break;
				case TERM_SERIAL:
					ok = com.serialNum_ >= t[1];
					break;
				case TERM_MONEY:
					ok = player.haveMoney >= t[1];
					break;
				case TERM_CONFIDENCE:
					ok = pub.confidence_ >= t[1];
					break;
				case TERM_FAN:
					ok = player.playerFan_ >= t[1];
					break;
				case TERM_RANDOM:
					// Passes when the value from GetRandInt with bound 100 is below the
					// percentage; a new draw is made on every evaluation.
					ok = CanvasEx.GetRandInt(Canvas.GetInstance(), 100) < t[1];
					break;
				case TERM_SALE:
					ok = com.comicSaleAllNum_ >= t[1];
					break;
				case TERM_SETTING:
					ok = com.setting_[t[1]] == t[2];
					break;
				case TERM_EVENT_UP:
					ok = player.serialEventUp_[t[1]] >= t[2];
					break;
				case TERM_CIRCULATION:
					ok = pub.GetCirculation() >= t[1];
					break;
				// Ask and talk rows leave ok true and only queue a window.
				case TERM_ASK:
					add.AddElement(EventWindow.CreateDialogWindow(-1, str[t[1]], 1));
					break;
				case SCR_TALK:
					add.AddElement(CreateTalk(t, str, com, pub));
					break;
				}
				// The first failing row returns false at once, so later rows, including their
				// random draws, are not evaluated.
				if (!ok)
				{
					return false;
				}
			}
			for (int i = 0; i < add.Size(); i++)
			{
				window.AddElement(add.ElementAt(i));
			}
			return true;
		}

		/// <summary>
		/// 結果スクリプトを実行する。会話などのウィンドウはwindowに追加する
		/// evasion:回避した結果（回避したことをポップアップで知らせる）
		/// </summary>
		public static void MoveAnalysis(Vector window, int[][] move, string repParam, Comic com, Publisher pub, bool evasion)
		{
			AppData ap = AppData.GetInstance();
			Player player = ap.player;
			string[] str = GetRepParam(repParam);
			if (evasion)
			{
				// The evasion popup is queued through AppData before any result row runs.
				ap.AddPopup(EventWindow.CreatePopUpMessage(-1, player.headID_, player.bodyID_, "事件回避了", 0, 1));
			}
			for (int i = 0; i < move.Length; i++)
			{
				int[] m = move[i];
				switch (m[0])
				{
				case MOVE_PARAM:
					// Index 5 selects all four params, and the amount is scaled by 100 to match
					// the stored hundredths; e.g. {0,5,-3} subtracts 300 from each, floored at 0.
					for (int k = 0; k < 4; k++)
					{
						if (m[1] == k || m[1] == 5)
						{
							com.param_[k] = AppData.ClampMin(com.param_[k] + m[2] * 100, 0);
						}
					}
					break;
				case MOVE_MONEY:
					player.haveMoney += m[1];
					break;
				case MOVE_FAN:
					player.playerFan_ = AppData.Clamp(player.playerFan_ + m[1], 0, FAN_MAX);
					break;
				case MOVE_PUB_FAN:
					for (int k = 0; k < pub.fanLayer_.Length; k++)
					{
						// A negative layer number changes every age layer; each count stays within
						// 0..PUB_FAN_MAX.
						if (m[1] == k || m[1] < 0)
						{
							pub.fanLayer_[k][1] = AppData.Clamp(pub.fanLayer_[k][1] + m[2], 0, PUB_FAN_MAX);
						}
					}
					break;
				case MOVE_CONFIDENCE:
					int before = pub.confidence_;
					// Confidence stays within 1..5, and a window is added only if the value
					// actually moved; e.g. at 5, adding +2 leaves it at 5 and adds nothing.
					pub.confidence_ = AppData.Clamp(pub.confidence_ + m[1], 1, 5);
					if (before < pub.confidence_)
					{
						window.AddElement(EventWindow.CreateConfidenceChange(-1, pub, 1));
					}
					if (pub.confidence_ < before)
					{
						window.AddElement(EventWindow.CreateConfidenceChange(-1, pub, 2));
					}
					break;
				case MOVE_SALE_RATE:
					com.comicSaleRate_ = AppData.ClampMin(com.comicSaleRate_ + m[1], 0);
					break;
				case MOVE_EXP:
					player.stateList[13] += m[1];
					window.AddElement(EventWindow.CreateGetExp(-1, m[1], string.Empty));
					break;
				case MOVE_EVENT_UP:
					player.serialEventUp_[m[1]] += m[2];
					break;
				case MOVE_SALE:
					com.comicSaleAllNum_ += m[1];
					break;
				case MOVE_STAMINA:
					// Stamina is scaled by 10, so {9,3} adds 30, and it is floored at 0.
					player.physicalPoint_ = AppData.ClampMin(player.physicalPoint_ + m[1] * 10, 0);
					break;
				case MOVE_MOVIE:
					window.AddElement(EventWindow.CreateBigEvent(-1, 1, com, pub));
					break;
				case SCR_TALK:
					window.AddElement(CreateTalk(m, str, com, pub));
					break;
				}
			}
		}

		//***************************************非公開メソッド***************************************

		/// <summary>
		/// 置換文字列（","区切り、"\n"は改行）
		/// </summary>
		private static string[] GetRepParam(string repParam)
		{
			if (repParam == null || repParam.Length == 0)
			{
				return new string[0];
			}
			// Entries are split on ",", so a replacement string cannot hold a comma; a literal
			// backslash-n becomes a newline.
			string[] ret = CanvasEx.Split(repParam, ",");
			for (int i = 0; i < ret.Length; i++)
			{
				ret[i] = ret[i].Replace("\\n", "\n");
			}
			return ret;
		}

		/// <summary>
		/// 会話ウィンドウ {21, 話者, 最初の文字列番号, 数}
		/// 文中の%sは漫画名、編集部名、主人公名の順に置き換わる
		/// </summary>
		private static EventWindow CreateTalk(int[] scr, string[] str, Comic com, Publisher pub)
		{
			Player player = AppData.GetInstance().player;
			// Takes scr[3] consecutive strings starting at scr[2]; e.g. {21,1,4,2} shows str[4]
			// and str[5], spoken by the editor.
			string[] talk = new string[scr[3]];
			for (int i = 0; i < talk.Length; i++)
			{
				talk[i] = str[scr[2] + i];
			}
			// Comic name, publisher name and player full name are joined with tabs in the order
			// the text's %s placeholders are filled.
			string feed = com.name_ + "\t" + pub.name + "\t" + player.GetFullName();
			if (scr[1] == 1)
			{
				return EventWindow.CreateTalkWindow(-1, pub.headID_, pub.bodyID_, pub.GetName(), talk, feed);
			}
			return EventWindow.CreateTalkWindow(-1, player.headID_, player.bodyID_, player.GetFullName(), talk, feed);
		}

		/// <summary>
		/// 漫画の能力 (5:4つの平均)
		/// </summary>
		private static int GetComicParam(Comic com, int index)
		{
			if (index != 5)
			{
				// Integer division drops each fraction before averaging; e.g.
				// {1050,2099,3000,4000} gives 10+20+30+40 = 100, and 100/4 = 25.
				return com.param_[index] / 100;
			}
			int sum = 0;
			for (int i = 0; i < 4; i++)
			{
				sum += com.param_[i] / 100;
			}
			return sum / 4;
		}

		/// <summary>
		/// 連載順位がrank以内だった回数
		/// </summary>
		private static int GetRankCount(Comic com, int rank)
		{
			int ret = 0;
			for (int i = 0; i < com.rankHistory.Size(); i++)
			{
				// Counts history entries whose first value is at most rank, so a lower number is a
				// better placing; e.g. ranks {1,3,2} with rank 2 give 2.
				if (((int[])com.rankHistory.ElementAt(i))[0] <= rank)
				{
					ret++;
				}
			}
			return ret;
		}
	}
}
