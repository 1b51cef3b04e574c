/*
 * Writes values in Java's big-endian layout and strings in modified UTF-8, matching what
 * DataInputStream reads.
 */
using System.IO;

namespace java.io
{
	// java.io.DataOutputStream：Java と同じビッグエンディアン形式で書く
	public class DataOutputStream : OutputStream
	{
		/// <summary>
		/// Shares the other wrapper's Stream object.
		/// </summary>
		public DataOutputStream(OutputStream o) : base(o.stream_)
		{
		}

		public DataOutputStream(Stream stream) : base(stream)
		{
		}

		public void Write(byte[] b)
		{
			stream_.Write(b, 0, b.Length);
		}

		// 下位 8 ビットだけを書く
		public void WriteByte(int v)
		{
			stream_.WriteByte((byte)v);
		}

		public void WriteBoolean(bool v)
		{
			stream_.WriteByte(v ? (byte)1 : (byte)0);
		}

		public void WriteShort(int v)
		{
			// Only the low 16 bits are written: 70000 is written as bytes 11 70.
			stream_.WriteByte((byte)(v >> 8));
			stream_.WriteByte((byte)v);
		}

		public void WriteInt(int v)
		{
			stream_.WriteByte((byte)(v >> 24));
			stream_.WriteByte((byte)(v >> 16));
			stream_.WriteByte((byte)(v >> 8));
			stream_.WriteByte((byte)v);
		}

		public void WriteLong(long v)
		{
			WriteInt((int)(v >> 32));
			WriteInt((int)v);
		}

		// Java の modified UTF-8（2 バイトの長さ＋本体、NUL は 2 バイト）
		public void WriteUTF(string s)
		{
			MemoryStream body = new MemoryStream();
			foreach (char c in s) {
				// NUL is left out of this range so it falls through to the two-byte form C0 80;
				// each surrogate half takes three bytes.
				if (c >= 0x0001 && c <= 0x007F) {
					body.WriteByte((byte)c);
				}
				else if (c <= 0x07FF) {
					body.WriteByte((byte)(0xC0 | (c >> 6)));
					body.WriteByte((byte)(0x80 | (c & 0x3F)));
				}
				else {
					body.WriteByte((byte)(0xE0 | (c >> 12)));
					body.WriteByte((byte)(0x80 | ((c >> 6) & 0x3F)));
					body.WriteByte((byte)(0x80 | (c & 0x3F)));
				}
			}
			// The body is encoded into a buffer first, so a string that is too long throws before
			// any byte reaches the stream.
			if (body.Length > 0xFFFF) {
				throw new IOException("encoded string too long: " + body.Length + " bytes");
			}
			WriteShort((int)body.Length);
			Write(body.ToArray());
		}
	}
}
