/*
 * Key names whose bit values equal Canvas.KEY_OK and Canvas.KEY_CANCEL.
 */
namespace bririlin.unity.ui
{
	/** i-appli のキー名 */
	public static class Key
	{
		public const int FIRE = 1 << 20;
		public const int CLEAR = 1 << 22;
	}
}
