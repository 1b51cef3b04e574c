using mySystem.ui;
using resource;
using Xunit;

namespace Game.Tests
{
	[Collection("game")]
	public class EventWindowCoreTests : GameTestBase
	{
		[Fact]
		public void YesNoDialogReturnsTheChoiceMadeWithKeys()
		{
			EventWindow w = EventWindow.CreateDialogWindow(-1, "要设置么", 1);
			Assert.False(Frame(w));
			Assert.False(Frame(w, RIGHT));	// 否
			Assert.True(Frame(w, SELECT));
			Assert.Equal(3, w.GetWindowType());
			// Choosing the second button with RIGHT gives 1; the default first button gives 0.
			Assert.Equal(1, w.dialogPushState);

			w = EventWindow.CreateDialogWindow(-1, "要设置么", 1);
			Frame(w);
			Assert.True(Frame(w, SELECT));
			Assert.Equal(0, w.dialogPushState);
		}

		[Fact]
		public void YesNoDialogReturnsTheButtonTapped()
		{
			EventWindow w = EventWindow.CreateDialogWindow(-1, "要设置么", 1);
			view_.SetAccessor(w);
			Frame(w);
			Assert.True(Shows("要设置么"));
			// 否 ボタン：中央に置かれた 230x132 の窓の右下
			int[] pos = GraphicsEx.GetAnchorPos(EventWindow.DISP_DIALOG_WIDTH, EventWindow.DISP_DIALOG_HEIGHT, 0, 0, 240, 240, 2);
			Assert.True(view_.Tap(pos[0] + 170, pos[1] + 105));
			Assert.True(Frame(w));
			Assert.Equal(1, w.dialogPushState);
		}

		[Fact]
		public void TalkWindowFillsTheFeedAdvancesOnTapAndCloses()
		{
			EventWindow w = EventWindow.CreateTalkWindow(-1, int.MinValue, int.MinValue, "森野建设", new string[] { "您好\n我们是森野工务店。", "%s老师，%s天后见" }, "落合\t3");
			view_.SetAccessor(w);
			Frame(w);
			Frame(w, SELECT);	// 一文字ずつ出ている文を出し切る
			Assert.True(Shows("我们是森野工务店。"));
			Assert.True(view_.Tap(120, 10));	// 画面のどこでも次へ
			Frame(w);
			Assert.False(Frame(w, SELECT));
			// Each %s takes the next tab-separated part of the feed string in order.
			Assert.True(Shows("落合老师，3天后见"));
			Assert.True(Frame(w, SELECT));
		}

		[Fact]
		public void TouchTypeOnePressesItsKey()
		{
			EventWindow w = EventWindow.CreateDialogWindow(-1, "要设置么", 0);
			// Type 65536 with value 19 makes the next BeginFrame report DOWN pressed and not
			// SELECT.
			w.SetTouchValue(65536, 19);
			canvas_.BeginFrame();
			Assert.True(CanvasEx.GetKeyD(canvas_, DOWN));
			Assert.False(CanvasEx.GetKeyD(canvas_, SELECT));
		}
	}
}
