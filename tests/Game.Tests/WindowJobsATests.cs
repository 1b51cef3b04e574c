/*
 * Drives single EventWindow jobs frame by frame on the fresh road-0 game from GameTestBase:
 * building rooms, swapping equipment, sending works, publisher settings, assistant growth, items,
 * fans, trophies, requests, deadlines, one-shot results and moving house. Through keeps pressing
 * SELECT until a window finishes or a condition holds, and Frame and Tap give single inputs.
 * Queued and Top inspect ap_.subEvent, where the windows a job opens are stacked. StockComic and
 * Requested set up the comic list and the request state that a job reads when it starts.
 */
using System;
using form;
using main;
using mySystem.ui;
using objects;
using resource;
using script;
using Xunit;

namespace Game.Tests
{
	/** 増築・器材・作品一覧・出版社・助手の成長・道具・読者層・漫画奖・依頼・締切・読み切りの結果・引っ越しの窓 */
	[Collection("game")]
	public class WindowJobsATests : GameTestBase
	{
		private Player Pl
		{
			get { return ap_.player; }
		}

		/** 決定を押し続けて、終わるか until になるまで回す。終わったら true */
		private bool Through(EventWindow w, Func<bool> until = null)
		{
			// SELECT goes in on even frames and no key on odd frames. until is checked before each
			// frame, so a condition that is already true returns false without sending any input.
			// After 300 frames the test fails.
			for (int i = 0; i < 300; i++) {
				if (until != null && until()) {
					return false;
				}
				if (Frame(w, i % 2 == 0 ? SELECT : 0)) {
					return true;
				}
			}
			Assert.Fail("the window did not move on");
			return false;
		}

		/** 画面 (遊び場) の点をタップ */
		private void Tap(EventWindow w, int x, int y)
		{
			// The view hit-tests against the window set as its accessor, and the assertion fails
			// when the tap hits nothing.
			view_.SetAccessor(w);
			Assert.True(view_.Tap(x, y));
		}

		private bool Queued(int type)
		{
			for (int i = 0; i < ap_.subEvent.Size(); i++) {
				if (((EventWindow)ap_.subEvent.ElementAt(i)).GetWindowType() == type) {
					return true;
				}
			}
			return false;
		}

		/** 保存してある原稿 */
		private Comic StockComic(int createID)
		{
			Comic com = new Comic();
			com.createID_ = createID;
			// State 4 is the stored manuscript. ReadComic and the deadline tests build on this
			// comic and change its state or fields afterwards.
			com.comicState_ = 4;
			com.name_ = "测试原稿";
			ap_.comicList_.AddElement(com);
			return com;
		}

		/** 出版社 0 の依頼 (state) を受けている */
		private Publisher Requested(int state)
		{
			// Request index 0 is publisher 0 of road 0, the road this new game runs on.
			Pl.requestIndex_ = 0;
			Pl.requestState_[0] = state;
			return ap_.publishData_[0][0];
		}

		//---------------------------------------------------------------
		// 増築 (EventWindow.cs)
		//---------------------------------------------------------------

		[Fact]
		public void AddingARoomSpendsItsPriceAndPlacesTheRoom()
		{
			Pl.haveMoney = 20000;
			EventWindow w = EventWindow.CreateAddRoomSelect(-1, 1, 1, 0);	// アパートの最初の空きマス (GameScene と同じ)
			int price = w.addRoomPrice_[0];
			int type = w.addRoomList_[0];
			// DOWN reaches the build button. The first SELECT moves to step 1, the confirmation,
			// and the price is taken on the second SELECT, before the window finishes.
			Frame(w, DOWN);						// 增筑 のボタン
			Frame(w, SELECT);					// 要设置么
			Assert.Equal(1, w.winExeNum_);
			Frame(w, SELECT);					// 是
			Assert.Equal(20000L - price, Pl.haveMoney);
			Assert.True(Through(w));
			// Square [1][1] receives the first offered room type, and stateList[18] becomes 1.
			Assert.Equal(type, ap_.room_[1][1].roomType_);
			Assert.Equal(1, Pl.stateList[18]);
		}

