/*
 * Describes an image by its name and size only. The one-argument constructor gives 240 by 240, and
 * Graphics records the name whenever the image is drawn.
 */
namespace bririlin.unity.ui
{
	/** 画像。アートは同梱されないので、決まった大きさの空のプレースホルダー */
	public class Image
	{
		public const int PLACEHOLDER_SIZE = 240;

		private string name_;
		private int width_;
		private int height_;

		public Image(string name) : this(name, PLACEHOLDER_SIZE, PLACEHOLDER_SIZE)
		{
		}

		public Image(string name, int width, int height)
		{
			this.name_ = name;
			this.width_ = width;
			this.height_ = height;
		}

		public int GetWidth()
		{
			return this.width_;
		}

		public int GetHeight()
		{
			return this.height_;
		}

		public string GetName()
		{
			return this.name_;
		}

		/// <summary>
		/// Does nothing; the object holds no resources to release.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
