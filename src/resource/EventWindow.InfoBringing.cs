/*
 * Handles several modes of the event window: knowledge-event progress, a score breakdown, a
 * comic-stat legend, newly found publishers, the life-rhythm settings and a timed comment
 * sequence. Each static Create method builds an EventWindow with its mode constant and stores that
 * mode's data in instance fields. The matching Pro method runs input and counters and returns true
 * when a closing key or end condition is met, otherwise false. The Draw method renders from the
 * same fields and registers touch areas. The Pro and Draw pairs share winFocus_, scrollFocus_,
 * findCompanyList_ with newFindAnimCount_, and bringingStep_ with bringingCount_.
 */
namespace resource
{
	using Graphics = bririlin.unity.ui.Graphics;
	using Canvas = bririlin.unity.ui.Canvas;
	
	using main;
	using java.util;
	using script;
	using objects;
	using mySystem.lib.graphics;
	using mySystem.ui;
	
	public partial class EventWindow
	{
		/// <summary> 知己宴のイベント表示 </summary>		
		void DrawKnowEvent(Graphics g)
		{
			// w:230 h:132
			int dlg_w = DISP_DIALOG_WIDTH, dlg_h = DISP_DIALOG_HEIGHT;

			AppData.DrawWindow(g, 0, "事件",
					dlg_w, dlg_h, 1,  null, true, false);
			

			// The clip height is knowEventAnim_, so the text area is revealed downward as that
			// counter grows; the face drawn after ClearClipEx gets its own clip.
			GraphicsEx.SetClipEx(g, 37, 28, 159, knowEventAnim_);
			
			// icon stays -1 unless mode 1 picks an effect, and it is read only in the winExeNum_
			// == 1 block at the end.
			int icon = -1;
			if (winExeNum_ == 0) {
				// The episode number starts two below serialNum_ and rises only for filled slots.
				// Example: serialNum_ 10 with slots 4 and 6 filled gives rows "8话" and "9话".
				int serial = winCom_.serialNum_ - 2;
				int j = 0;
				// Scanning starts at index 4, so the first four history entries are never shown.
				// int.MinValue marks an empty slot that uses no row.
				for (int i = 4; i < winCom_.knowEffectHistory_.Length; i++) {
					if (winCom_.knowEffectHistory_[i] != int.MinValue) {
						// 漫画名「」
						g.SetColor(  22, 110, 255);
						// j counts only drawn rows, so empty slots leave no gaps; rows are 18 px
						// apart.
						GraphicsEx.DrawAnchorString(g, serial+"话", 65, 48+j*18, 4);
						GraphicsEx.DrawStringEx(g, "｢",77,48+j*18);
						GraphicsEx.DrawStringEx(g, "｣",161,48+j*18);
						g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);

						// Each stored history value is an index into ap_.knowEffect_.
						KnowEffect KnowEffect_p = ap_.knowEffect_[winCom_.knowEffectHistory_[i]];
						GraphicsEx.DrawAnchorString(g, KnowEffect_p.name_, 77, 48+j*18, 90, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
						++serial;
						++j;
					}
				}				
				
				// メインコメント
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawStringEx(g, "继续的话…", 59, 112);
				
				// 決定キーを入力できるようにする
				AddTouchListEx(2, 0, 0, 0, 0, 0, null);
			}
			if (winExeNum_ == 1) {
				// 次の話：(turn+1)
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawStringEx(g, "下一回", 76, 42);
				
				// 漫画名
				g.SetColor(22, 110, 255);
				GraphicsEx.DrawAnchorString(g, (winCom_.serialNum_+1)+"话", 65, 68, 4);
				GraphicsEx.DrawStringEx(g, "｢",77,68);
				GraphicsEx.DrawStringEx(g, "｣",161,68);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				
				int effect_id = int.MinValue;
				// The int.MinValue guard keeps the first effect whose CheckExEffect passes, even
				// though the loop runs over every effect.
				for(int i = 0; i < ap_.knowEffect_.Length; i++) {
					if(effect_id == int.MinValue && ap_.knowEffect_[i].CheckExEffect(winCom_)) {
						effect_id = i;
					}
				}
				KnowEffect KnowEffect_p = ap_.knowEffect_[effect_id];
				// effectType_ picks the balloon drawn over the extra image below.
				icon = KnowEffect_p.effectType_;
				GraphicsEx.DrawAnchorString(g, KnowEffect_p.name_, 77, 68, 90, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawStringEx(g, "就要达成了", 60, 112);
				
				// 決定キーを入力できるようにする
				AddTouchListEx(2, 0, 0, 0, 0, 0, null);
			}
			

			// ライン(点滅で表示)
			if (blinkCount_.BlinkCount()) {
				// 5フレーム点滅
				GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(1), 185, 110, 86, 21, 7,5);
			}
			GraphicsEx.ClearClipEx(g);
			// 主人公(サブ)の顔
			GraphicsEx.SetClipEx(g, 12, 88, 24, 27);
			Human.DrawHuman(g, 0, ap_.player.headID_,ap_.player.bodyID_, 16, 105);
			GraphicsEx.ClearClipEx(g);

			if(winExeNum_ == 1) {
				// 明日知己宴
				if(89 <= knowEventAnim_) {
					// The image and balloon appear only once knowEventAnim_ reaches 89. icon
					// values other than 1 or 2 draw the image with no balloon.
					GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(37), 12, 76);
				
					
					// 吹出しはマイスプライトを使う
					if(icon == 1) {
						// プレゼント
						MySprite sp = ObjectBase.balloonList[73];
						GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(8), sp, 12+12, 76+3);
					}
					if(icon == 2) {
						// talent
						MySprite sp = ObjectBase.balloonList[20];
						GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(8), sp, 12+12, 76+3);
					}
				}
			}
		}
		

		/// <summary>
		/// 得分明细
		/// </summary>
		/// <returns>The play point.</returns>
		/// <param name="after">After.</param>
		/// <param name="point">Point.</param>
		/// <param name="title">Title.</param>
		public static EventWindow CreatePlayPoint(int after, NetRankPoint point, string title)
		{
			// The rank data and title are kept for DrawPlayPoint to read on every frame.
			EventWindow ins = new EventWindow(TYPE_PLAY_POINT, after, 1);
			ins.rankPoint_ = point;
			ins.rankTitle_ = title;
			return ins;
		}
		/// <summary>
		/// Cancel closes the list. Up and down move winFocus_[0] cyclically over 8 rows and shift
		/// scrollFocus_ so that the focused row stays within the 5 visible rows.
		/// </summary>
		bool ProPlayPoint()
		{
			gc_.SetSoftLabel("", "返回", null, null);			
			if(CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL) == true) {
				return true;
			}
			
			bool flgUp		= CanvasEx.GetKeyDtoA(gc_, Canvas.KEY_UP);
			bool flgDown	= CanvasEx.GetKeyDtoA(gc_, Canvas.KEY_DOWN);
			
			// 選択肢
			int itemCount = 8;

			// 縦スクロール設定
			int viewMaxNum = 5;
			
			if(0 < itemCount) {
				if(CanvasEx.GetKeyDtoA(gc_, Canvas.KEY_UP)) {
					// Moving up from row 0 wraps to row 7, since (0-1+8)%8 = 7. The branch below
					// then sets scrollFocus_ to 8-5 = 3, so rows 3–7 are shown.
					winFocus_[0] = (winFocus_[0]-1+itemCount)%itemCount;
					
					if(viewMaxNum-1 < itemCount) {
						// When focus moves above the top visible row, the view scrolls up by one.
						if(winFocus_[0] < scrollFocus_) {
							scrollFocus_ --;
						}
						if(winFocus_[0] == (itemCount-1)) {
							scrollFocus_ = itemCount-viewMaxNum;
						}
					}
					
					if(winFocus_[0] == 0) {
						scrollFocus_ = 0;
					}
				}
				if(CanvasEx.GetKeyDtoA(gc_, Canvas.KEY_DOWN)) {
					winFocus_[0] = (winFocus_[0]+1)%itemCount;
					
					if(viewMaxNum-1 < itemCount) {
						// When focus passes the bottom visible row, the view scrolls down by one.
						// Example: with scrollFocus_ 0 and focus 5, 0+4 < 5 gives scrollFocus_ 1.
						if(scrollFocus_+viewMaxNum-1 < winFocus_[0]) {
							scrollFocus_ ++;
						}
					}
					
					// Wrapping down from row 7 to row 0 resets the view to the top.
					if(winFocus_[0] == 0) {
						scrollFocus_ = 0;
					}
				}
			}
			
			return false;
		}
		void DrawPlayPoint(Graphics g)
		{
			// w:216+20 h:218
			int dlg_w = DISP_WINDOW_WIDTH, dlg_h = 218;
			
			AppData.DrawWindow(g, -1, rankTitle_,
					dlg_w, dlg_h, 1,  null, true, false);
			
			

			// 下のBoxを描画
			AppData.DrawBox(g, 8, 42, 218, 164);

			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLUE);
			GraphicsEx.DrawStringEx(g, rankPoint_.name_, 17, 38);
			
			// ポイント
			g.SetColor(200, 100, 60);
			// The total uses highScore and falls back to ColHighScore() when that is zero or
			// negative.
			long totalPoint = rankPoint_.highScore;
			if(totalPoint <= 0) {
				totalPoint = rankPoint_.ColHighScore();
			}
			GraphicsEx.DrawAnchorString(g, CanvasEx.CommaSeparate(totalPoint)+"P", 148, 38, 65, 0, 4);

			// ポイント計算表示部		
			string[] str = {
						"清关奖励",
						"奖杯获得数",
						"最大资金",
						"最大杂志贩卖数", 
						"漫画家等级", 
						"创作漫画数", 
						"计划数量",
						"资产排名",
				};
			
			int viewPos = scrollFocus_;
			int viewTotalNum = str.Length;
			if(viewPos < 0) {
				viewPos = 0;
			}
			
			// 縦スクロール設定
			int viewMaxNum = 5;
			// This branch runs only when the list has four entries or fewer; with eight entries,
			// 8-4 > 0, so it is skipped.
			if((viewTotalNum-(viewMaxNum-1) <= 0)) {
				viewPos = 0;
				viewTotalNum  = 0;
				viewMaxNum = 1;
			}
			
			int[] offSetPos = GraphicsEx.GetOffSetPos();
			
			// スコアVerticalScrollPart
			DrawVerticalScroll(g, DISP_SCROLL_BAR_X, 42, 3, 164+1, -1, viewTotalNum, viewMaxNum);
			
			// ここから下に、必要なコメントデータ
			long rankPoint = rankPoint_.moneyRank_;
			// A rank outside 1..ranking_.Length-1 is treated as 101, which makes the rank bonus
			// below zero.
			if(rankPoint_.moneyRank_ <= 0 || ap_.ranking_.Length <= rankPoint_.moneyRank_) {
				rankPoint = 101;
			}
			// Row order must match str and param. The last row is (101-rank)*100000, so rank 1
			// gives 10,000,000 and rank 101 gives 0. The divisions are integer divisions.
			long[] param_int = {
				rankPoint_.clearBonus_,
				rankPoint_.winningBonus_*1000000,
				rankPoint_.maxMoney_/10000,
				rankPoint_.maxSaleNum_/100,
				rankPoint_.comicRank_*1000000,
				rankPoint_.createComicNum_*100,
				rankPoint_.openPlanNum_*100000,
				(rankPoint-101)*-1*100000,
			};
			
			string sClearBonus = "未清关";
			if(0 < rankPoint_.clearBonus_) {
				sClearBonus = "清关";
			}
			// The same range check as rankPoint shows a label instead of a number for out-of-range
			// ranks.
			string sRank = rankPoint_.moneyRank_ + "位";
			if(rankPoint_.moneyRank_ <= 0 || ap_.ranking_.Length <= rankPoint_.moneyRank_) {
				sRank = "圏外";
			}
			
			string[] param = {
						sClearBonus,
						rankPoint_.winningBonus_+"/" +ap_.trophyList_.Length,
						CanvasEx.CommaSeparate(rankPoint_.maxMoney_)+"万",
						CanvasEx.CommaSeparate(rankPoint_.maxSaleNum_)+"册",
						"等级"+rankPoint_.comicRank_,
						""+rankPoint_.createComicNum_+"作",
						""+rankPoint_.openPlanNum_+"/14",
						sRank,
				};
				
			// cr is the focused row's slot within the window (0–4). It stays 0 if focus lies
			// outside scrollFocus_..scrollFocus_+4.
			int cr = 0;
			if(scrollFocus_ == winFocus_[0]) {
				cr = 0;
			}
			if(scrollFocus_+1 == winFocus_[0]) {
				cr = 1;
			}
			if(scrollFocus_+2 == winFocus_[0]) {
				cr = 2;
			}
			if(scrollFocus_+3 == winFocus_[0]) {
				cr = 3;
			}
			if(scrollFocus_+4 == winFocus_[0]) {
				cr = 4;
			}
			
			
			// Each row is 32 px tall and drawn as two 16 px bands: label and value on top, points
			// below.
			int mag =  32;
			g.SetColor(182, 233, 255);
			
			int viewCount = 0;
			// Draws up to five rows from scrollFocus_ and skips indices past the end. viewCount
			// gives the vertical slot of each row.
			for(int i = scrollFocus_; i < scrollFocus_+5; i++) {
				if(i < param_int.Length) {
					//前半
					g.SetColor(230, 230, 255);
	 				GraphicsEx.FillRectEx(g, 12-2, 58+viewCount*mag-15, 216, mag/2);
	
					//後半
					g.SetColor(255, 255, 255);
	 				GraphicsEx.FillRectEx(g, 12-2, 58+viewCount*mag-15+mag/2, 216, mag/2);
	
					g.SetColor(GraphicsEx.DEFAULT_COLOR_BLUE);
					GraphicsEx.DrawStringEx(g, str[i], 17, 58+viewCount*mag-1);
					GraphicsEx.DrawAnchorString(g, param[i], 110, 58+viewCount*mag-1, 92, 0, 4);
					GraphicsEx.DrawStringEx(g, "→", 63, 73+viewCount*mag-1);
					g.SetColor(200, 100, 60);
					GraphicsEx.DrawAnchorString(g, CanvasEx.CommaSeparate(param_int[i])+" P", 110, 74+viewCount*mag-2 -1, 92, 0, 4);
					viewCount++;
				}
			}
			
			// カーソル
			g.SetColor(GraphicsEx.DEFAULT_CURSOR_COLOR);
			// The cursor outlines the upper band of slot cr.
			GraphicsEx.DrawRectEx(g, 12-2, 58+cr*mag-15, 215, mag/2 -1);
		}
		
		/// <summary>
		/// 漫画能力表示 </summary>
		/// <returns>The comic param info x.</returns>
		/// <param name="after">After.</param>
		public static EventWindow CreateComicParamInfo(int after)
		{
			return new EventWindow(TYPE_COMIC_PARAM_INFO, after, 1);
		}
		bool ProComicParamInfo()
		{
			gc_.SetSoftLabel("", "返回", null, null);			
			// Either OK or cancel closes this legend.
			if(CanvasEx.GetKeyD(gc_, Canvas.KEY_OK) == true
			   || CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL) == true) {
				return true;
			}
			
			return false;
		}
		
		
		void DrawComicParamInfo(Graphics g)
		{
			// w:230 h:132
			int dlg_w = DISP_DIALOG_WIDTH, dlg_h = DISP_DIALOG_HEIGHT;

			AppData.DrawWindow(g, 0, "漫画说明",
					dlg_w, dlg_h, 1,  null, true, false);
			string[] str = {
							"画力   … 作画的质量",
							"角色   … 登场角色的魅力",
							"故事   … 故事的有趣程度",
							"个性   … 别人没有的优点",
					};
			
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			for(int i = 0; i < str.Length; i++) {
				// The source offset 15*i takes the i-th 15x15 icon from a vertical strip, matching
				// text row i.
				GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(39), 12+12+1, 37+i*18, 0, 15*i, 15, 15);
				GraphicsEx.DrawStringEx(g, str[i], 46, 49+i*18);
			}
		

			AddTouchListEx(2, 0, 0, 0, 0, 0, null);
		}

		/// <summary>
		/// 发现新的出版社 </summary>
		/// <returns>The find company.</returns>
		/// <param name="after">After.</param>
		/// <param name="v">V.</param>
		public static EventWindow CreateFindCompany(int after, Vector v)
		{
			// Each element of v is an int[] whose first value indexes publishData_ for the
			// player's myRoad_.
			EventWindow ins = new EventWindow(TYPE_FIND_COMPANY, after, 1);
			ins.findCompanyList_ = v;
			return ins;
		}
		bool ProFindCompany()
		{
			gc_.SetSoftLabel("", "", null, null);
			
			// The counter is 0 at the start of each entry, because it is reset after each advance,
			// so the sound plays once per publisher shown.
			if(newFindAnimCount_ == 0) {
				// SE鸣らす
				ap_.sndMana_.PlaySe(7);
			}
			// Rising 4 per frame and clamped at 87, the reveal takes 22 frames (4*22 = 88). Input
			// is accepted only after that.
			newFindAnimCount_ += 4;
			if(87 <= newFindAnimCount_ ) {
			 	newFindAnimCount_ = 87;
				// 入力受け付け
				if(CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
					// OK drops the shown entry and restarts the animation for the next one.
					// Emptying the list, or pressing OK on an already empty list, closes the
					// window.
					if(0 < findCompanyList_.Size()) {
						findCompanyList_.RemoveElementAt(0);
						
						newFindAnimCount_ = 0;
						
						if(findCompanyList_.Size() <= 0) {
							// すべて見終わったら終了
							return true;
						}
					}
					else {
						return true;
					}
				}
			}
			
			return false;
		}
		
		void DrawFindCompany(Graphics g)
		{
			// w:230 h:132
			int dlg_w = DISP_DIALOG_WIDTH, dlg_h = DISP_DIALOG_HEIGHT;

			AppData.DrawWindow(g, 0, "新发现",
					dlg_w, dlg_h, 1,  null, true, false);
			

			// The blink counter is advanced here with its result unused; the line and the mark
			// below read GetFlag.
			blinkCount_.BlinkCount();
			GraphicsEx.SetClipEx(g, 0, 29, 206, newFindAnimCount_);
			
			// Element 0 is read with no size check, so the list must be non-empty when drawn.
			int rivalVal = ((int[])findCompanyList_.ElementAt(0))[0];
			
			string rival_name = ap_.publishData_[ap_.player.myRoad_][rivalVal].name;
			
			ap_.publishData_[ap_.player.myRoad_][rivalVal].Draw(g, 25, 34);

			
			g.SetColor(26, 121, 236);
			GraphicsEx.DrawAnchorString(g, "出版社", 83, 49, 113, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);

			// The whole quoted name is measured so that GetAnchorPos centers it in 113 px from x
			// 83. The brackets and name are then drawn in separate colors, with extra pixel gaps
			// added to each x.
			int wid = g.GetFont(null ).StringWidth("｢"+rival_name+"｣");
			int [] pos = GraphicsEx.GetAnchorPos(wid, 0, 83, 69, 113, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);

			g.SetColor(26, 121, 236);
			GraphicsEx.DrawStringEx(g, "｢", pos[0]-3, 69);

			int hankaku_wid = g.GetFont(null ).StringWidth("｢");
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawStringEx(g, rival_name, pos[0]+hankaku_wid+5-3, 69);

			int name_wid = g.GetFont(null ).StringWidth(rival_name);
			g.SetColor(26, 121, 236);
			GraphicsEx.DrawStringEx(g, "｣", pos[0]+hankaku_wid+name_wid+5+5-3, 69);

			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawStringEx(g, "发现了", 55, 110);


			// ライン(点滅で表示)
			if (blinkCount_.GetFlag()) {
				// 5フレーム点滅
				GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(1), 186, 109, 86, 21, 7, 5);
			}
			GraphicsEx.ClearClipEx(g);
			// 主人公(サブ)の顔
			GraphicsEx.SetClipEx(g, 12, 86, 26, 29);
			Human.DrawHuman(g, 0, ap_.player.headID_,ap_.player.bodyID_, 4+8, 104);
			GraphicsEx.ClearClipEx(g);

			// ！を描画
			if (blinkCount_.GetFlag()) {
				DrawMark(g, 19, 76, 3);
			}
			
			// 戻るキーを入力できるようにする
			AddTouchListEx(2, 0, 0, 0, 0, 0, null);
		}
		
		
				
		
		/// <summary>
		/// 节奏修改 </summary>
		/// <returns>The change rhythm.</returns>
		/// <param name="after">After.</param>
		public static EventWindow CreateChangeRhythm(int after)
		{
			EventWindow ins = new EventWindow(TYPE_CHANGE_RHYTHM, after, 1);
			// The working rhythm is saved at creation, so on close ProChangeRhythm can tell
			// whether it changed.
			ins.changeRhythmOldState_ = ins.ap_.player.stateList[9];
			return ins;
		}
		
		bool ProChangeRhythm()
		{
			// Row 0 edits the working rhythm and row 1 edits lifeRhythm_. FocusPro is given 3 as
			// the number of choices for either value.
			winFocus_[0] = FocusPro(winFocus_[0], 2, 0);
			
			if(0 == winFocus_[0]) {
				// 仕事中の変更
				ap_.player.stateList[9] = FocusPro(ap_.player.stateList[9], 3, 1);
			} else {
				ap_.lifeRhythm_           = FocusPro(ap_.lifeRhythm_, 3, 1);
			}
			gc_.SetSoftLabel("", "返回", null, null);			
			// On cancel, the fixed event tied to the current working rhythm runs if CheckExeEvent
			// allows it.
			if(CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL)) {
				if(ap_.player.stateList[9] == 0
					&& ap_.CheckExeEvent(34)) {
					ap_.ExeFixedEvent(34);
				}
				if(ap_.player.stateList[9] == 1
					&& ap_.CheckExeEvent(33)) {
					ap_.ExeFixedEvent(33);
				}
				if(ap_.player.stateList[9] == 2
					&& ap_.CheckExeEvent(35)) {
					ap_.ExeFixedEvent(35);
				}
				
				// 节奏修改显示
				if(changeRhythmOldState_ != ap_.player.stateList[9]) {
					if(ap_.player.actionState[1] == 0) 
					{
						Comic createCom;
						
						// createType_ 2 or 3 takes the comic at serialIndex_; any other value
						// takes the last comic in comicList_.
						if (ap_.player.createType_ == 2 || ap_.player.createType_ == 3) {
							createCom = ap_.GetComic(ap_.player.serialIndex_);
						}
						else {
							createCom = (Comic)ap_.comicList_.LastElement();
						}
						
						string[] rhythm = {
								"苛刻",
								"普通",
								"闲适",
						};
						// 週ペース
						int turnTime = 15;
						if(ap_.player.stateList[9] == 0) {
							// 重
							turnTime = 19;
						}
						if(ap_.player.stateList[9] == 1) {
							// 標
							turnTime = 15;
						}
						if(ap_.player.stateList[9] == 2) {
							// 軽
							turnTime = 12;
						}
						
						// Example: remainPeriod 600, periodSpan 10, turnTime 15 gives week 150,
						// weeks 4 and remainHour 0. Adding 9*3 makes 27, so weeks is 5 and
						// remainHour 3. Since 3-15 is not above 0, the count stays 5.
						int remainPeriod = createCom.createEndPeriod_-createCom.createNowPeriod_;
						int periodSpan = ap_.player.GetCreateSpeed();
						int week = periodSpan*turnTime; // 週の時間
						int weeks = remainPeriod/week;
						int remainHour = (remainPeriod%week)/periodSpan; // 当該週の時間残し
						remainHour += (24 -turnTime)*(weeks-1);
						weeks += remainHour/24;
						remainHour = remainHour%24;
						
						if(0 < remainHour-turnTime) {
							weeks++;
						}
						
						string remain = string.Empty;
						// A count of zero or less shows a short "almost done" message instead of a
						// number.
						if(weeks <= 0) {
							remain = "就快要结束了。";
						}
						else {
							remain = rhythm[ap_.player.stateList[9]]+"节奏"+weeks+"天左右"+"\n就要结束了" ;
						}
						ap_.AddPopup(EventWindow.CreatePopUpMessage(-1, ap_.player.headID_, ap_.player.bodyID_, remain ,0,1));
					}
				}
				
				return true;
			}
			
			return false;
		}
		

		void DrawChangeRhythm(Graphics g)
		{
			
			// w:230 h:132
			int dlg_w = DISP_DIALOG_WIDTH, dlg_h = DISP_DIALOG_HEIGHT;

			AppData.DrawWindow(g, 0, "变更节奏",
					dlg_w, dlg_h, 1,  null, true, false);
			
			// Both shift and rhythm are indexed by the rhythm value, so stateList[9] and
			// lifeRhythm_ must be 0–2.
			string[] shift = {
								"9：00～4：00",
								"9：00～23：00",
								"9：00～18：00",
			};
			string[] rhythm = {
							"苛刻",
							"普通",
							"闲适",
				};
			
			// The two panels are 47 px apart, and each registers a touch area coded (3<<16)|row.
			for(int i = 0; i < 2; i++) {
				g.SetColor(96, 128, 160);
				GraphicsEx.FillRectEx(g, 12, 26+47*i, 	205, 44);
				g.SetColor(160, 160, 160);
				if(winFocus_[0] == i) {
					g.SetColor(223, 160, 160);
				}
				GraphicsEx.DrawRectEx(g, 12, 26+47*i, 	205, 44);
				AddTouchListEx(3
						, 12, 28+47*i
						, 206, 42
						, (3<<16)|i, bririlin.unity.surface.TouchOption.Create(5).Margin(0, 0, 0, 0)); 
				g.SetColor(GraphicsEx.DEFAULT_COLOR_WHITE);
				if(i == 0) {
					GraphicsEx.DrawStringEx(g, "工作中", 34, 41);
					// 今の工作イベントの周期取る
					GraphicsEx.DrawStringBoldEx(g, shift[ap_.player.stateList[9]], 12+46+40+2, 41,  GraphicsEx.DEFAULT_COLOR_WHITE, GraphicsEx.DEFAULT_COLOR_BLACK, 1 );
				} else if(i == 1) {
					GraphicsEx.DrawStringEx(g, "无创作", 34, 88);
					// 工作以外の周期取る
					GraphicsEx.DrawStringBoldEx(g, shift[ap_.lifeRhythm_], 12+46+40+2, 88,  GraphicsEx.DEFAULT_COLOR_WHITE, GraphicsEx.DEFAULT_COLOR_BLACK, 1 );
				}
				
				for(int j = 0; j < rhythm.Length; j++) {
					bool selected = false;
					// frame
					if(i == 0 && j == ap_.player.stateList[9]) {
						selected = true;
					}
					if(i == 1 && j == ap_.lifeRhythm_) {
						selected = true;
					}
					
					// The three rhythm buttons are 56 px apart horizontally.
					int mag = 0;
					if(j == 1) {
						mag = 56;
					}
					if(j == 2) {
						mag = 112;
					}
					int frame = selected?1:0;
					// frame picks the 55 px wide cell at source x 0 or 55, so the selected button
					// uses the second cell.
					GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(140), 34+mag, 61+i*47-16, 55*frame, 0, 55, 24);
					g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
					// The label is centered on the button's middle at 40+mag+22.
					GraphicsEx.DrawStringBoldEx(g, rhythm[j], 40+mag+22-g.GetFont(null ).StringWidth(rhythm[j])/2, 61+i*47, GraphicsEx.DEFAULT_COLOR_WHITE, GraphicsEx.DEFAULT_COLOR_BLACK, 1 );
					if(i == 0) {
						// Button codes use 25 in the high 16 bits for the working row and 26 for
						// the other row, with the button index j in the low bits.
						AddTouchListEx(3
								, 34+mag, 61+i*47-16
								, 55, 24
								, (25<<16)|j, bririlin.unity.surface.TouchOption.Create().Margin(0, 0, 0, 0)); 
					}
					
					if(i == 1) {
						AddTouchListEx(3
								, 34+mag, 61+i*47-16
								, 55, 24,
								(26<<16)|j, bririlin.unity.surface.TouchOption.Create().Margin(0, 0, 0, 0));
					}
				}
			}
		}
		
		///////////////////////////////////////////
		
		
		/// <summary>
		/// 企业项目中的企划修改 </summary>
		/// <returns>The bringing.</returns>
		/// <param name="after">After.</param>
		/// <param name="pub">Pub.</param>
		public static EventWindow CreateBringing(int after, Publisher pub)
		{
			EventWindow ins = new EventWindow(TYPE_BRINGING, after, 0);
			ins.winPub_ = pub;
			
			int[] order_before_hukidasi	= {24,	36, 8};
			int[] order_after_hukidasi	= {2,	1};
			int[] order_after_meshi		= {44,		19};
			
			ins.bringingComment_ = new int[3];
			// One value is drawn from each table, with the random result used as the index, and
			// stored in bringingComment_.
			ins.bringingComment_[0] = order_before_hukidasi[CanvasEx.GetRandInt(Canvas.GetInstance(), order_before_hukidasi.Length)];
			ins.bringingComment_[1] = order_after_hukidasi[CanvasEx.GetRandInt(Canvas.GetInstance(), order_after_hukidasi.Length)];
			ins.bringingComment_[2] = order_after_meshi[CanvasEx.GetRandInt(Canvas.GetInstance(), order_after_meshi.Length)];
			return ins;
		}
		bool ProBringing()
		{
			// Each step lasts frameTime[step] frames before the count resets. The last step (30)
			// holds, so the first four steps take 60+40+10+20 = 130 frames.
			bringingCount_++;
			int[] frameTime = {60,	40,		10,	20,		30};
			if(frameTime[bringingStep_] <= bringingCount_) {
				if(bringingStep_ < frameTime.Length-1) {
					bringingStep_++;
					bringingCount_ = 0;
				}
			}
			gc_.SetSoftLabel("", "跳过", null, null);			
			// OK closes only in the last step and only after more than 10 frames there, while
			// cancel closes at any time.
			if(CanvasEx.GetKeyD(gc_, Canvas.KEY_OK) && 10 < bringingCount_
				&& bringingStep_ == frameTime.Length-1) {
				return true;
			}
			
			if(CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL)) {
				
				return true;
			}
			
			return false;
		}
	}
}
