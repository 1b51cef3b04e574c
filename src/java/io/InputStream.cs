/*
 * Holds the wrapped Stream. Close disposes it once and nulls the field, so a second Close does
 * nothing.
 */
using System.IO;

namespace java.io
{
	// java.io.InputStream：System.IO.Stream を包むだけの基底クラス
	public class InputStream
	{
		protected internal Stream stream_;

		public InputStream(Stream stream)
		{
			stream_ = stream;
		}

		public void Close()
		{
			if (stream_ != null) {
				stream_.Dispose();
				stream_ = null;
			}
		}
	}
}
