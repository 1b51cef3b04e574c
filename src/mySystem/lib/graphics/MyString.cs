/*
 * Reveals dialogue text one page of maxLine lines at a time. Progress is kept in sixteenths of a
 * character so that speed can be fractional. Process advances it each frame, and DrawString turns
 * it back into whole characters spread over the page's lines in order.
 */
using bririlin.unity.ui;
using mySystem.ui;

namespace mySystem.lib.graphics
{
	//*****************************************************
	//・会話文を 1 文字ずつ表示するクラス
	//  maxLine 行ずつのページに分け、speed/16 文字ずつ毎フレーム出す（16 で 1 フレーム 1 文字）。
	//  Process の戻り値：0 表示中、1 ページを出し切って待ち、2 最後のページで next が来た（終了）
	//*****************************************************
	public class MyString
	{
		private const int LINE_HEIGHT = 15;	// 行の間隔

		public int state_;				// 0 表示中、1 出し切って待ち

		private string[] lines_;		// 全行
		private int speed_;				// 16 フレームで出す文字数
		private int maxLine_;			// 1 ページの行数
		private int mode_;				// 0 1 文字ずつ、それ以外は一度に出す
		private int page_;				// 今のページの先頭行
		private int progress_;			// 出した文字数 ×16

		public MyString(string[] lines, int speed, int maxLine, int mode)
			: this(lines, speed, maxLine, mode, 0)
		{
		}

		// option は元の表示オプション（ここでは使わない）
		public MyString(string[] lines, int speed, int maxLine, int mode, int option)
		{
			lines_ = lines ?? new string[0];
			speed_ = speed;
			// Zero or less makes the whole text one page.
			maxLine_ = maxLine <= 0 ? lines_.Length : maxLine;
			mode_ = mode;
			page_ = 0;
			progress_ = 0;
			state_ = 0;
			if (mode_ != 0) {
				ShowAll();
			}
		}

		// skip/fast/next（表示中の next）で今のページを出し切る。
		// 出し切った後の next で次のページへ（0 を返す）、最後のページなら 2 を返す
		public int Process(bool skip, bool fast, bool next)
		{
			if (state_ == 1) {
				if (!next) {
					return 1;
				}
				// e.g. 7 lines with maxLine 3 give pages starting at 0, 3 and 6; after the page at
				// 6, a next returns 2.
				if (page_ + maxLine_ < lines_.Length) {
					page_ += maxLine_;
					progress_ = 0;
					state_ = 0;
					// In instant mode the new page appears whole and 1 is returned at once.
					if (mode_ != 0) {
						ShowAll();
						return 1;
					}
					return 0;
				}
				return 2;
			}
			if (skip || fast || next) {
				ShowAll();
			}
			else {
				// A speed of zero or less falls back to 16; e.g. speed 8 fills a 10-character page
				// (160) after 20 frames.
				progress_ += speed_ <= 0 ? 16 : speed_;
				if (progress_ >= PageLength() * 16) {
					ShowAll();
				}
			}
			return state_;
		}

		// 今のページの出した分を 1 行 15px で描く
		public void DrawString(Graphics g, int x, int y, int anchor)
		{
			// e.g. progress 80 is 5 characters; over "abc" and "defg" it draws "abc" then "de".
			int rest = progress_ / 16;
			int end = PageEnd();
			for (int i = page_; i < end && 0 < rest; i++) {
				string s = lines_[i] ?? "";
				if (rest < s.Length) {
					s = s.Substring(0, rest);
				}
				rest -= s.Length;
				GraphicsEx.DrawStringEx(g, s, x, y + (i - page_) * LINE_HEIGHT, anchor);
			}
		}

		private void ShowAll()
		{
			progress_ = PageLength() * 16;
			state_ = 1;
		}

		private int PageEnd()
		{
			int end = page_ + maxLine_;
			return end < lines_.Length ? end : lines_.Length;
		}

		private int PageLength()
		{
			int n = 0;
			for (int i = page_; i < PageEnd(); i++) {
				n += lines_[i] == null ? 0 : lines_[i].Length;
			}
			return n;
		}
	}
}
