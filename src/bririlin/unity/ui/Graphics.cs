/*
 * Keeps the drawing state itself (color, origin, clips, font and render mode) and turns each
 * primitive into one line of text, which goes to ScreenRecorder.Add with the layer prefix.
 * Positions get the origin added, and primitives that miss the clip rectangles are dropped rather
 * than recorded. Text width and anchoring come from Font.StringWidth. DrawString2 splits
 * color-tagged text into runs that go through DrawString.
 */
using UnityEngine;

namespace bririlin.unity.ui
{
	/**
		DoJa 風の描画クラス。色・原点・クリップ・フォント・描画モードは自分で持ち、
		プリミティブはレンダラー（UnityEngine.ScreenRecorder の代役）に渡す。
	*/
	public class Graphics
	{
		private string layer_;
		/// <summary>
		/// Packed as alpha, red, green, blue, one byte each; the default is opaque black,
		/// 0xFF000000.
		/// </summary>
		private int color_ = GetColorOfRGB(0, 0, 0);
		private int originX_;
		private int originY_;
		private bool clipEnable_;
		/// <summary>
		/// Stored as absolute {x, y, w, h} and consulted only while clipEnable_ is true.
		/// </summary>
		private int[] clip_;
		/// <summary>
		/// Tested only by DrawImage and DrawScaledImage, whether or not clipping is enabled.
		/// </summary>
		private int[] imageClip_;
		private Font font_ = new Font();
		/// <summary>
		/// Holds {op, src, dst}; when op is 0, the recorded primitives carry no mode text.
		/// </summary>
		private int[] renderMode_ = { 0, 255, 255 };

		public Graphics() : this(string.Empty)
		{
		}

		/** layer は記録するプリミティブの前に付ける名前（オフスクリーン用） */
		public Graphics(string layer)
		{
			this.layer_ = layer;
		}

		public static int GetColorOfRGB(int r, int g, int b)
		{
			return GetColorOfRGB(r, g, b, 255);
		}

		public static int GetColorOfRGB(int r, int g, int b, int a)
		{
			// Example: (255, 128, 0) gives 0xFFFF8000. Each channel is masked to 8 bits, so a
			// value of 256 becomes 0.
			return ((a & 0xFF) << 24) | ((r & 0xFF) << 16) | ((g & 0xFF) << 8) | (b & 0xFF);
		}

		public int GetOriginX()
		{
			return this.originX_;
		}

		public int GetOriginY()
		{
			return this.originY_;
		}

		public void SetOrigin(int x, int y)
		{
			this.originX_ = x;
			this.originY_ = y;
		}

		public void SetColor(int color)
		{
			this.color_ = color;
		}

		public void SetColor(int r, int g, int b)
		{
			this.color_ = GetColorOfRGB(r, g, b);
		}

		public Font GetFont()
		{
			return this.font_;
		}

		public Font GetFont(string name)
		{
			return this.font_;
		}

		public void SetFont(Font font)
		{
			this.font_ = font;
		}

		public void SetRenderMode()
		{
			this.renderMode_ = new int[] { 0, 255, 255 };
		}

		public void SetRenderMode(int op, int src, int dst)
		{
			this.renderMode_ = new int[] { op, src, dst };
		}

		public void SetClipEnable(bool enable)
		{
			this.clipEnable_ = enable;
		}

		public void SetClip(int x, int y, int w, int h)
		{
			// The origin is added when the clip is set, so a later SetOrigin does not move an
			// existing clip.
			this.clip_ = new int[] { x + this.originX_, y + this.originY_, w, h };
		}

		public void ClearClip()
		{
			this.clip_ = null;
		}

		public void SetImageClip(int x, int y, int w, int h)
		{
			this.imageClip_ = new int[] { x + this.originX_, y + this.originY_, w, h };
		}

		public void ClearImageClip()
		{
			this.imageClip_ = null;
		}

		public void DrawString(string str, float x, float y)
		{
			this.DrawString(str, x, y, 1);
		}

		public void DrawString(string str, float x, float y, int anchor)
		{
			this.Text("string", str, x, y, anchor);
		}

		public void DrawString2(string str, float x, float y)
		{
			this.DrawString2(str, x, y, 1);
		}

		/** 色タグ付きの文字列を描く：<co=RRGGBB>…</co> の間はその色 */
		public void DrawString2(string str, float x, float y, int anchor)
		{
			// The tag-free text is used only to measure the whole width for anchoring.
			string plain = System.Text.RegularExpressions.Regex.Replace(str, "<co=[0-9a-fA-F]{6}>|</co>", string.Empty);
			int w = this.font_.StringWidth(plain);
			// Example: width 60 with anchor 2 at x 100 starts at 70; w / 2 is integer division
			// before the float subtraction.
			float left = (anchor & 2) != 0 ? x - w / 2 : (anchor & 4) != 0 ? x - w : x;
			int color = this.color_;
			// Splitting on a capturing group keeps the tags as items of their own; the empty
			// strings between adjacent tags are skipped by the length test below.
			foreach (string part in System.Text.RegularExpressions.Regex.Split(str, "(<co=[0-9a-fA-F]{6}>|</co>)"))
			{
				if (part.StartsWith("<co="))
				{
					// The six characters after "<co=" are read as hex pairs for red, green and
					// blue, and alpha becomes 255.
					this.color_ = GetColorOfRGB(System.Convert.ToInt32(part.Substring(4, 2), 16), System.Convert.ToInt32(part.Substring(6, 2), 16), System.Convert.ToInt32(part.Substring(8, 2), 16));
				}
				else if (part == "</co>")
				{
					// A closing tag returns to the color in effect before this call, not to an
					// enclosing tag's color.
					this.color_ = color;
				}
				else if (part.Length > 0)
				{
					// Each run is drawn left-anchored at the running x, and Text adds the origin.
					this.DrawString(part, left, y, 1);
					left += this.font_.StringWidth(part);
				}
			}
			// Restoring here keeps an unclosed tag from changing the color for later drawing.
			this.color_ = color;
		}

