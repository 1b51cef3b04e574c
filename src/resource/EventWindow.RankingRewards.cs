/*
 * Builds and runs five modes of the event window: a wealth ranking list, an award ceremony, a
 * pick-one reward chooser, an experience gain dialog and a dialog that reacts to a comic. Each
 * mode has a static factory that makes an EventWindow with its type constant and fills that mode's
 * fields. Each also has a Pro method that reads keys once per frame and returns true when the
 * window should close, and a Draw method that renders from the same fields. Pro and Draw share
 * winExeNum_ as the current stage of a mode, so Draw always shows whatever stage the last Pro call
 * left.
 */
using objects;
using java.lang;
using main;
using mySystem.ui;
using bririlin.unity.ui;

 
namespace resource
{
	public partial class EventWindow
	{
		public static EventWindow CreateRanking(int after) {
			// The array unit is one per rival, plus one for the player. Each entry is {name,
			// money, ID}.
			EventWindow c=new EventWindow(resource.EventWindow.TYPE_RANKING, after, 1);
			
			java.util.Vector tmpVector=new java.util.Vector();
			for(int i=0; i<c.ap_.ranking_.Length; i++) {
				script.Ranking ranking=c.ap_.ranking_[i];
				tmpVector.AddElement(new object[] {JString.New(ranking.name_), new JLong(ranking.money_), new JInteger(ranking.ID_)});
			}
			
			// The player's entry is tagged with ID int.MinValue so it can be found after sorting.
			// Its value is maxHaveMoney_ rather than current money.
			tmpVector.AddElement(new object[] {JString.New(c.ap_.player.GetFullName()), new JLong(c.ap_.player.maxHaveMoney_), new JInteger(int.MinValue)});
			
			//ソート
			object[][] tmpOb=new object[tmpVector.Size()][];
			for(int i=0; i<tmpOb.Length; i++) {
				tmpOb[i]=(object[])tmpVector.ElementAt(i);
			}
			
			//バブルソート
			bool chg=true;
			while(chg) {
				chg=false;	//変更が起こなければそのままループを抜ける
				// One pass swaps neighbours with a strict <, so the sort is descending by money.
				// Entries with equal money keep their order, which leaves the player after any
				// rival with the same amount.
				for(int i=0; i<tmpOb.Length-1; i++) {
					long val1=((JLong)tmpOb[i  ][1]).LongValue();
					long val2=((JLong)tmpOb[i+1][1]).LongValue();
					if(val1<val2) {
						object[] tmp=tmpOb[i+1];
						tmpOb[i+1]=tmpOb[i  ];
						tmpOb[i  ]=tmp;
						chg=true;
					}
				}
			}
			//格納
			c.rankingList_=new java.util.Vector();
			for(int i=0; i<tmpOb.Length; i++) {
				// The player's entry is dropped only when it sorted to the very end. For example,
				// with 10 rivals all richer than the player, the list holds just those 10 and
				// DrawRanking shows the player as unranked.
				if(tmpOb.Length-1==i && ((JInteger)tmpOb[i][2]).IntValue()==int.MinValue) {
					continue;
				}
				c.rankingList_.AddElement(tmpOb[i]);
			}
			
			return c;
		}
		private bool ProRanking() {

			gc_.SetSoftLabel("", "返回", null, null);
			
			if(CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL)==true) {
				return true;
			}
			
			bool eUp=CanvasEx.GetKeyDtoA(gc_, Canvas.KEY_UP);
			bool eDown=CanvasEx.GetKeyDtoA(gc_, Canvas.KEY_DOWN);
			
			// The scroll range leaves out the last 7 rows. For example, 11 entries give focusCount
			// 4, and pressing up from 0 gives (0-1+4)%4 = 3.
			int focusCount=rankingList_.Size()-7;
			if(eUp==true) {
				winFocus_[0]=(winFocus_[0]-1+focusCount)%focusCount;
			}
			if(eDown==true) {
				winFocus_[0]=(winFocus_[0]+1)%focusCount;
			}
			
