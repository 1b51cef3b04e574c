namespace java.util
{
	// 型引数なしの java.util.Vector（要素は object、呼び出し側でキャストする）
	public class Vector : Vector<object>
	{
		/// <summary>
		/// Starts empty. Elements are stored as object, so every read needs a cast at the call
		/// site.
		/// </summary>
		public Vector()
		{
		}
	}
}