		[Fact]
		public void AddingARoomWithoutTheMoneyIsRefused()
		{
			Pl.haveMoney = 10;
			EventWindow w = EventWindow.CreateAddRoomSelect(-1, 1, 1, 0);
			Frame(w, DOWN);
			// Without the money, SELECT does not finish the window. It stays at step 0 and stacks
			// a type-3 message, while the money and the empty square stay unchanged.
			Assert.False(Frame(w, SELECT));
			Assert.Equal(0, w.winExeNum_);
			Assert.Equal(3, Top().GetWindowType());
			Assert.Equal(10L, Pl.haveMoney);
			Assert.Equal(Room.ROOM_NONE, ap_.room_[1][1].roomType_);
		}

		//---------------------------------------------------------------
		// 器材の交換
		//---------------------------------------------------------------

		[Fact]
		public void SwappingEquipmentTakesItFromTheStoreAndRaisesTheSkill()
		{
			RoomObject obj = ap_.room_[0][0].obj_[2];		// 工作室の器材場 (空)
			Assert.Equal(2, obj.defType);
			// itemList[2][2] holds the store count of kind 2, type 2 at [0]. Setting it takes that
			// one out of store and returns the slot's previous type 0 to store, so [2][0][0]
			// becomes 1 and skill 1 rises by 2.
			Pl.itemList[2][2] = new int[] { 1, 0, 0 };		// 数位板 を一つ持っている
			int before = Pl.GetTotalParam()[1];
			EventWindow w = EventWindow.CreateObjSelectWindow(-1, obj);
			Frame(w, DOWN);
			Frame(w, SELECT);
			Assert.Equal(0, Pl.itemList[2][2][0]);
			Assert.Equal(1, Pl.itemList[2][0][0]);
			Assert.Equal(2, obj.objType_);
			Assert.Equal(before + 2, Pl.GetTotalParam()[1]);
			Assert.True(Through(w));
		}

		[Fact]
		public void EquipmentWhoseStoreIsEmptyCannotBeSet()
		{
			RoomObject obj = ap_.room_[0][0].obj_[2];
			Pl.itemList[2][2] = new int[] { 0, 0, 0 };		// 入手済みだが倉庫に無い
			EventWindow w = EventWindow.CreateObjSelectWindow(-1, obj);
			Frame(w, DOWN);
			// With a store count of 0, SELECT neither finishes the window nor leaves step 0, and
			// the slot stays empty.
			Assert.False(Frame(w, SELECT));
			Assert.Equal(0, w.winExeNum_);
			Assert.Equal(0, obj.objType_);
		}

		//---------------------------------------------------------------
		// 作品一覧から送る・出版社
		//---------------------------------------------------------------

		[Fact]
		public void AStockedWorkSentFromTheListIsMailedToThePublisherChosen()
		{
			Comic com = StockComic(1);
			EventWindow w = EventWindow.CreateDetails(-1, null);
			ap_.subEvent.AddElement(w);
			// The first frame lets the details window settle. SELECT then finishes it and appends
			// a type-10 window at the end, which starts at step 3 for a stored manuscript.
			Frame(w);
			Assert.True(Frame(w, SELECT));			// 送作品
			EventWindow send = (EventWindow)ap_.subEvent.LastElement();
			Assert.Equal(10, send.GetWindowType());
			Assert.Equal(3, send.winExeNum_);		// 保存した原稿は出し先から
			Frame(send, RIGHT);
			Frame(send, RIGHT);
			Frame(send, SELECT);					// 竞选大赏 (郵送)
			Assert.Equal(23, send.dialog_.GetWindowType());
			// Backing out of the type-23 publisher dialog returns to step 3 and leaves the comic
			// in state 4. The next SELECT shows publisher 0, and deciding sets publisherIndex_ 0,
			// state 2 and readOneWait_ 3.
			Frame(send, SOFT2);						// 出版社を選ばずに戻る
			Assert.Equal(3, send.winExeNum_);
			Assert.Equal(4, com.comicState_);
			Frame(send, SELECT);
			Assert.True(Shows(ap_.publishData_[0][0].name));
			Frame(send, SELECT);					// 决定
			Assert.Equal(0, com.publisherIndex_);
			Assert.Equal(2, com.comicState_);
			Assert.Equal(3, com.readOneWait_);
			Assert.True(Through(send));
		}

