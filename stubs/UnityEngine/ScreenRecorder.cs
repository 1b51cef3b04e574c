// Stand-in for Unity's renderer: it draws nothing, it keeps the primitives that
// bririlin.unity.ui.Graphics hands it during one frame, so that `screen` can print them.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class ScreenRecorder
	{
		private static List<string> frame_ = new List<string>();
		private static List<string> last_ = new List<string>();

		/** 新しいフレームの描画を始める */
		public static void BeginFrame()
		{
			frame_ = new List<string>();
		}

		/** フレームの描画を終える（screen で見えるのはこのフレーム） */
		public static void EndFrame()
		{
			last_ = frame_;
		}

		/** プリミティブを一つ記録する */
		public static void Add(string primitive)
		{
			frame_.Add(primitive);
		}

		/** 最後に描いたフレームのプリミティブ */
		public static List<string> LastFrame()
		{
			return last_;
		}
	}
}
