using System;
using System.Linq;
using resource;
using script;
using Xunit;

namespace Game.Tests
{
	/** 行動・外出・原稿完成・創作開始・助手の採用・成長・作品一覧・読者層の窓 */
	[Collection("game")]
	public class EventWindowTests : GameTestBase
	{
		/** 買い物のページの最初の品と、その値段 */
		private ProblemData FirstShopItem(out int price)
		{
			// Attribute 1 entries make up the page that CreateProblem(-1, 1) opens.
			ProblemData pd = ap_.problemData_.First(p => p.attribute == 1);
			// The price is the value of the item's first money term.
			price = pd.GetTermScript().First(t => t[0] == ProblemData.TERM_MONEY)[1];
			return pd;
		}

		[Fact]
		public void BuyingInTheShopPaysAndStoresTheItem()
		{
			int price;
			ProblemData pd = FirstShopItem(out price);
			int type = pd.GetMoveScript()[0][1];
			// Five above the price, so exactly 5 must be left after buying.
			ap_.player.haveMoney = price + 5;
			EventWindow w = EventWindow.CreateProblem(-1, 1);
			Assert.False(Frame(w));
			Assert.True(Shows(pd.name));
			Assert.False(Frame(w, SELECT));		// 要买么
			Assert.False(Frame(w, SELECT));		// 是
			// The purchase needs these idle frames before the result text shows.
			for (int i = 0; i < 12; i++) {
				Frame(w);
			}
			Assert.True(Shows("入手了"));
			Assert.False(Frame(w, SELECT));
			Assert.Equal(5L, ap_.player.haveMoney);
			// One item in stock and none in use.
			Assert.Equal(1, ap_.player.itemList[2][type][0]);
			Assert.Equal(0, ap_.player.itemList[2][type][1]);
			Assert.True(Frame(w, SOFT2));
		}

		[Fact]
		public void ABoughtConsumableIsPutOnTheEquipmentToUse()
		{
			ap_.player.haveMoney = 100;
			EventWindow w = EventWindow.CreateProblem(-1, 1);
			Frame(w);
			// Four DOWN presses reach the fifth entry.
			for (int i = 0; i < 4; i++) {
				Frame(w, DOWN);
			}
			Assert.True(Shows("买营养饮料"));
			Frame(w, SELECT);
			Frame(w, SELECT);
			for (int i = 0; i < 12; i++) {
				Frame(w);
			}
			Frame(w, SELECT);
			// 100 - 98: the drink costs 2.
			Assert.Equal(98L, ap_.player.haveMoney);
			java.util.Vector objs = ap_.GetRoomAllObj();
			int found = 0;
			for (int i = 0; i < objs.Size(); i++) {
				objects.RoomObject o = (objects.RoomObject)objs.ElementAt(i);
				found += o.item_ != null && o.item_.itemType_ == 0 ? 1 : 0;
			}
			Assert.Equal(1, found);
		}

		[Fact]
		public void BuyingWithoutEnoughMoneyIsRefused()
		{
			int price;
			ProblemData pd = FirstShopItem(out price);
			int type = pd.GetMoveScript()[0][1];
			// One short of the price: both money and stock must stay unchanged.
			ap_.player.haveMoney = price - 1;
			EventWindow w = EventWindow.CreateProblem(-1, 1);
			Assert.False(Frame(w, SELECT));
			Assert.True(Shows("资金不足"));
			Assert.False(Frame(w, SELECT));
			Assert.Equal(price - 1L, ap_.player.haveMoney);
			Assert.Equal(0, ap_.player.itemList[2][type][0]);
		}