		[Fact]
		public void ThePublisherPageTogglesTheAutomaticRefusalOfShortStories()
		{
			Publisher pub = ap_.publishData_[0][0];
			pub.readOneAutoDenial_ = 1;
			EventWindow w = EventWindow.CreateSelectPublisherWindow(-1, 1);
			Frame(w);
			Assert.True(Shows("手动"));
			// The tap point comes from the position GetAnchorPos gives for a 218-high window in a
			// 240 × 240 area: 60 across and 20 above the window's bottom edge.
			int[] win = GraphicsEx.GetAnchorPos(EventWindow.DISP_WINDOW_WIDTH, 218, 0, 0, 240, 240, 2);
			Tap(w, win[0] + 60, win[1] + 218 - 20);		// 短篇 の切り替え
			Frame(w);
			Assert.Equal(EventWindow.TYPE_AUTO_DENIAL, w.dialog_.GetWindowType());
			int[] dlg = GraphicsEx.GetAnchorPos(EventWindow.DISP_DIALOG_WIDTH, EventWindow.DISP_DIALOG_HEIGHT, 0, 0, 240, 240, 2);
			// Choosing 总是拒绝 changes readOneAutoDenial_ from 1 to 0 and closes the dialog, and the
			// page then shows 拒绝 in place of 手动.
			Tap(w, dlg[0] + 24 + 40, dlg[1] + 100);		// 总是拒绝
			Assert.False(Frame(w));
			Assert.Equal(0, pub.readOneAutoDenial_);
			Assert.Null(w.dialog_);
			Assert.True(Shows("拒绝"));
		}

		//---------------------------------------------------------------
		// 助手の成長・道具
		//---------------------------------------------------------------

		[Fact]
		public void AnAssistantGrowsAndIsPaidMore()
		{
			AssistantData ad = ap_.assiData_[0];
			ap_.human_.AddElement(new Human(ad.headID, ad.bodyID, 0));
			// The old values are copied with Clone because growth changes param_ in place.
			int[] param = (int[])ad.param_.Clone();
			int pay = ad.pay_;
			EventWindow w = EventWindow.CreateGrowAssi(-1);
			ap_.subEvent.AddElement(w);
			Frame(w);
			// SELECT starts the growth, adding one pop-up and stacking a type-24 window. Once that
			// window finishes, both params are up by 1 and the pay is up by 2.
			Assert.True(Frame(w, SELECT));
			Assert.Equal(1, ap_.popUpMessage.Size());
			EventWindow grow = Top();
			Assert.Equal(24, grow.GetWindowType());
			Assert.True(Through(grow));
			Assert.Equal(param[0] + 1, ad.param_[0]);
			Assert.Equal(param[1] + 1, ad.param_[1]);
			Assert.Equal(pay + 2, ad.pay_);
		}

		[Fact]
		public void WithoutAssistantsOrRoomToGrowOnlyAMessageIsShown()
		{
			EventWindow w = EventWindow.CreateGrowAssi(-1);
			ap_.subEvent.AddElement(w);
			// With no assistant, the window finishes on its first frame and leaves a type-3
			// message.
			Assert.True(Frame(w));
			Assert.Equal(3, Top().GetWindowType());		// 没有助手

			ap_.subEvent.RemoveAllElements();
			AssistantData ad = ap_.assiData_[0];
			// With params already at maxParam there is no room to grow. SELECT does not finish the
			// window, a type-3 message is stacked, and no pop-up is added.
			ad.param_ = (int[])ad.maxParam.Clone();
			ap_.human_.AddElement(new Human(ad.headID, ad.bodyID, 0));
			w = EventWindow.CreateGrowAssi(-1);
			Assert.False(Frame(w, SELECT));
			Assert.Equal(3, Top().GetWindowType());		// 无法继续提升
			Assert.Equal(0, ap_.popUpMessage.Size());
		}

