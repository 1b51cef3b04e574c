/*
 * Hands out Image objects by index under one base name: the first count are made up front, and any
 * other index is made on demand.
 */
using System.Collections.Generic;
using bririlin.unity.ui;

namespace mySystem.resource
{
	/** 画像の束。アートは同梱されないので、どの画像も空のプレースホルダー */
	public class ImageManager
	{
		private string name_;
		private Image[] images_;
		private Dictionary<int, Image> extra_ = new Dictionary<int, Image>();

		public ImageManager(string name, int count)
		{
			this.name_ = name;
			this.images_ = new Image[count];
			for (int i = 0; i < count; i++)
			{
				this.images_[i] = new Image(name + "_" + i);
			}
		}

		public Image GetImg(int index)
		{
			if (0 <= index && index < this.images_.Length)
			{
				return this.images_[index];
			}
			// An index outside the array gets an Image made on first use and cached in extra_, so
			// repeated calls return the same object.
			if (!this.extra_.ContainsKey(index))
			{
				this.extra_[index] = new Image(this.name_ + "_" + index);
			}
			return this.extra_[index];
		}

		public Image[] GetImg()
		{
			return this.images_;
		}
	}
}
