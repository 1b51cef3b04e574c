/*
 * Estimates text width from a fixed size: each UTF-16 unit below 0x80 counts half the size, and
 * every other unit counts the full size.
 */
namespace bririlin.unity.ui
{
	/** フォント。半角は大きさの半分、全角は大きさ分の幅 */
	public class Font
	{
		private int size_ = 12;

		public Font()
		{
		}

		public int StringWidth(string str)
		{
			int width = 0;
			foreach (char c in str ?? string.Empty)
			{
				// Example at size 12: "ab" plus one CJK character gives 6 + 6 + 12 = 24, and a
				// null string gives 0.
				width += c < 0x80 ? this.size_ / 2 : this.size_;
			}
			return width;
		}

		public int GetHeight()
		{
			return this.size_;
		}

		public void SetSize(int size)
		{
			this.size_ = size;
		}
	}
}