		[Fact]
		public void TrainingPaysStaminaAndItsGrowUpRaisesTheSkill()
		{
			ProblemData pd = ap_.problemData_.First(p => p.attribute == 0);
			int stamina = pd.GetTermScript().First(t => t[0] == ProblemData.TERM_STAMINA)[1];
			// Loads growUpParam_ for the training's data so the skill index can be read before
			// training.
			ap_.GetDataList(pd.GetMoveScript()[0][1]);
			int skill = ap_.growUpParam_[0][0];
			int before = ap_.player.skillState[skill];
			int physical = ap_.player.physicalPoint_;
			EventWindow w = EventWindow.CreateProblem(-1, 0);
			ap_.subEvent.AddElement(w);
			Frame(w, SELECT);
			Frame(w, SELECT);
			for (int i = 0; i < 12; i++) {
				Frame(w);
			}
			// Each stamina point costs 10 physicalPoint_.
			Assert.Equal(physical - stamina * 10, ap_.player.physicalPoint_);
			EventWindow grow = Top();
			Assert.Equal(24, grow.GetWindowType());
			canvas_.KeyClick(SELECT);
			canvas_.BeginFrame();
			Assert.False(grow.Process());		// 決定で成長を反映
			Assert.True(before < ap_.player.skillState[skill]);
			canvas_.KeyClick(SELECT);
			canvas_.BeginFrame();
			Assert.True(grow.Process());
		}

		[Fact]
		public void GoingOutSpendsTheHoursAndBringsTheResultHome()
		{
			// The index is also the number of DOWN presses needed to reach this entry.
			int index = Array.FindIndex(ap_.goOutData_, d => d.cost_ == 0 && d.moveScr_[0][0] == 1);
			GoOutData go = ap_.goOutData_[index];
			EventWindow w = EventWindow.CreateGoOutHome(-1);
			ap_.subEvent.AddElement(w);
			for (int i = 0; i < index; i++) {
				Frame(w, DOWN);
			}
			int physical = ap_.player.physicalPoint_;
			Assert.True(Frame(w, SELECT));		// 出かけて workWindow_ になる
			Assert.Same(w, ap_.workWindow_);
			Assert.Equal(1, ap_.player.actionState[3]);
			Assert.Equal(physical - go.costTime_ * 10, ap_.player.physicalPoint_);
			// Moving the hour on by costTime_ lets the outing end; the loop waits up to 200 frames
			// for step 3.
			ap_.player.stateList[5] += go.costTime_;	// 時間が過ぎた
			for (int i = 0; i < 200 && w.winExeNum_ != 3; i++) {
				Assert.False(Frame(w));
			}
			Assert.True(Frame(w, SELECT));		// 了解
			Assert.Equal(0, ap_.player.actionState[3]);
			// Physical points come back on the way home.
			Assert.True(physical - go.costTime_ * 10 < ap_.player.physicalPoint_);
			Assert.Equal(1, ap_.goOutFirstFlag_[index]);
		}

		[Fact]
		public void HiringAnAssistantPaysAndAddsThePerson()
		{
			ap_.player.openAssi_[0] = 0;
			ap_.player.haveMoney = 100;
			EventWindow w = EventWindow.CreateAddAssistant(-1);
			Assert.False(Frame(w));
			Assert.True(Shows(ap_.assiData_[0].name));
			Assert.False(Frame(w, SELECT));		// 要雇佣么
			Assert.True(Frame(w, SELECT));		// 是
			// The pay is taken once, on hiring.
			Assert.Equal(100L - ap_.assiData_[0].pay_, ap_.player.haveMoney);
			Assert.Equal(2, ap_.human_.Size());
			Assert.Equal(0, ((objects.Human)ap_.human_.ElementAt(1)).assistantID_);
		}

		[Fact]
		public void WithNoAssistantToHireAMessageIsShown()
		{
			EventWindow w = EventWindow.CreateAddAssistant(-1);
			ap_.subEvent.AddElement(w);
			// With nobody to hire, the window closes at once and pushes a type 3 dialog.
			Assert.True(Frame(w));
			Assert.Equal(3, Top().GetWindowType());
			Assert.Equal(1, ap_.human_.Size());
		}

		/** 創作開始の窓で決定して新しい原稿を始める */
		private Comic StartNewComic()
		{
			EventWindow w = EventWindow.CreateCreateStart(-1, null, 0);
			Assert.False(Frame(w));
			Assert.True(Frame(w, SELECT));
			Assert.Equal(1, w.createReturnState_);
			return (Comic)ap_.comicList_.LastElement();
		}