			// When up wraps the focus round to the last position, the scroll offset jumps with it
			// so that the last rows come into view.
			if(eUp==true && winFocus_[0]==focusCount-1) {
				scrollFocus_=winFocus_[0];
			}
			
			ScrollPro(winFocus_[0], focusCount+1, 1, eUp, eDown);
			return false;
		}
		private void DrawRanking(Graphics g) {
			int width=resource.EventWindow.DISP_WINDOW_WIDTH;
			int height=218;
			
			AppData.DrawWindow(g, -1, "资产排名", width, height, 1, null, true, false);
			AppData.DrawBox(g, 8, 40, 218, 151);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLUE);
			GraphicsEx.DrawAnchorString(g, "资产竞争排名", width/2, 36, 2);
			DrawVerticalScroll(g, 226, 40, 3, 152, 196608, rankingList_.Size(), 10);
			
			int p=0;
			// Up to nine rows are drawn, 16 px apart, starting at scrollFocus_. The player's row
			// is red, all others black.
			for(int i=scrollFocus_; i<scrollFocus_+9; i++) {
				if(i<rankingList_.Size()) {
					object[] rank=(object[])rankingList_.ElementAt(i);
					
					if(((JInteger)rank[2]).IntValue()==int.MinValue) {
						g.SetColor(GraphicsEx.DEFAULT_COLOR_RED);
					}
					else {
						g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
					}
					// The first-place icon is tied to index 0, so it only shows while the list is
					// scrolled to the top.
					if(i==0) {
						GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(1), 15, 47, 72, 39, 9, 9);
					}
					GraphicsEx.DrawAnchorString(g, (i+1)+"位",              45, 58+p*16, 4);
					GraphicsEx.DrawStringEx(g, (string)rank[0],             59, 58+p*16);
					GraphicsEx.DrawAnchorString(g, ""+CanvasEx.CommaSeparate(((JLong)rank[1]).LongValue())+"万", 204, 58+p*16, 4);
					p++;
				}
			}
			g.SetColor(GraphicsEx.DEFAULT_COLOR_RED);
			bool isElse=false;
			// Draws a fixed bottom row in red. If the tagged player entry is in the list, the row
			// shows its rank.
			for(int i=0; i<rankingList_.Size(); i++) {
				object[] rank=(object[])rankingList_.ElementAt(i);
				if(((JInteger)rank[2]).IntValue()==int.MinValue) {
					isElse = true;
					GraphicsEx.DrawAnchorString(g, (i+1)+"位", 45, 206, 4);
					GraphicsEx.DrawStringEx(g, (string)rank[0], 59, 206);
					GraphicsEx.DrawAnchorString(g, ""+CanvasEx.CommaSeparate(((JLong)rank[1]).LongValue())+"万", 204, 206, 4);
				}
			}
			// The player's entry was dropped in CreateRanking, so the bottom row shows "圏外" with
			// the player's name and maxHaveMoney_.
			if(isElse==false) {
				GraphicsEx.DrawAnchorString(g, "圏外", 45, 205, 4);
				GraphicsEx.DrawStringEx(g, ap_.player.GetFullName(), 59, 206);
				GraphicsEx.DrawAnchorString(g, ""+CanvasEx.CommaSeparate(ap_.player.maxHaveMoney_)+"万", 204, 206, 4);
			}
		}
		
		private bool ProWinning() {
			// The modulo wraps the frame count before it can overflow, so it stays non-negative.
			aboutFrame_=(aboutFrame_+1)%int.MaxValue;
			
			if(winExeNum_==0) {
				gc_.SetSoftLabel("","",null,null);
				// Stage 0 lowers winningBlackCount_ by 25 each frame. DrawWinning uses it as the
				// alpha of the black fill. The ceremony moves on once the count falls below -150.
				winningBlackCount_-=25;
				if(winningBlackCount_<-150) {
					// The flag makes the BGM switch happen only once.
					if(winningBgmFlag_==false) {
						winningBgmFlag_=true;
						ap_.sndMana_.StopBgm();
						ap_.sndMana_.PlayBgm(3, true);
					}
					
					// Works out the ceremony number from two player state values. For example,
					// stateList[2]=2 and stateList[3]=5 give (2-1)*6+5/2 = 6+2 = 8, and the text
					// reads "第8回".
					int cnt=(ap_.player.stateList[2]-1)*6+ap_.player.stateList[3]/2;
					
					string[] msg={"第"+cnt+"回"+winPub_.name+"大赏\n颁奖仪式开始了。"};
		
					winningWord_=new mySystem.lib.graphics.MyString(mySystem.ui.CanvasEx.ToStrCustomArray(mySystem.ui.CanvasEx.Split(msg[0], "\n"), 4, 14), 16, 4, 0, 1);
					winExeNum_=1;
					aboutFrame_=0;
				}
			}
			else if(winExeNum_==1) {
				// The OK key is only accepted once the message Process call reports 1. Accepting
				// it turns on the name roll and starts stage 2.
				if(winningWord_.Process(false, false, false)==1) {
					if(CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
						winningRollFlag_=true;
						winExeNum_=2;
						aboutFrame_=0;
					}
				}
			}
			else if(winExeNum_==2) {
				
				//ぐるぐる回るアニメ用
				winBlinkCount_.CountTypePassCountLoop(false, winningList_.Size()-1);
				winningStrCount_.Count();
				
				// winningStr_ is revealed one character per count. When the reveal reaches a '…',
				// the interval is set to 12. The stage ends three counts after the last character,
				// and the counter is reset for stage 3.
				if(winningStrCount_.GetPassCount()<java.lang.StringEx.Length(winningStr_)+3) {
					if(winningStrCount_.GetPassCount()<java.lang.StringEx.Length(winningStr_)) {
						char c=java.lang.StringEx.CharAt(winningStr_, winningStrCount_.GetPassCount());
						if(c=='…') {
							winningStrCount_.SetInterval(12);
						}
					}
				}
				else {
					winExeNum_=3;
					aboutFrame_=0;
					winningStrCount_.SetInterval(0);
					winningStrCount_.Reset();
				}
			}
			else if(winExeNum_==3) {
				
				winningStrCount_.Count();
				
				// Stage 3 stops the roll. DrawWinning starts showing the entry at winningIndex_
				// after 20 counts. After 40 counts, the winner's message is built from that same
				// entry.
				winningRollFlag_=false;
				if(winningStrCount_.GetPassCount()>40) {
					winExeNum_=4;
					aboutFrame_=0;
					
					object[] list=(object[])winningList_.ElementAt(winningIndex_);
					string[] msg={(string)list[0]+"得奖了！\n恭喜！"+(string)list[0]+"老师\n得到了很棒的奖杯那么下次再见吧\n再见"};
					
					winningWord_=new mySystem.lib.graphics.MyString(mySystem.ui.CanvasEx.ToStrCustomArray(mySystem.ui.CanvasEx.Split(msg[0], "\n"), 4, 14), 16, 4, 0, 1);
				}
			}
			else if(winExeNum_==4) {
				// Here the OK key is passed into Process. A return of 2 moves the ceremony to
				// stage 5.
				if(winningWord_.Process(false, false, CanvasEx.GetKeyD(gc_, Canvas.KEY_OK))==2) {
					winExeNum_=5;
					aboutFrame_=0;
				}
			}
			
			
			// This is a plain if and not part of the chain above, so it is also checked in the
			// same frame that stage 4 reaches stage 5.
			if(winExeNum_==5) {
				gc_.SetSoftLabel("", "返回", null, null);
				if(CanvasEx.GetKeyD(gc_, Canvas.KEY_OK) || CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL)) {
					return true;
				}
			}
			
			return false;
		}
		private void DrawWinning(Graphics g) {
			if(winExeNum_==0) {
				// Clamps the stage 0 counter to the 0–255 alpha range. Once it drops below 0, the
				// fill is fully clear.
				int alpha=winningBlackCount_;
				if(alpha<0) {
					alpha=0;
				}
				if(255<alpha) {
					alpha=255;
				}
				ap_.FillScreen(g, Graphics.GetColorOfRGB(0, 0, 0), alpha);
			}
			else {
				
				g.SetColor(0,0,0);
				
				//奥側の背景色を塗らないといけない
				int orgX=g.GetOriginX();
				int orgY=g.GetOriginY();
				g.SetOrigin(0, 0);
				GraphicsEx.FillRectEx(g, 0, 0, surface.GameView.GetInstance().GetGameWidth() +1, surface.GameView.GetInstance().GetGameHeight() +1);
				
				//まずは背景だけ表示する
				GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(157), 0, 0);
				g.SetOrigin(orgX, orgY);
				GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(155), 0, 0);
				
				int p=0;
				// Chooses frame 1 of the 28 px wide sprite strip in two cases: the first 8 frames
				// of stage 1, and all of stage 5. Every other case uses frame 0.
				if(winExeNum_==1 && aboutFrame_<8)		p=1;
				if(winExeNum_==5)						p=1;
				GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(158), 180, 124, 28*p, 0, 28, 33);
				
				GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(156), 26, 158);
				
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawAnchorString(g, winPub_.name+"大赏 颁奖仪式", 120, 32, 2); 
				
				object[] list=null;
				if(winningRollFlag_) {
					list=(object[])winningList_.ElementAt(winBlinkCount_.GetPassCount());
					g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
					GraphicsEx.DrawAnchorString(g, (string)list[0], 120, 88, 2);
					GraphicsEx.DrawAnchorString(g, list[1]+"岁", 120, 16+88, 2);
				}
				else {
					// After the roll stops, the winner is shown only once stage 3 has counted past
					// 20. That leaves a short blank gap between the roll and the reveal.
					if(3<=winExeNum_ && winningRollFlag_==false && winningStrCount_.GetPassCount()>20) {
						list=(object[])winningList_.ElementAt(winningIndex_);
						g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
						GraphicsEx.DrawAnchorString(g, (string)list[0], 120, 88, 2);
						GraphicsEx.DrawAnchorString(g, list[1]+"岁", 120, 16+88, 2);
					}
				}
				
				if(winExeNum_==2) {
					string str="";
		
					// Shows the typed prefix of winningStr_, then the full string for two more
					// counts. At length+2 the text is empty for the single count before ProWinning
					// moves on at length+3.
					if(winningStrCount_.GetPassCount()<java.lang.StringEx.Length(winningStr_)) {
						str=java.lang.StringEx.SubstringJ(winningStr_, 0, winningStrCount_.GetPassCount());
					}
					else if(winningStrCount_.GetPassCount()<java.lang.StringEx.Length(winningStr_)+2) {
						str=winningStr_;
					}
					g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
					GraphicsEx.DrawStringEx(g, str, 54, 189);
				}
				else if(winExeNum_==1 || winExeNum_==4) {
					g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
					winningWord_.DrawString(g, 54, 189, 1);
				}
				if(winExeNum_==1 || winExeNum_==4) {
					// The continue marker blinks only while the message's state_ is 1.
					if(winningWord_.state_==1 && winningWordEndCnt_.BlinkCount()){
						GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(1), 188, 214, 102, 21, 7, 6);
					}
				}
				AddTouchListEx(2, 0, 0, 0, 0, 0, null);
			}
		}
		
		public static EventWindow CreateGetState(int after, int type, java.util.Vector v) {
			EventWindow c= new EventWindow(resource.EventWindow.TYPE_GET_STATE, after, 1);
			c.getStateType_ = type;
			// type picks the label and the source list: 0 is plans, 1 is themes and 2 is stages.
			string[] m={"计划", "主题", "舞台"};
			string[] msg={"哪个"+m[type]+"入手呢\n请选择一个。"};
			c.getStateWord_ = new mySystem.lib.graphics.MyString(
				mySystem.ui.CanvasEx.ToStrCustomArray(mySystem.ui.CanvasEx.Split(msg[0], "\n"), 2, 14), 16, 2, 0);
			// When a list is passed in, the window starts at the stage 0 announcement. Otherwise
			// it uses the player's own shop list object, so the removal made on choosing affects
			// that list directly, and winExeNum_ keeps the value the constructor gave it.
			if(v != null) {
				c.getStateList_ = v;
				c.winExeNum_ = 0;
			}
			else {
				if(type == 0) {
					c.getStateList_ = c.ap_.player.shopPlanList_;
				}
				if(type == 1) {
					c.getStateList_ = c.ap_.player.shopThemeList_;
				}
				if(type == 2) {
					c.getStateList_ = c.ap_.player.shopStageList_;
				}
			}
			c.getStateFocus_ = new mySystem.lib.geom.Vector2D();
			return c;
		}
		private bool ProGetState() {
			const int GS_PAGE_NUM=8;
			
			if(winExeNum_ == 0) {
				gc_.SetSoftLabel("", "", null, null);
				if(CanvasEx.GetKeyD(gc_, Canvas.KEY_OK) == true) {
					winExeNum_ = 2;
				}
			}
			else if(winExeNum_ == 2) {
				getStateAnim_ += 4;
				if(getExpSeFlag_ == false) {
					getExpSeFlag_ = true;
					ap_.sndMana_.PlaySe(7);
				}
				gc_.SetSoftLabel("", "", null, null);
				getStateWord_.Process(false, false, false);
				// Page count is the ceiling of size/8. For example, 19 items give 2 pages with 3
				// left over, so 3 pages.
				int maxPage = getStateList_.Size() / GS_PAGE_NUM;
				if(getStateList_.Size() % GS_PAGE_NUM != 0) {
					maxPage++;
				}
				getStateFocus_.y=FocusPro(getStateFocus_.y, GS_PAGE_NUM, 0);
				getStateFocus_.x=FocusPro(getStateFocus_.x, maxPage, 1);
				
				// Stops the focus from landing on an empty slot of a short last page. With 19
				// items, page x=2 holds indices 16–18, so y=5 gives 21 and is reset to 0.
				if(getStateList_.Size() -1 < getStateFocus_.x * GS_PAGE_NUM + getStateFocus_.y) {
					getStateFocus_.y=0;
				}
				if(CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
					refreshBackImgFlag_ = true;
					winExeNum_ = 3;
				}
			}
			else if(winExeNum_ == 3) {
				gc_.SetSoftLabel("", "返回", null, null);
				if(CanvasEx.GetKeyD(gc_, Canvas.KEY_OK) == true || CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL) == true) {
					// The chosen element's first int is an index into the player's array for this
					// type. That entry is set to 0 before the element is removed from the list.
					int index = ((int[])getStateList_.ElementAt(getStateFocus_.x * GS_PAGE_NUM + getStateFocus_.y))[0];
					if(getStateType_ == 0) {
						ap_.player.openPlan_[index] = 0;
					}
					if(getStateType_ == 1) {
						ap_.player.comicTheme_[index] = 0;
					}
					if(getStateType_ == 2) {
						ap_.player.comicStage_[index] = 0;
					}
					getStateList_.RemoveElementAt(getStateFocus_.x * GS_PAGE_NUM + getStateFocus_.y);
					return true;
				}
			}
			return false;
		}
		private void DrawGetState(Graphics g) {
			const int GS_PAGE_NUM=8;
			
			string[] m={"计划","主题","舞台"};
			int width;
			int height;
			if(winExeNum_ == 0) {
				width=resource.EventWindow.DISP_DIALOG_WIDTH;
				height=resource.EventWindow.DISP_DIALOG_HEIGHT;
				
				AppData.DrawWindow(g, 0, "奖励", width, height, 1, null, true, true);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawAnchorString(g, "新漫画"+m[getStateType_]+"发现！", width/2, 67, 2);
				DrawWindowBottom(g, width, height-14, "了解", true, -1, -1, -1);
			}
			if(winExeNum_ == 2 || winExeNum_ == 1) {
				
				width=resource.EventWindow.DISP_WINDOW_WIDTH;
				height=218;
				// m is a new local array on every call, so the appended text does not build up
				// from frame to frame.
				m[getStateType_]+="的取得";
					
				int maxPage=getStateList_.Size()/GS_PAGE_NUM;
				if(getStateList_.Size() % GS_PAGE_NUM != 0) {
					maxPage++;
				}
				//ページの説明分が追記
				if(1<maxPage) {
					m[getStateType_]+=" "+(getStateFocus_.x+1)+"/"+maxPage;
				}
				AppData.DrawWindow(g, 0, m[getStateType_], width, height, 1, null, true, false);
				
				// With more than one page, the top strip is split into two 120 px touch zones,
				// left and right, with their own codes.
				if(1<maxPage) {
					AppData.DrawMoveArrow(g, 1, 2, 20, 5, resource.EventWindow.DISP_PAGE_ARROW_SPACE);
					AddTouchListEx(1,    0,-6,120 ,32,           65552,   bririlin.unity.surface.TouchOption.Create(4).Margin(0,0,0,0));
					AddTouchListEx(1,    120,-6,120 ,32,           65554,   bririlin.unity.surface.TouchOption.Create(4).Margin(0,0,0,0));
				}
				
				GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(7), 21, 145, 1, 66, 182, 42);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				getStateWord_.DrawString(g, 33, 160, 1);
				GraphicsEx.SetClipEx(g, 176, 179, 21, 24);
				Human.DrawHuman(g, 2, ap_.player.headID_, ap_.player.bodyID_, 173, 194);
				GraphicsEx.ClearClipEx(g);
				int e = 0;
				for(int i=getStateFocus_.x*GS_PAGE_NUM; i<getStateFocus_.x*GS_PAGE_NUM+GS_PAGE_NUM; i++) {
					if(i<getStateList_.Size()) {
						// Slots fill two columns of four. e/4 picks the column, 100 px apart, and
						// e%4 picks the row, 27 px apart.
						int drawPosX=19+(e/4)*100;
						int drawPosY=29+(e%4)*27;
						{
							//枠
							g.SetColor(192, 212, 255);
							GraphicsEx.DrawRectEx(g, drawPosX  , drawPosY  , 98, 26);
							g.SetColor(230, 240, 255);
							GraphicsEx.FillRectEx(g, drawPosX+1, drawPosY+1, 97, 25);
		
							int id=((int[])getStateList_.ElementAt(i))[0];
							
							// type is the x offset into the icon strip of image 28: 168 for plans,
							// 120 for themes and 144 for stages.
							int type=0;
							string name="";
							int popular=-1;
							if(getStateType_ == 0) {
								name=ap_.planData_[id].name;
								type=168;
							}
							if(getStateType_ == 1) {
								name=ap_.comTheme_[id].name;
								// Popularity is shown as a 0–9 level from GetPopular(0)/12, which
								// selects a 14 px frame. For example, 60 gives level 5 at offset
								// 70.
								popular=ap_.comTheme_[id].GetPopular(0)/12;
								type=120;
							}
							if(getStateType_ == 2) {
								name=ap_.comStage_[id].name;
								popular=ap_.comStage_[id].GetPopular(0)/12;
								type=144;
							}
							
							GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(28), drawPosX+1,  drawPosY+1, type,0, 24,24);
							g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
							if(getStateType_ == 0) {
								GraphicsEx.SetFontSize(g, 10);
							}
							GraphicsEx.DrawStringEx(g, name, drawPosX+28, drawPosY+19);
							if(getStateType_ == 0) {
								GraphicsEx.SetFontSize(g, 12);
							}
							if(popular != -1) {
								if(popular < 0) {
									popular = 0;
								}
								if(9 < popular) {
									popular = 9;
								}
								GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(23), drawPosX+82, drawPosY+8, popular*14, 0, 14, 14);
							}
							
							// The touch code ORs the slot number within the page (0–7) into a
							// fixed base.
							AddTouchListEx(3,drawPosX,drawPosY,98,26, 1310720|i%GS_PAGE_NUM, bririlin.unity.surface.TouchOption.Create(16).Margin(0,0,0,0));
							e++;
						}
					}
				}
			}
			if(winExeNum_ == 3) {
				width=resource.EventWindow.DISP_DIALOG_WIDTH;
				height=resource.EventWindow.DISP_DIALOG_HEIGHT;
				
				AppData.DrawWindow(g, 0, "奖励", width, height, 1, null, true, false);
				
				int id=((int[])getStateList_.ElementAt(getStateFocus_.x*GS_PAGE_NUM+getStateFocus_.y))[0];
				
				int type=0;
				string name="";
				if(getStateType_ == 0) {
					name=ap_.planData_[id].name;
					type=168;
				}
				if(getStateType_ == 1) {
					name=ap_.comTheme_[id].name;
					type=120;
				}
				if(getStateType_ == 2) {
					name=ap_.comStage_[id].name;
					type=144;
				}
				
				
				// The icon and name are centred as one block. Its width is the name width plus 44,
				// which is the 24 px icon and a 20 px gap.
				int numWidth=g.GetFont(null).StringWidth("｢ "+name+" ｣");
				int[] data=GraphicsEx.GetAnchorPos(44+numWidth, 24, 0, 0, width, height, 2);
				GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(28), data[0], data[1]+6, type,0, 24,24);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawStringEx(g, "｢ "+name+" ｣", data[0]+24+20, data[1]+17+6);
				
				GraphicsEx.SetClipEx(g, 12, 88, 24, 27);
				Human.DrawHuman(g, 0, ap_.player.headID_, ap_.player.bodyID_, 16, 105);
				GraphicsEx.ClearClipEx(g);	//ちゃんと元に戻すために

				GraphicsEx.DrawAnchorString(g, "得到了！", width/2, 104+8, 2);
				
				if(blinkCount_.BlinkCount()){
					GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(1), 185, 110, 86, 21, 7, 5);
				}
				AddTouchListEx(2, 0, 0, 0, 0, 0, null);
			}
		}
		
		
		
		
		/// <summary>
		/// 経験値手に入れたウィンドウ
		/// </summary>
		public static EventWindow CreateGetExp(int after, int point, string explain = "") {
			EventWindow c=new EventWindow(resource.EventWindow.TYPE_GET_EXP, after, 1);
			c.getExpPoint_=point;
			c.getExpPointCount_=new mySystem.lib.counter.Counter(4);
			// The checks run in order and later ones override earlier ones. A point of 10 or less
			// gets 4, 25 or more gets 2 and 50 or more gets 0. Points from 11 to 24 keep the
			// interval the counter was built with.
			if(point<=10) {
				c.getExpPointCount_.SetInterval(4);
			}
			if(25<=point) {
				c.getExpPointCount_.SetInterval(2);
			}
			if(50<=point) {
				c.getExpPointCount_.SetInterval(0);
			}
			c.getExpSeFlag_=false;
			
			
			c.getExpExplain_=explain;
			
			return c;
		}
		
		private bool ProGetExp() {
			// The flag makes the sound play only once.
			if(getExpSeFlag_==false) {
				getExpSeFlag_=true;
				ap_.sndMana_.PlaySe(7);
			}
			getExpPointCount_.Count();
			// The window can only be closed once the counter has reached the full point value.
			// Until then, both soft labels are blank.
			if(getExpPointCount_.GetPassCount()<getExpPoint_) {
				gc_.SetSoftLabel("", "", null, null);
			}
			else {
				gc_.SetSoftLabel("", "返回", null, null);
				if(CanvasEx.GetKeyD(gc_, Canvas.KEY_OK) || CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL)) {
					// On closing, fixed event 67 runs if the check for it allows it.
					if(ap_.CheckExeEvent(67)) {
						ap_.ExeFixedEvent(67);
					}
					return true;
				}
			}
			return false;
		}
		
		
		
		private void DrawGetExp(Graphics g) {
			int width=resource.EventWindow.DISP_DIALOG_WIDTH;
			int height=resource.EventWindow.DISP_DIALOG_HEIGHT;

			AppData.DrawWindow(g, 0, "经验值得到了", width, height, 1, null, true, false);
			
			int px=58;
			// A non-empty explanation is drawn above the count line, and the whole line moves down
			// 11 px to make room.
			if(getExpExplain_.Length>0) {
								
				px+=11;
				
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawStringEx(g, getExpExplain_, 118, px-11-6, 2);

			}
			GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(68), 37, px-2, 0,0, 19,20);
			int point=0;
			// Shows the counter's value while it is still rising. After that it shows the final
			// points and the blinking continue marker.
			if(getExpPointCount_.GetPassCount()<getExpPoint_) {
				point=getExpPointCount_.GetPassCount();
			}
			else {
				point=getExpPoint_;
				if(blinkCount_.BlinkCount()){
					GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(1), 185, 110, 86, 21, 7, 5);
				}
			}
			AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), ""+point,
				67, px+1,
				1,
				54, 10, 12, 0, 2
				);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawStringEx(g, "得到了！", 83, px+13);
			
			GraphicsEx.SetClipEx(g, 12, 88, 24, 27);
			Human.DrawHuman(g, 0, ap_.player.headID_, ap_.player.bodyID_, 16, 105);
			GraphicsEx.ClearClipEx(g);
			
			
			AddTouchListEx(2, 0, 0, 0, 0, 0, null);
		}
		
		public static EventWindow CreateKnowEvent(int after, Comic com) {
			// Only sets the comic. Everything else for this mode comes from the constructor.
			return new EventWindow(resource.EventWindow.TYPE_KNOW_EVENT, after, 1){
				winCom_=com};
		}
		
		private bool ProKnowEvent() {
			bool eBl = false;

			// The animation grows by 3 per frame and stops at 0x59. Keys are only read once it
			// gets there, about 30 frames.
			knowEventAnim_+=3;
			if(knowEventAnim_>0x59) {
				knowEventAnim_=0x59;
				if(CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)==true) {
					if(winExeNum_==0) {
						int effectIndex=int.MinValue;
						
						// Picks the first knowEffect_ entry whose CheckExEffect accepts this
						// comic. Its effectType_ chooses sound 7 or 8.
						for(int i=0; i<ap_.knowEffect_.Length; i++) {
							if(effectIndex==int.MinValue && ap_.knowEffect_[i].CheckExEffect(winCom_)==true) {
								effectIndex=i;
							}
						}
					
						script.KnowEffect e=ap_.knowEffect_[effectIndex];
						
						if(e.effectType_==1) {
							ap_.sndMana_.PlaySe(7);
						}
						if(e.effectType_==2) {
							ap_.sndMana_.PlaySe(8);
						}
						winExeNum_=1;
						// Resetting the animation in stage 1 means the OK key has to wait for it
						// to fill again. After that, OK sets eBl and closes the window just as
						// cancel does.
						knowEventAnim_=0;
					}
					else {
						eBl=true;
					}
				}
			}
			if(winExeNum_==1) {
				gc_.SetSoftLabel("", "返回", null, null);
				
				if(CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL) || eBl) {
					// Queues the next window in the series onto subEvent before this window
					// reports that it is done.
					ap_.subEvent.AddElement(CreateNextSerial(-1));
					return true;
				}
			}
			else {
				gc_.SetSoftLabel("", "", null, null);
			}
			return false;
		}
	}
}