		[Fact]
		public void UsingAnItemRaisesTheSkillAndConsumesIt()
		{
			RoomObject obj = ap_.room_[0][0].obj_[2];
			obj.item_ = ObjectBase.CreateItem(0, 0, 0);
			// The effect rows are read as {skill index, amount}, and only the first row is checked
			// against skillState.
			int[][] up = ap_.dataList_[obj.item_.effectNum_];
			int before = Pl.skillState[up[0][0]];
			EventWindow w = EventWindow.CreateUseItem(-1, obj, 0);
			Frame(w);
			Assert.True(Shows(obj.item_.name_));
			Assert.True(Frame(w, SELECT));			// 是
			Assert.Null(obj.item_);
			Assert.Equal(before + up[0][1], Pl.skillState[up[0][0]]);
			EventWindow paramUp = Top();
			Assert.Equal(EventWindow.TYPE_PARAM_UP, paramUp.GetWindowType());
			Assert.True(Through(paramUp));			// 能力上升了 を見て閉じる
		}

		[Fact]
		public void RefusingTheItemWhenExhaustedSendsTheArtistToHospital()
		{
			RoomObject obj = ap_.room_[0][0].obj_[2];
			obj.item_ = ObjectBase.CreateItem(7, 0, 0);		// 特效药
			// actionState[3] = 1 with window mode 1 is the exhausted case. Answering 否 clears the
			// flag, keeps the item, and stacks a type-3 message.
			Pl.actionState[3] = 1;
			EventWindow w = EventWindow.CreateUseItem(-1, obj, 1);
			Frame(w, RIGHT);
			Assert.True(Frame(w, SELECT));			// 否
			Assert.Equal(0, Pl.actionState[3]);
			Assert.NotNull(obj.item_);
			Assert.Equal(3, Top().GetWindowType());	// 体力耗尽 入院了
		}

		//---------------------------------------------------------------
		// 読者層・漫画奖
		//---------------------------------------------------------------

		[Fact]
		public void ClosingTheFanListAddsTheFansAndTheirExp()
		{
			Publisher pub = ap_.publishData_[0][0];
			int layer = pub.fanLayer_[0][1];
			// The array has one slot per fan layer plus one. add[0] goes to the player's fans and
			// add[1] to layer 0's count, fanLayer_[0][1].
			int[] add = new int[pub.fanLayer_.Length + 1];
			add[0] = 5;
			add[1] = 7;
			EventWindow w = EventWindow.CreateFanList(-1, pub, add);
			Assert.True(Through(w));
			Assert.Equal(5, Pl.playerFan_);
			Assert.Equal(layer + 7, pub.fanLayer_[0][1]);
			Assert.Equal(6, Pl.stateList[13]);		// (12 / 5) * 1.5 + 3
			Assert.Equal(EventWindow.TYPE_GET_EXP, Top().GetWindowType());
		}

		[Fact]
		public void TheTrophyListTurnsItsPagesAtTheEdges()
		{
			EventWindow w = EventWindow.CreateTrophy(-1, int.MinValue);
			Frame(w);
			Assert.True(Shows("漫画奖一览1/2"));
			// Three RIGHT presses from column 0 cross to page 2 at column 0, and LEFT from there
			// returns to page 1 at column 2, so each page holds columns 0 to 2. SOFT2 closes the
			// list.
			Frame(w, RIGHT);
			Frame(w, RIGHT);
			Frame(w, RIGHT);
			Assert.True(Shows("漫画奖一览2/2"));
			Assert.Equal(0, w.trophyFocus_.x);
			Frame(w, LEFT);
			Assert.True(Shows("漫画奖一览1/2"));
			Assert.Equal(2, w.trophyFocus_.x);
			Assert.True(Frame(w, SOFT2));
		}

		//---------------------------------------------------------------
		// 依頼
		//---------------------------------------------------------------

		/** 依頼の会話を終え、choice (0 接受 1 拒绝) を選び、返事の会話を終える */
		private void AnswerRequest(EventWindow w, int choice)
		{
			// Step 1 is the answer choice. RIGHT moves the cursor from 接受 to 拒绝 before SELECT.
			Through(w, () => w.winExeNum_ == 1);
			if (choice == 1) {
				Frame(w, RIGHT);
			}
			Frame(w, SELECT);
			Assert.True(Through(w));
		}

