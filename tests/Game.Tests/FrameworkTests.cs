using System.IO;
using bririlin.unity.surface;
using bririlin.unity.ui;
using java.io;
using mySystem.io;
using mySystem.ui;
using surface;
using Xunit;

namespace Game.Tests
{
	[Collection("game")]
	public class FrameworkTests
	{
		[Fact]
		public void DataStreamsWriteJavaBigEndianAndReadItBack()
		{
			MemoryStream mem = new MemoryStream();
			DataOutputStream o = new DataOutputStream(mem);
			MyConnection.WriteInt(o, 0x01020304);
			o.WriteLong(-2L);
			o.WriteUTF("漫画");
			MyConnection.WriteIntDoubleArray(o, new int[][] { new int[] { 7, -8 }, null });
			byte[] bytes = mem.ToArray();
			Assert.Equal(new byte[] { 1, 2, 3, 4, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFE, 0, 6 }, bytes[0..14]);

			DataInputStream i = new DataInputStream(new MemoryStream(bytes));
			Assert.Equal(0x01020304, MyConnection.ReadInt(i));
			Assert.Equal(-2L, i.ReadLong());
			Assert.Equal("漫画", i.ReadUTF());
			int[][] table = MyConnection.ReadIntDoubleArray(i);
			Assert.Equal(new int[] { 7, -8 }, table[0]);
			Assert.Null(table[1]);
			Assert.Throws<EndOfStreamException>(() => i.ReadInt());
		}

		[Fact]
		public void StringStreamReadsARecordInSequence()
		{
			MyConnection.SetStrStream("少年跳跃|0|3|周刊\r\n", "|");
			Assert.Equal("少年跳跃", MyConnection.GetStrStreamStr());
			Assert.Equal(0, MyConnection.GetStrStreamInt());
			Assert.Equal(3, MyConnection.GetStrStreamInt());
			Assert.Equal("周刊", MyConnection.GetStrStreamStr());
		}

		class TouchForm : MyFormBase
		{
			public int type_ = -1;
			public int value_ = -1;

			public override void Draw(Graphics g)
			{
				base.Draw(g);
				AddTouchListEx(4, 10, 10, 20, 20, 0x30002, TouchOption.Create(4));
				AddTouchListEx(4, 100, 10, 20, 20, 65556, TouchOption.Create(4));
				g.SetOrigin(0, 50);
				AttachTouchList(g);
				ResetTouchList();
			}

			public override void SetTouchValue(int type, int value)
			{
				type_ = type;
				value_ = value;
				base.SetTouchValue(type, value);
			}
		}

		[Fact]
		public void TapReachesTheFormAndATypeOneIdPressesItsKey()
		{
			mainClass main = new mainClass();
			main.Start();
			TouchForm form = new TouchForm();
			mainClass.form_ = form;
			GameView.GetInstance().SetAccessor(form);
			main.Update();

			Assert.False(GameView.GetInstance().Tap(15, 15));
			Assert.True(GameView.GetInstance().Tap(15, 65));
			Assert.Equal(0x30000, form.type_);
			Assert.Equal(2, form.value_);

			GameView.GetInstance().Tap(105, 65);
			Assert.Equal(20, form.value_);
			main.Update();
			Assert.True(CanvasEx.GetKeyD(Canvas.GetInstance(), 1 << 20));
			main.Update();
			Assert.False(CanvasEx.GetKeyD(Canvas.GetInstance(), 1 << 20));
		}
	}
}
