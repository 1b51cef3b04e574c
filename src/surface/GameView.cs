/*
 * Keeps the touch regions registered during drawing in two lists. BeginDraw starts a new list,
 * AddTouch appends to it, and EndDraw makes it the list Tap searches, so taps always test the last
 * finished frame. A hit passes the region's id to the current accessor.
 */
using System.Collections.Generic;
using bririlin.unity.surface;
using bririlin.unity.ui;

namespace surface
{
	/**
		ゲーム画面：画面の大きさと、描画中に登録されたタッチ領域。
		タップされた領域の id を今のフォーム（TouchValueAccessor）に渡す。
	*/
	public class GameView
	{
		public const int GAME_WIDTH = 240;
		public const int GAME_HEIGHT = 320;

		private static GameView instance_;

		/** 前のフレームで描かれたタッチ領域 {x, y, w, h, id} */
		private List<int[]> touchList_ = new List<int[]>();
		/** 描画中のフレームのタッチ領域 */
		private List<int[]> drawingList_ = new List<int[]>();
		private Graphics graphics_;
		private TouchValueAccessor accessor_;

		public GameView()
		{
			instance_ = this;
		}

		public static GameView GetInstance()
		{
			return instance_;
		}

		public int GetGameWidth()
		{
			return GAME_WIDTH;
		}

		public int GetGameHeight()
		{
			return GAME_HEIGHT;
		}

		/** タップの渡し先 */
		public void SetAccessor(TouchValueAccessor accessor)
		{
			this.accessor_ = accessor;
		}

		/** フレームの描画を始める：g の原点がタッチ領域の原点になる */
		public void BeginDraw(Graphics g)
		{
			this.graphics_ = g;
			this.drawingList_ = new List<int[]>();
		}

		/** フレームの描画を終える：このフレームの領域がタップの対象になる */
		public void EndDraw()
		{
			this.touchList_ = this.drawingList_;
		}

		/** 描画中の g の原点からの位置でタッチ領域を登録する */
		public static void AddTouch(Graphics g, int type, int x, int y, int w, int h, int id, TouchOption option)
		{
			int ox = g == null ? 0 : g.GetOriginX();
			int oy = g == null ? 0 : g.GetOriginY();
			int[] m = option == null ? new int[4] : option.margin_;
			// Regions are stored in screen terms by adding g's origin, and margins widen the box
			// as {left, right, top, bottom}; e.g. x=10 with margins {2,3,0,0} gives x 8 and width
			// w+5.
			instance_.drawingList_.Add(new int[] { x + ox - m[0], y + oy - m[2], w + m[0] + m[1], h + m[2] + m[3], id });
		}

		/** 今描いている Graphics で登録する */
		public static void AddTouch(int type, int x, int y, int w, int h, int id, TouchOption option)
		{
			AddTouch(instance_.graphics_, type, x, y, w, h, id, option);
		}

		/** ゲーム座標でのタップ。最後に描かれた（一番上の）領域が受ける。受けたら true */
		public bool Tap(int x, int y)
		{
			for (int i = this.touchList_.Count - 1; i >= 0; i--)
			{
				int[] t = this.touchList_[i];
				// Searching from the end lets the region registered last win where regions
				// overlap.
				if (t[0] <= x && x < t[0] + t[2] && t[1] <= y && y < t[1] + t[3])
				{
					if (this.accessor_ != null)
					{
						// The id is split into its upper 16 bits and its lower 16 bits.
						this.accessor_.SetTouchValue(t[4] & -65536, t[4] & 0xFFFF);
					}
					return true;
				}
			}
			return false;
		}
	}
}