		[Fact]
		public void AcceptingAShortStoryRequestSetsItsDeadline()
		{
			Publisher pub = ap_.publishData_[0][0];
			// Confidence 1 leads to a short-story request: request state 1, deadLine_ copied from
			// the window's deadLineDay_, and deadLinePlus_ reset to 0.
			pub.confidence_ = 1;
			pub.deadLinePlus_ = 1;
			EventWindow w = EventWindow.CreateRequest(-1, pub);
			AnswerRequest(w, 0);
			Assert.Equal(pub.ID, Pl.requestIndex_);
			Assert.Equal(1, Pl.requestState_[pub.ID]);
			Assert.Equal(w.deadLineDay_, pub.deadLine_);
			Assert.True(0 < pub.deadLine_);
			Assert.Equal(0, pub.deadLinePlus_);
			Assert.Equal(1, ap_.subEvent.Size());		// 原稿が無い: 固定イベント 2
		}

		[Fact]
		public void AcceptingASerialRequestGivesTwelveDays()
		{
			Publisher pub = ap_.publishData_[0][0];
			// Confidence 4 leads to a serial request: state 2, twelve days, and one more
			// exeSerialNum_. With a manuscript in stock, nothing is left on the stack.
			pub.confidence_ = 4;
			int serials = pub.exeSerialNum_;
			StockComic(1);
			EventWindow w = EventWindow.CreateRequest(-1, pub);
			AnswerRequest(w, 0);
			Assert.Equal(2, Pl.requestState_[pub.ID]);
			Assert.Equal(12, pub.deadLine_);
			Assert.Equal(serials + 1, pub.exeSerialNum_);
			Assert.Equal(0, ap_.subEvent.Size());
		}

		[Fact]
		public void RefusingARequestLowersTheConfidence()
		{
			Publisher pub = ap_.publishData_[0][0];
			pub.confidence_ = 2;
			// Refusing takes confidence from 2 to 1, clears noRequestModeFlag_ and the request
			// index, and stacks the confidence-change window.
			pub.noRequestModeFlag_ = 1;
			EventWindow w = EventWindow.CreateRequest(-1, pub);
			AnswerRequest(w, 1);
			Assert.Equal(1, pub.confidence_);
			Assert.Equal(0, pub.noRequestModeFlag_);
			Assert.Equal(int.MinValue, Pl.requestIndex_);
			Assert.Equal(EventWindow.TYPE_CONFIDENCE_CHANGE, Top().GetWindowType());
		}

		//---------------------------------------------------------------
		// 締切
		//---------------------------------------------------------------

		/** 締切の会話を終え、choice (0 交原稿 1 延长死线 2 不交稿) を選ぶ */
		private void ChooseAtDeadline(EventWindow w, int choice)
		{
			Through(w, () => w.winExeNum_ == 1);
			// The choices are listed vertically, so DOWN is pressed once for each step down to the
			// chosen index.
			for (int i = 0; i < choice; i++) {
				Frame(w, DOWN);
			}
			Frame(w, SELECT);
		}

		[Fact]
		public void HandingOverOnTheDeadlineStartsTheSerial()
		{
			Publisher pub = Requested(2);
			Comic com = StockComic(5);
			Comic draft = new Comic();
			draft.comicState_ = 1;
			ap_.comicList_.AddElement(draft);
			// Set to 3 so the test can see that starting the serial resets it to 0.
			Pl.serialPlanHistory_[1] = 3;
			EventWindow w = EventWindow.CreateDeadLine(-1);
			ChooseAtDeadline(w, 0);
			// With a stored work, handing over moves to step 2, where the manuscript is picked.
			Assert.Equal(2, w.winExeNum_);
			Assert.True(Frame(w, SELECT));				// この原稿
			// serialIndex_ takes the comic's createID_ 5, and createType_ becomes 2. The comic
			// becomes state 12, chapter 1, under this publisher. The draft in state 1 is removed
			// from the list, and the next-serial window is queued.
			Assert.Equal(5, Pl.serialIndex_);
			Assert.Equal(2, Pl.createType_);
			Assert.Equal(1, com.serialNum_);
			Assert.Equal(12, com.comicState_);
			Assert.Equal(pub.ID, com.publisherIndex_);
			Assert.Equal(0, Pl.serialPlanHistory_[1]);
			Assert.False(ap_.comicList_.RemoveElement(draft));	// 描きかけは捨てる
			Assert.True(Queued(EventWindow.TYPE_NEXT_SERIAL));
		}

