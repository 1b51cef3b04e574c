/*
 * Maps a step count onto a value between two integers along one of four easing curves, so an
 * animation can move a value over a fixed number of frames.
 */
using System;

namespace bririlin.unity.graph
{
	// 補間（イージング）の計算
	public static class Graph
	{
		// count/max（0..1 に丸める、max<=0 なら終点）の位置の start..end の値。
		// type 0 等速、1 加速（2 次）、2 減速（2 次）、それ以外は加速して減速
		public static int Easing(int start, int end, int type, int count, int max)
		{
			double t = max <= 0 ? 1.0 : (double)count / max;
			if (t < 0.0) {
				t = 0.0;
			}
			if (t > 1.0) {
				t = 1.0;
			}
			double f;
			if (type == 0) {
				f = t;
			}
			else if (type == 1) {
				f = t * t;
			}
			else if (type == 2) {
				f = 1.0 - (1.0 - t) * (1.0 - t);
			}
			else if (t < 0.5) {
				f = 2.0 * t * t;
			}
			else {
				f = 1.0 - 2.0 * (1.0 - t) * (1.0 - t);
			}
			// Example: start 0, end 100, count 3 and max 10 give t 0.3; type 0 yields 30, type 1
			// yields 9, type 2 yields 51 and any other type yields 18. Math.Round sends exact
			// halves to the even integer.
			return start + (int)Math.Round((end - start) * f);
		}
	}
}
