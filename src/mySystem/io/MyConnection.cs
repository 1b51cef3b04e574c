/*
 * Static helpers for binary save data, text tokens and HTTP. Each binary Read method mirrors the
 * layout of its Write counterpart (length prefixes, -1 for null), so calls must come in the same
 * order on both sides. The text helpers share one token array and cursor: SetStrStream refills
 * them, and the Get methods consume tokens in order. Connect sends requests through one shared
 * client and keeps the last failure text for GetHttpErrorText.
 */
using System;
using System.IO;
using System.Net.Http;

using java.io;
using java.util;

namespace mySystem.io
{
	//*****************************************************
	//・セーブデータの読み書き、テキストデータの切り出し、HTTP 通信
	//*****************************************************
	public static class MyConnection
	{
		/// <summary>
		/// Reused for every request, with the 10-second timeout from CreateClient.
		/// </summary>
		private static readonly HttpClient http_ = CreateClient();

		private static string[] strStream_ = new string[0];	// SetStrStream で切り出したトークン
		private static int strStreamPos_ = 0;					// 次に読むトークン
		private static string httpErrorText_ = "";				// 最後の通信エラー

		//-----------------------------------
		// バイナリ
		//-----------------------------------

		public static void WriteInt(DataOutputStream o, int v)
		{
			o.WriteInt(v);
		}

		public static int ReadInt(DataInputStream i)
		{
			return i.ReadInt();
		}

		public static void WriteByte(DataOutputStream o, byte v)
		{
			o.WriteByte(v);
		}

		public static byte ReadByte(DataInputStream i)
		{
			return i.ReadByte();
		}

		// 長さ（null は -1）＋中身
		public static void WriteByteArray(DataOutputStream o, byte[] v)
		{
			// -1 lets ReadByteArray return null; an empty array writes 0 and reads back as an
			// empty array.
			if (v == null) {
				o.WriteInt(-1);
				return;
			}
			o.WriteInt(v.Length);
			o.Write(v);
		}

		public static byte[] ReadByteArray(DataInputStream i)
		{
			int len = i.ReadInt();
			if (len < 0) {
				return null;
			}
			byte[] v = new byte[len];
			i.ReadFully(v);
			return v;
		}

		// 長さ＋値
		public static void WriteIntArray(DataOutputStream o, int[] v)
		{
			// Unlike WriteByteArray, there is no -1 null marker, so v must not be null.
			o.WriteInt(v.Length);
			foreach (int x in v) {
				o.WriteInt(x);
			}
		}

		public static int[] ReadIntArray(DataInputStream i)
		{
			int[] v = new int[i.ReadInt()];
			for (int k = 0; k < v.Length; k++) {
				v[k] = i.ReadInt();
			}
			return v;
		}

		// int[] の Vector：数＋各 int[]（WriteIntArray）
		public static void WriteIntVector(DataOutputStream o, Vector v)
		{
			o.WriteInt(v.Size());
			for (int k = 0; k < v.Size(); k++) {
				// Every element must be an int[], or the cast throws.
				WriteIntArray(o, (int[])v.ElementAt(k));
			}
		}

		public static Vector ReadIntVector(DataInputStream i)
		{
			Vector v = new Vector();
			int count = i.ReadInt();
			for (int k = 0; k < count; k++) {
				v.AddElement(ReadIntArray(i));
			}
			return v;
		}

		// 行数（null は -1）、各行は長さ（null は -1）＋値
		public static void WriteIntDoubleArray(DataOutputStream o, int[][] v)
		{
			if (v == null) {
				o.WriteInt(-1);
				return;
			}
			// Rows may differ in length. For example, {{1,2},null} writes 2, 2, 1, 2, -1.
			o.WriteInt(v.Length);
			foreach (int[] row in v) {
				if (row == null) {
					o.WriteInt(-1);
					continue;
				}
				o.WriteInt(row.Length);
				foreach (int x in row) {
					o.WriteInt(x);
				}
			}
		}