		[Fact]
		public void HandingOverWithNothingStockedOnlyTellsSo()
		{
			Requested(1);
			EventWindow w = EventWindow.CreateDeadLine(-1);
			ChooseAtDeadline(w, 0);
			Assert.Equal(1, w.winExeNum_);
			Assert.Equal(3, Top().GetWindowType());		// 原稿没有保存
		}

		[Fact]
		public void TheDeadlineIsExtendedOnlyOnce()
		{
			Publisher pub = Requested(1);
			pub.deadLine_ = 0;
			EventWindow w = EventWindow.CreateDeadLine(-1);
			ChooseAtDeadline(w, 1);
			Assert.True(Through(w));
			// deadLine_ goes from 0 to 1, and deadLinePlus_ 1 records the single extension that
			// was used.
			Assert.Equal(1, pub.deadLine_);
			Assert.Equal(1, pub.deadLinePlus_);

			pub.deadLine_ = 0;
			w = EventWindow.CreateDeadLine(-1);
			ChooseAtDeadline(w, 1);
			Through(w, () => w.winExeNum_ == 1);		// もう延ばせない: 選び直し
			Assert.Equal(0, pub.deadLine_);
		}

		[Fact]
		public void RefusingTwiceOnTheDeadlineEndsTheRequest()
		{
			Publisher pub = Requested(1);
			pub.confidence_ = 3;
			EventWindow w = EventWindow.CreateDeadLine(-1);
			ChooseAtDeadline(w, 2);
			// The first refusal only asks again at step 1 and leaves confidence at 3. Confirming
			// then lowers it to 1, sets visitWait_ to 2, and clears both the request state and
			// serialIndex_.
			Through(w, () => w.winExeNum_ == 1);		// 一度目は念を押される
			Assert.Equal(3, pub.confidence_);
			Frame(w, SELECT);							// 不交稿 のまま
			Assert.True(Through(w));
			Assert.Equal(1, pub.confidence_);
			Assert.Equal(2, pub.visitWait_);
			Assert.Equal(0, Pl.requestState_[0]);
			Assert.Equal(int.MinValue, Pl.serialIndex_);
			Assert.Equal(EventWindow.TYPE_CONFIDENCE_CHANGE, Top().GetWindowType());
		}

		//---------------------------------------------------------------
		// 読み切りの結果
		//---------------------------------------------------------------

		/** 出版社 0 に届いて読まれる原稿 */
		private Comic ReadComic(int param)
		{
			// Request state 3 on publisher 0, and a comic in state 9 addressed to it with params 0
			// to 3 all equal to param.
			Requested(3);
			Comic com = StockComic(1);
			com.comicState_ = 9;
			com.publisherIndex_ = 0;
			for (int i = 0; i < 4; i++) {
				com.param_[i] = param;
			}
			return com;
		}

		[Fact]
		public void AnAcceptedOneShotPaysItsFeeAndRaisesTheConfidence()
		{
			Publisher pub = ap_.publishData_[0][0];
			pub.confidence_ = 1;
			Comic com = ReadComic(Comic.PARAM_MAX);
			int exp = Pl.stateList[13];
			EventWindow w = EventWindow.CreateReadOneResult(-1, com);
			// CreateReadOneResult decides before any frame runs. With all params at PARAM_MAX the
			// comic goes to state 10 and the request state is cleared.
			Assert.Equal(10, com.comicState_);
			Assert.Equal(0, Pl.requestState_[0]);
			Through(w, () => w.winExeNum_ == 1);
			// The fee is shown at step 1 and held in eventAfterAddMoney_. Finishing raises
			// confidence from 1 to 2, adds 9 experience, and leaves an evaluation window on top
			// with the fan list queued.
			Assert.True(0 < w.readOneResultPay_);
			Assert.Equal(w.readOneResultPay_, ap_.eventAfterAddMoney_);
			Assert.True(Through(w));
			Assert.Equal(2, pub.confidence_);
			Assert.Equal(exp + 9, Pl.stateList[13]);
			Assert.Equal(EventWindow.TYPE_EVALUATION, Top().GetWindowType());
			Assert.True(Queued(EventWindow.TYPE_FAN_LIST));
		}

