/*
 * Base for screens: subclasses override Process and Draw, whose default clears the game area to
 * black. Touch areas are added through AddTouchListEx, passed to GameView by AttachTouchList and
 * dropped by ResetTouchList.
 */
using System.Collections.Generic;
using bririlin.unity.surface;
using bririlin.unity.ui;
using surface;

namespace mySystem.ui
{
	/** フォーム（画面）の基底：一フレームの処理と描画、フォームのタッチ領域 */
	public class MyFormBase : TouchValueAccessor
	{
		/** フォームが登録したタッチ領域 {type, x, y, w, h, id} と付加情報 */
		private List<int[]> touchList_ = new List<int[]>();
		/// <summary>
		/// Kept index for index with touchList_; both lists are added to and cleared together.
		/// </summary>
		private List<TouchOption> touchOption_ = new List<TouchOption>();

		/** 一フレームの処理 */
		public virtual void Process()
		{
		}

		/** 描画：画面を消す */
		public virtual void Draw(Graphics g)
		{
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			g.FillRect(0, 0, GameView.GetInstance().GetGameWidth(), GameView.GetInstance().GetGameHeight());
		}

		public void AddTouchListEx(int type, int x, int y, int w, int h, int id, TouchOption option)
		{
			this.touchList_.Add(new int[] { type, x, y, w, h, id });
			this.touchOption_.Add(option);
		}

		/** 登録した領域を g の原点で画面に付ける */
		public void AttachTouchList(Graphics g)
		{
			for (int i = 0; i < this.touchList_.Count; i++)
			{
				int[] t = this.touchList_[i];
				GameView.AddTouch(g, t[0], t[1], t[2], t[3], t[4], t[5], this.touchOption_[i]);
			}
		}

		public void ResetTouchList()
		{
			this.touchList_.Clear();
			this.touchOption_.Clear();
		}

		public virtual int GetTouchValue(int type, int index)
		{
			return 0;
		}

		/** 種類 1 はキー 1<<value を押す */
		public virtual void SetTouchValue(int type, int value)
		{
			// -65536 masks the upper 16 bits, so any type from 0x10000 to 0x1FFFF matches; e.g.
			// value 3 clicks key bit 8.
			if ((type & -65536) == 65536)
			{
				Canvas.GetInstance().KeyClick(1 << value);
			}
		}
	}
}
