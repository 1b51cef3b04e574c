using bririlin.unity.ui;

namespace bririlin.unity.graphics
{
	/** オフスクリーンに描く処理。描いたら true */
	public delegate bool OffscreenRenderer(Graphics g, Offscreen offscreen);
}