		public static int[][] ReadIntDoubleArray(DataInputStream i)
		{
			int count = i.ReadInt();
			if (count < 0) {
				return null;
			}
			int[][] v = new int[count][];
			for (int r = 0; r < count; r++) {
				int len = i.ReadInt();
				if (len < 0) {
					// A -1 row leaves v[r] null, which matches a null row on write.
					continue;
				}
				v[r] = new int[len];
				for (int k = 0; k < len; k++) {
					v[r][k] = i.ReadInt();
				}
			}
			return v;
		}

		//-----------------------------------
		// テキストデータの切り出し
		//-----------------------------------

		// text を separator で切り分け、読み出し位置を先頭に戻す
		public static void SetStrStream(string text, string separator)
		{
			// StringSplitOptions.None keeps empty tokens, so "a,,b" gives three tokens and
			// positions stay aligned; null text becomes one empty token.
			strStream_ = (text ?? "").Split(new string[] { separator }, StringSplitOptions.None);
			strStreamPos_ = 0;
		}

		// 次のトークン（前後の改行を除く）、尽きたら ""
		public static string GetStrStreamStr()
		{
			if (strStreamPos_ >= strStream_.Length) {
				// Past the end, the cursor still advances and "" is returned instead of throwing.
				strStreamPos_++;
				return "";
			}
			return strStream_[strStreamPos_++].Trim('\r', '\n');
		}

		// 次のトークンを int として読む（数値でなければ、尽きていれば FormatException）
		public static int GetStrStreamInt()
		{
			// The position is taken before reading, so an exhausted stream throws here rather than
			// failing on "". For example, tokens {"3"," -4"} give 3, then -4, then a third call
			// throws.
			int pos = strStreamPos_;
			string token = GetStrStreamStr().Trim();
			if (pos >= strStream_.Length) {
				throw new FormatException("string stream ended at token " + pos);
			}
			// Only an optional sign and digits are accepted, so "1,000" or "1.5" throw
			// FormatException.
			return int.Parse(token, System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture);
		}

		//-----------------------------------
		// HTTP
		//-----------------------------------

		// url に GET（post があれば POST）して応答本体を返す。失敗は IOException（GetHttpErrorText で内容）
		// flag は元の実装の通信オプション（ここでは使わない）
		public static byte[] Connect(string url, byte[] post, bool flag)
		{
			string error;
			try {
				Uri uri = new Uri(url);	// "../" はここで正規化される
				using (HttpRequestMessage req = new HttpRequestMessage(post != null ? HttpMethod.Post : HttpMethod.Get, uri)) {
					if (post != null) {
						req.Content = new ByteArrayContent(post);
						req.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
					}
					// A timeout or network failure throws here and is handled by the catch below.
					using (HttpResponseMessage res = http_.Send(req)) {
						if (res.IsSuccessStatusCode) {
							using (Stream body = res.Content.ReadAsStream())
							using (MemoryStream buf = new MemoryStream()) {
								body.CopyTo(buf);
								return buf.ToArray();
							}
						}
						// A non-success status leaves the try normally and is recorded after it.
						// For example, a 404 gives text ending "HTTP 404".
						error = "通信错误\nHTTP " + (int)res.StatusCode;
					}
				}
			}
			catch (Exception e) {
				// The text is stored before rethrowing, so GetHttpErrorText can show it later.
				httpErrorText_ = "通信错误\n" + e.Message;
				throw new IOException(httpErrorText_, e);
			}
			httpErrorText_ = error;
			throw new IOException(error);
		}

		public static string GetHttpErrorText()
		{
			// This holds only the latest failure; a successful Connect does not clear it.
			return httpErrorText_;
		}

		private static HttpClient CreateClient()
		{
			HttpClient client = new HttpClient();
			client.Timeout = TimeSpan.FromSeconds(10);
			return client;
		}
	}
}
