/*
 * Buffers key presses between frames. KeyClick sets bits in a pending mask, and BeginFrame moves
 * that mask into the frame's keys and clears it, so a click made during one frame is seen by
 * GetKeys only in the next. GetInstance returns the most recently constructed Canvas.
 */
namespace bririlin.unity.ui
{
	/** キャンバス：キー入力（i-appli のキーマスク 1<<n）とソフトキーのラベル */
	public class Canvas
	{
		public const int KEY_UP = 1 << 17;
		public const int KEY_DOWN = 1 << 19;
		public const int KEY_OK = 1 << 20;
		public const int KEY_CANCEL = 1 << 22;

		private static Canvas instance_;

		/** 次のフレームで押されるキー */
		private int pendingKeys_;
		/** このフレームで押されたキー */
		private int keys_;
		private string[] softLabel_ = { string.Empty, string.Empty };

		public Canvas()
		{
			instance_ = this;
		}

		public static Canvas GetInstance()
		{
			return instance_;
		}

		/** キーを一回押す（次のフレームで読める） */
		public void KeyClick(int key)
		{
			// Because of the OR, repeated clicks of one key before the next BeginFrame count as a
			// single press.
			this.pendingKeys_ |= key;
		}

		/** フレームの始めに押されたキーを確定する */
		public void BeginFrame()
		{
			this.keys_ = this.pendingKeys_;
			this.pendingKeys_ = 0;
		}

		/** このフレームで押されたキー */
		public int GetKeys()
		{
			return this.keys_;
		}

		public void SetSoftLabel(string left, string right)
		{
			this.SetSoftLabel(left, right, null, null);
		}

		public void SetSoftLabel(string left, string right, string left2, string right2)
		{
			this.softLabel_ = new string[] { left, right };
		}

		/** ソフトキー 1・2 のラベル */
		public string[] GetSoftLabel()
		{
			return this.softLabel_;
		}
	}
}
