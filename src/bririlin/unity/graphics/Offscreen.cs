/*
 * Wraps one drawing layer. The first read of Image runs the layout callback and the static
 * renderer once. Every read runs the per-frame renderer. All of them draw into a Graphics whose
 * recorded primitives carry the "[offscreen] " prefix, and the renderers' return values are
 * ignored.
 */
using bririlin.unity.ui;

namespace bririlin.unity.graphics
{
	/**
		オフスクリーン（GameScene がフィールドを描き、拡大縮小して貼る層）。
		Image を取り出すたびに描画処理を呼び、その層の絵を作り直す。
	*/
	public class Offscreen
	{
		private OffscreenRenderer render_;
		private OffscreenRenderer staticRender_;
		private OffscreenLayout layout_;
		private Graphics g_ = new Graphics("[offscreen] ");
		private Image image_ = new Image("offscreen");
		/// <summary>
		/// Becomes true on the first Image read even when both one-time callbacks are null, so
		/// those callbacks never run on a later read.
		/// </summary>
		private bool laidOut_;

		public static Offscreen CreateOffscreen(OffscreenRenderer render, OffscreenRenderer staticRender, OffscreenLayout layout, int flags)
		{
			Offscreen offscreen = new Offscreen();
			offscreen.render_ = render;
			offscreen.staticRender_ = staticRender;
			offscreen.layout_ = layout;
			return offscreen;
		}

		public Image Image
		{
			get
			{
				if (!this.laidOut_ && this.layout_ != null)
				{
					this.layout_(this);
				}
				if (!this.laidOut_ && this.staticRender_ != null)
				{
					this.staticRender_(this.g_, this);
				}
				this.laidOut_ = true;
				if (this.render_ != null)
				{
					this.render_(this.g_, this);
				}
				return this.image_;
			}
		}

		/// <summary>
		/// Covers 0,0 to the image size in the offscreen Graphics, and leaves that Graphics' color
		/// set to color afterwards.
		/// </summary>
		public void Clear(int color)
		{
			this.g_.SetColor(color);
			this.g_.FillRect(0, 0, this.image_.GetWidth(), this.image_.GetHeight());
		}
	}
}
