/*
 * Carries extra data for a touch area. Each Create overload sets only the fields it takes and
 * leaves the rest at zero. Margin can then be chained onto the result.
 */
namespace bririlin.unity.surface
{
	/** タッチ領域の付加情報（動作の種類、スクロールの総数と表示数、当たり判定の余白） */
	public class TouchOption
	{
		public int option_;
		public int total_;
		public int view_;
		public int id_;
		public int[] margin_ = new int[4];

		public static TouchOption Create()
		{
			return new TouchOption();
		}

		public static TouchOption Create(int option)
		{
			TouchOption o = new TouchOption();
			o.option_ = option;
			return o;
		}

		public static TouchOption Create(int total, int view)
		{
			TouchOption o = new TouchOption();
			o.total_ = total;
			o.view_ = view;
			return o;
		}

		public static TouchOption Create(int total, int view, int id)
		{
			TouchOption o = Create(total, view);
			o.id_ = id;
			return o;
		}

		/** 当たり判定を上下左右に広げる */
		public TouchOption Margin(int left, int right, int top, int bottom)
		{
			// Replaces the array rather than editing it, storing the order left, right, top,
			// bottom, and returns the same object so calls can be chained.
			this.margin_ = new int[] { left, right, top, bottom };
			return this;
		}
	}
}