		[Fact]
		public void ARejectedOneShotPaysNothingAndThePublisherWaits()
		{
			Publisher pub = ap_.publishData_[0][0];
			pub.confidence_ = 1;
			Comic com = ReadComic(0);
			EventWindow w = EventWindow.CreateReadOneResult(-1, com);
			// With all params at 0 the comic goes to state 11 and visitWait_ to 2. Nothing is
			// paid, and confidence stays 1.
			Assert.Equal(11, com.comicState_);
			Assert.Equal(2, pub.visitWait_);
			Assert.True(Through(w));
			Assert.Equal(0, ap_.eventAfterAddMoney_);
			Assert.Equal(1, pub.confidence_);
			Assert.Equal(EventWindow.TYPE_EVALUATION, Top().GetWindowType());
		}

		//---------------------------------------------------------------
		// 引っ越し
		//---------------------------------------------------------------

		[Fact]
		public void MovingHouseRebuildsTheRoomsAndCarriesTheEquipment()
		{
			// A GameScene is made the current form and the stack is emptied before the move runs.
			GameScene scene = new GameScene();
			mainClass.form_ = scene;
			ap_.subEvent.RemoveAllElements();
			ap_.room_[0][0].obj_[2].Init(2, 2, 0);			// 数位板 を置いている
			EventWindow w = EventWindow.CreateMove(-1);
			Assert.True(Through(w));
			// stateList[11] becomes 1. Row 0 takes its room count from roomSet[1][1] and its first
			// room type from roomSet[1][2], and itemList[4][2][1] is 0 afterwards.
			Assert.Equal(1, Pl.stateList[11]);
			Assert.Equal(AppData.roomSet[1][1], ap_.room_[0].Length);
			Assert.Equal(AppData.roomSet[1][2], ap_.room_[0][0].roomType_);
			Assert.Equal(0, Pl.itemList[4][2][1]);			// 装饰窗 が付いてくる
			java.util.Vector all = ap_.GetRoomAllObj();
			bool tablet = false;
			for (int i = 0; i < all.Size(); i++) {
				RoomObject o = (RoomObject)all.ElementAt(i);
				// The tablet placed before the move must still be among the room objects
				// afterwards.
				tablet |= o.defType == 2 && o.objType_ == 2;
			}
			Assert.True(tablet);

			// After the second move, recomputing with UpdateEquip must give the same totals, so
			// the move itself leaves them current.
			w = EventWindow.CreateMove(-1);				// 屋敷へ: 器材の能力を数え直す
			Assert.True(Through(w));
			int[] total = Pl.GetTotalParam();
			Pl.UpdateEquip();
			Assert.Equal(Pl.GetTotalParam(), total);
		}

		[Fact]
		public void FoundAssistantsNeedARoomUnlessAnAssistantRoomIsBuilt()
		{
			java.util.Vector found = new java.util.Vector();
			found.AddElement(new int[] { 0 });
			Room none = ap_.room_[1][1];
			// With an assistant room (type 9) at [1][1], the find finishes and CheckExeEvent(43)
			// stays true. Once the empty square is back, the find runs event 43 and the check
			// turns false.
			ap_.room_[1][1] = new Room(9, 1, 1);			// 助手室
			Assert.True(Through(EventWindow.CreateFindAssi(-1, found)));
			Assert.True(ap_.CheckExeEvent(43));			// 家里没有助手能用的房间 (一度きり) はまだ

			ap_.room_[1][1] = none;
			Assert.True(Through(EventWindow.CreateFindAssi(-1, found)));
			Assert.False(ap_.CheckExeEvent(43));
		}
	}
}
