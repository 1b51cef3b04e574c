/*
 * Reads Java-format big-endian values and modified UTF-8 strings from the wrapped stream. Single
 * values are read byte by byte through Next, and EndOfStreamException is thrown when data runs out
 * partway through a value.
 */
using System.IO;
using System.Text;

namespace java.io
{
	// java.io.DataInputStream：Java と同じビッグエンディアン形式で読む（途中で終われば EndOfStreamException）
	public class DataInputStream : InputStream
	{
		/// <summary>
		/// Shares the other wrapper's Stream object, so closing either wrapper closes it for both.
		/// </summary>
		public DataInputStream(InputStream i) : base(i.stream_)
		{
		}

		public DataInputStream(Stream stream) : base(stream)
		{
		}

		public void ReadFully(byte[] b)
		{
			int off = 0;
			// Stream.Read may return fewer bytes than requested, so the loop continues until the
			// buffer is full.
			while (off < b.Length) {
				int n = stream_.Read(b, off, b.Length - off);
				if (n <= 0) {
					throw new EndOfStreamException();
				}
				off += n;
			}
		}

		public byte ReadByte()
		{
			return (byte)Next();
		}

		public bool ReadBoolean()
		{
			return Next() != 0;
		}

		public short ReadShort()
		{
			int hi = Next();
			int lo = Next();
			// The cast sign-extends: bytes FF FE give -2.
			return (short)((hi << 8) | lo);
		}

		public int ReadInt()
		{
			int b0 = Next();
			int b1 = Next();
			int b2 = Next();
			int b3 = Next();
			return (b0 << 24) | (b1 << 16) | (b2 << 8) | b3;
		}

		public long ReadLong()
		{
			long hi = ReadInt();
			// The low half goes through uint so that its sign does not fill the upper 32 bits:
			// bytes 00 00 00 00 FF FF FF FF give 4294967295, not -1.
			long lo = (uint)ReadInt();
			return (hi << 32) | lo;
		}

		// Java の modified UTF-8（2 バイトの長さ＋本体）
		public string ReadUTF()
		{
			// The length is read as unsigned, so it can be 0 to 65535 bytes.
			int len = (ushort)ReadShort();
			byte[] b = new byte[len];
			ReadFully(b);
			StringBuilder sb = new StringBuilder(len);
			int i = 0;
			while (i < len) {
				int c = b[i++];
				if (c < 0x80) {
					sb.Append((char)c);
				}
				else if ((c & 0xE0) == 0xC0) {
					if (i >= len) {
						throw new IOException("malformed input");
					}
					// Example: bytes C3 A9 give (3 << 6) | 0x29 = 0xE9, and C0 80 gives NUL.
					sb.Append((char)(((c & 0x1F) << 6) | (b[i++] & 0x3F)));
				}
				else if ((c & 0xF0) == 0xE0) {
					if (i + 1 >= len) {
						throw new IOException("malformed input");
					}
					int c2 = b[i++];
					int c3 = b[i++];
					sb.Append((char)(((c & 0x0F) << 12) | ((c2 & 0x3F) << 6) | (c3 & 0x3F)));
				}
				else {
					// Stray continuation bytes (0x80 to 0xBF) and lead bytes of 0xF0 and above end
					// up here.
					throw new IOException("malformed input");
				}
			}
			return sb.ToString();
		}

		// 1 バイト読む（0..255）、終わりなら EndOfStreamException
		private int Next()
		{
			int v = stream_.ReadByte();
			if (v < 0) {
				throw new EndOfStreamException();
			}
			return v;
		}
	}
}