		[Fact]
		public void CreateStartBeginsANewManuscript()
		{
			int know = ap_.player.stateList[8];
			Comic com = StartNewComic();
			Assert.Equal(1, ap_.comicList_.Size());
			Assert.Equal(1, com.comicState_);
			Assert.Equal(1, com.createID_);
			Assert.Equal(0, ap_.player.actionState[1]);
			Assert.Equal(know, com.setting_[3]);
			Assert.Equal(0, ap_.player.stateList[8]);
			Assert.True(com.createNowPeriod_ < com.createEndPeriod_);
		}

		[Fact]
		public void APlanChosenForTheNextChapterRunsAsTheWorkWindowAndRaisesTheParam()
		{
			Comic com = StartNewComic();
			ap_.player.openPlan_[2] = 0;		// 角色设计会 {2,1,1,3}
			int before = com.param_[1];
			EventWindow w = EventWindow.CreateCreateStart(-1, com, -1);
			Frame(w, DOWN);					// 企划の行
			Frame(w, RIGHT);
			Assert.True(Shows(ap_.planData_[2].name));
			Assert.True(Frame(w, SELECT));
			EventWindow plan = ap_.workWindow_;
			Assert.Equal(EventWindow.TYPE_EXE_PLAN, plan.GetWindowType());
			int[] st = ap_.player.stateList;
			bool done = false;
			for (int i = 0; i < 1000 && !done; i++) {
				// Alternates SELECT with no key so that each press is seen as a new one.
				done = Frame(plan, i % 2 == 0 ? SELECT : 0);
				st[6] += 10;						// GameScene の時計
				// Carries the minutes into the hour as the game clock does, wrapping the hour at
				// 24.
				if (Player.TimeHourWidth <= st[6]) {
					st[6] -= Player.TimeHourWidth;
					st[5] = (st[5] + 1) % 24;
				}
			}
			Assert.True(done);
			Assert.True(before < com.param_[1]);
		}

		[Fact]
		public void WritingCompleteKeepPutsTheManuscriptInStock()
		{
			Comic com = StartNewComic();
			// Putting the current period at the end period makes the manuscript complete.
			com.createNowPeriod_ = com.createEndPeriod_;
			EventWindow w = EventWindow.CreateWritingCompleteWindow(-1, com);
			view_.SetAccessor(w);
			Assert.False(Frame(w, SELECT));		// 漫画原稿完成了
			Assert.False(Frame(w));
			Assert.True(view_.Tap(130, 205));	// 描かれた「继续」の左の端
			Assert.False(Frame(w));
			Assert.True(Shows("保存"));
			Assert.True(Frame(w, SELECT));		// 保存
			Assert.Equal(4, com.comicState_);
			// 初めての舞台とテーマの経験値
			Assert.Equal(2, ap_.subEvent.Size());
			Assert.Equal(EventWindow.TYPE_FIRST_STAGE_THEME, Top().GetWindowType());
		}

		[Fact]
		public void DetailsWithNoWorksShowsTheNoWorksDialog()
		{
			EventWindow w = EventWindow.CreateDetails(-1, null);
			ap_.subEvent.AddElement(w);
			EventWindow dialog = Top();
			Assert.Equal(3, dialog.GetWindowType());
			Assert.False(Frame(dialog));
			Assert.True(Shows("没有作品"));
			Assert.True(Frame(w));
		}

		[Fact]
		public void FanListShowsTheReaderLayersAndTheirGain()
		{
			script.Publisher pub = ap_.publishData_[0][0];
			// One slot more than the fan layers; slot 1 carries the +7 shown.
			int[] add = new int[pub.fanLayer_.Length + 1];
			add[1] = 7;
			EventWindow w = EventWindow.CreateFanList(-1, pub, add);
			// The list animates for these frames and never closes without a key.
			for (int i = 0; i < 100; i++) {
				Assert.False(Frame(w));
			}
			Assert.True(Shows(Publisher.fanListStr[pub.fanLayer_[0][0]]));
			Assert.True(Shows("+7"));
			Assert.True(Shows("了解"));
		}
	}
}