		public void DrawStringBold(string str, float x, float y, int color)
		{
			this.DrawStringBold(str, x, y, color, 1);
		}

		/** 縁取り文字：color が縁、現在の色が文字 */
		public void DrawStringBold(string str, float x, float y, int color, int anchor)
		{
			// Records the kind as "bold #RRGGBB" with the outline color; the text itself uses the
			// current color.
			this.Text("bold " + Hex(color), str, x, y, anchor);
		}

		public void DrawImage(Image img, float x, float y, int u, int v, int w, int h)
		{
			int ax = (int)x + this.originX_;
			int ay = (int)y + this.originY_;
			// Visibility is tested with the source rectangle's size placed at the destination.
			if (this.Visible(ax, ay, w, h, this.imageClip_))
			{
				this.Emit("image " + img.GetName() + " at " + ax + "," + ay + " src " + u + "," + v + "," + w + "," + h + this.Mode());
			}
		}

		public void DrawScaledImage(Image img, float x, float y, float w, float h, int sx, int sy, int sw, int sh)
		{
			int ax = (int)x + this.originX_;
			int ay = (int)y + this.originY_;
			if (this.Visible(ax, ay, (int)w, (int)h, this.imageClip_))
			{
				this.Emit("image " + img.GetName() + " at " + ax + "," + ay + " size " + (int)w + "," + (int)h + " src " + sx + "," + sy + "," + sw + "," + sh + this.Mode());
			}
		}

		public void DrawRect(int x, int y, int w, int h)
		{
			this.Shape("rect", x, y, w, h);
		}

		public void FillRect(int x, int y, int w, int h)
		{
			this.Shape("fill", x, y, w, h);
		}

		public void DrawLine(int x1, int y1, int x2, int y2)
		{
			int ax = System.Math.Min(x1, x2) + this.originX_;
			int ay = System.Math.Min(y1, y2) + this.originY_;
			// The bounding box adds 1 to each side so straight lines still have area; (5,5) to
			// (5,9) gives a 1 by 5 box.
			if (this.Visible(ax, ay, System.Math.Abs(x2 - x1) + 1, System.Math.Abs(y2 - y1) + 1, null))
			{
				this.Emit("line " + (x1 + this.originX_) + "," + (y1 + this.originY_) + " to " + (x2 + this.originX_) + "," + (y2 + this.originY_) + " " + Hex(this.color_));
			}
		}

		public void DrawArc(int x, int y, int w, int h, int startAngle, int arcAngle)
		{
			this.Shape("arc " + startAngle + "+" + arcAngle, x, y, w, h);
		}

		private void Shape(string kind, int x, int y, int w, int h)
		{
			int ax = x + this.originX_;
			int ay = y + this.originY_;
			if (this.Visible(ax, ay, w, h, null))
			{
				// Each record holds the kind, the absolute x, y, w, h, the color in hex and any
				// mode text.
				this.Emit(kind + " " + ax + "," + ay + "," + w + "," + h + " " + Hex(this.color_) + this.Mode());
			}
		}

		private void Text(string kind, string str, float x, float y, int anchor)
		{
			int ax = (int)x + this.originX_;
			int ay = (int)y + this.originY_;
			int w = this.font_.StringWidth(str);
			// Anchor bit 2 centers the text on x, bit 4 right-aligns it, and anything else draws
			// from x. Example with origin 0: width 36 at x 100 with anchor 2 starts at 82.
			if ((anchor & 2) != 0)
			{
				ax -= w / 2;
			}
			else if ((anchor & 4) != 0)
			{
				ax -= w;
			}
			// The text height is taken to be the font size.
			if (this.Visible(ax, ay, w, this.font_.GetHeight(), null))
			{
				this.Emit(kind + " \"" + str + "\" at " + ax + "," + ay + " " + Hex(this.color_));
			}
		}

		/** クリップ範囲に少しでも入っているか */
		private bool Visible(int x, int y, int w, int h, int[] extra)
		{
			// The general clip applies only when enabled and set, and the extra rectangle must
			// also overlap when one is given.
			if (this.clipEnable_ && this.clip_ != null && !Overlap(x, y, w, h, this.clip_))
			{
				return false;
			}
			return extra == null || Overlap(x, y, w, h, extra);
		}

		private static bool Overlap(int x, int y, int w, int h, int[] r)
		{
			// Uses half-open edges, so rectangles that only touch do not overlap, and a zero or
			// negative width or height never overlaps.
			return r[0] < x + w && x < r[0] + r[2] && r[1] < y + h && y < r[1] + r[3];
		}

		private string Mode()
		{
			// Mode text is added only for a nonzero op, giving " mode op,src,dst".
			return this.renderMode_[0] == 0 ? string.Empty : " mode " + this.renderMode_[0] + "," + this.renderMode_[1] + "," + this.renderMode_[2];
		}

		private void Emit(string primitive)
		{
			// Each visible primitive becomes one record, prefixed with the layer name.
			ScreenRecorder.Add(this.layer_ + primitive);
		}

		private static string Hex(int color)
		{
			// Alpha is dropped: 0xFFFF8000 becomes "#FF8000".
			return "#" + (color & 0xFFFFFF).ToString("X6");
		}
	}
}
