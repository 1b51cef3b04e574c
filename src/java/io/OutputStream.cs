/*
 * Holds the wrapped Stream. Close flushes and disposes it once, then nulls the field, so a second
 * Close does nothing.
 */
using System.IO;

namespace java.io
{
	// java.io.OutputStream：System.IO.Stream を包むだけの基底クラス
	public class OutputStream
	{
		protected internal Stream stream_;

		public OutputStream(Stream stream)
		{
			stream_ = stream;
		}

		public void Close()
		{
			if (stream_ != null) {
				stream_.Flush();
				stream_.Dispose();
				stream_ = null;
			}
		}
	}
}
