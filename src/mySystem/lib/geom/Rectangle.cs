/*
 * Stores a rectangle as its top-left x and y plus width and height; the constructor just calls
 * Set.
 */
namespace mySystem.lib.geom
{
	// 矩形（左上の座標と幅・高さ）
	public class Rectangle
	{
		public int x;
		public int y;
		public int w;
		public int h;

		public Rectangle(int x, int y, int w, int h)
		{
			Set(x, y, w, h);
		}

		public void Set(int x, int y, int w, int h)
		{
			this.x = x;
			this.y = y;
			this.w = w;
			this.h = h;
		}
	}
}
