namespace java.lang
{
	// java.lang.Math
	public static class JMath
	{
		// Java と同じく int.MinValue はそのまま返す（例外にしない）
		public static int Abs(int value)
		{
			// Negating int.MinValue wraps back to int.MinValue, so Abs(int.MinValue) is still
			// negative.
			return unchecked(value < 0 ? -value : value);
		}
	}
}
