/*
 * Draws and steps the dialog-style event windows of this partial class: a knowledge or plan
 * report, a circulation-change animation, a manuscript-delivery prompt, an award-race status
 * screen, a rising point number, generic and commodity dialogs, assistant pages and a comic-stats
 * panel. Each event type pairs a static Create method, which fills the fields the event needs,
 * with a Pro method called per frame that returns true when the event is finished, and a Draw
 * method that renders from those same fields. Frame counters such as circulationCount_ and
 * problemTransCount_ are advanced only in the Pro methods, and the Draw methods read them to time
 * their animations.
 */
using script;
using main;
using mySystem.ui;
using objects;
using bririlin.unity.graph;
using bririlin.unity.ui;
using bririlin.unity.surface;

namespace resource{
	public partial class EventWindow{
		/// <summary>
		/// The text area is revealed by a clip whose height grows by 2 per report frame and stops
		/// at 60, so it is fully open at generalReportCount_ 30; the blinking marker and the
		/// confirm button appear only once the count passes 30. A generalReportType other than 1, 2
		/// or 3 leaves lines null and draws no text.
		/// </summary>
		private void DrawGeneralReport(Graphics g){
			int win_w = DISP_DIALOG_WIDTH;
			int win_h = DISP_DIALOG_HEIGHT;
			AppData.DrawWindow(g,0,"报告",win_w, win_h,1,null,true,true);
			int height = (generalReportCount_ * 2);
			if(height>60){height = 60;}
			string[] lines = null;
			if (generalReportType == 1){
				lines = new string[3]{"所有知识的最大量",
									"<co=6060ff>" + generalReportVal_[0]+" → "+generalReportVal_[1]+"</co>",
									"变成了！"};
			}
			if (generalReportType == 2){
				lines = new string[3]{"下次可以使用的知识量",
									"<co=6060ff>" + generalReportVal_[0]+" → "+generalReportVal_[1]+"</co>",
									"变成了！"};
			}
			if (generalReportType == 3){
				lines = new string[3]{"计划<co=6060ff>「"+ap_.planData_[generalReportVal_[0]].name+"」</co>",
									"熟练度上升！",
									"效果似乎会上升！"};
			}
			GraphicsEx.SetClipEx(g, 20,30,190, height);
			if(lines!=null){
				for(int i=0; i<lines.Length; ++i){
					// With three lines this is 48-18 = 30, so the first line sits at 30+18 = 48
					// plus the offsets, and each later line is 16 pixels lower.
					int drawy = (48-(lines.Length*6));
					g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
					g.DrawString2(lines[i], 118+GraphicsEx.GetDrawOffsetPosX(), drawy+18+GraphicsEx.GetDrawOffsetPosY()+GraphicsEx.GetFontOffset(g)+16*i, 2);
				}
			}
			GraphicsEx.ClearClipEx(g);
			// The small clip shows only part of the player figure drawn at (16,83).
			GraphicsEx.SetClipEx(g, 12,66,24, 27);
			Human.DrawHuman(g,0,ap_.player.headID_,ap_.player.bodyID_,16,83);
			GraphicsEx.ClearClipEx(g);
			
			if(generalReportCount_ >30){
				if(blinkCount_.BlinkCount()){
					GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(1),205,85,86,21,7,5);
				}
				DrawWindowBottom(g,win_w,win_h-14,"了解",true,-1,-1,-1);
			}
		}
		
		/// <summary>
		/// circulationValue_ is read by DrawCirculation at index 0 as the old count and index 1 as
		/// the new count, so it needs at least two entries. The counter starts at 0 and
		/// ProCirculation drives the animation from there.
		/// </summary>
		public static EventWindow CreateCirculation(int after,Publisher pub,int[] value=null){
			EventWindow ret = new EventWindow(TYPE_CIRCULATION,after,0);
			ret.winPub_ = pub;
			ret.circulationCount_ = 0;
			ret.circulationValue_ = value;
			ObjectBase[] gus = new objects.ObjectBase[6];
			int speed = 1;
			// Six stars ring a point near (40,58), and each gets a velocity of speed 1 on each
			// axis whose signs push it outward from that point; for example the first at (28,43)
			// moves up and left.
			gus[0] = ObjectBase.CreateGrowStar(28,43,-speed,-speed,3);
			gus[1] = ObjectBase.CreateGrowStar(52,44,speed,-speed,3);
			gus[2] = ObjectBase.CreateGrowStar(58,54,speed,0,3);
			gus[3] = ObjectBase.CreateGrowStar(53,71,speed,speed,3);
			gus[4] = ObjectBase.CreateGrowStar(33,76,-speed,speed,3);
			gus[5] = ObjectBase.CreateGrowStar(25,57,-speed,0,3);
			ret.growUpStar_ = new java.util.Vector();
			for(int i=0;i<gus.Length;i++){
				ret.growUpStar_.AddElement(gus[i]);
			}
			return ret;
		}
		
		
		/// <summary>
		/// Ends only when OK is pressed after the counter has passed 40, so the player sees at
		/// least the old-count and blink phase before confirming.
		/// </summary>
		private bool ProCirculation(){
			circulationCount_++;
			if(circulationCount_ == 5){
				ap_.sndMana_.PlaySe(7);
			}
			// Iterates from the end so that RemoveElementAt does not shift elements that have not
			// been processed yet; a star is dropped when its Process returns true.
			for(int i= growUpStar_.Size()-1;0<=i;i--){
				ObjectBase gu = (ObjectBase)growUpStar_.ElementAt(i);
				if(gu.Process() == true){
					growUpStar_.RemoveElementAt(i);
				}
			}
			if(CanvasEx.GetKeyD(gc_,Canvas.KEY_OK) && circulationCount_ >40){
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Timeline by counter: below 40 the old count is shown; from 40 the new count is drawn in
		/// a clipped band; stars are drawn until 80; from 60 a raise label is added.
		/// </summary>
		private void DrawCirculation(Graphics g){
			int win_w = DISP_DIALOG_WIDTH;
			int win_h = DISP_DIALOG_HEIGHT;
			AppData.DrawWindow(g,0,"发型部数变化",win_w, win_h,1,null,true,false);
			GraphicsEx.DrawStringBoldEx(g,winPub_.name,140,43,GraphicsEx.DEFAULT_COLOR_WHITE,GraphicsEx.DEFAULT_COLOR_BLACK, 2);
			GraphicsEx.DrawStringBoldEx(g,winPub_.magazineName,140,59,GraphicsEx.DEFAULT_COLOR_WHITE,GraphicsEx.DEFAULT_COLOR_BLACK, 2);
			
			if(circulationCount_ <40){
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawStringEx(g,circulationValue_[0]+"万部",140,79,2);
				// The gain blinks on for 11 of every 20 frames (remainders 0 to 10). For values
				// {120,150} it reads "+30万部" placed 4 pixels right of the half-width of the
				// centered old count.
				if(circulationCount_%20<=10){
					g.SetColor(GraphicsEx.DEFAULT_COLOR_BLUE);
					int drawx = 140+g.GetFont(null).StringWidth(circulationValue_[0]+"万部")/2 + 4;
					GraphicsEx.DrawStringEx(g,"+"+(circulationValue_[1]-circulationValue_[0])+"万部",drawx,79);
				}
			}else{
				int count = circulationCount_ - 40;
				// Frames are counted from 40, and Graph.Easing is given 100 and 79 with a span of
				// 10 to set the y of the new count.
				int y = Graph.Easing(100,79,10,count,0);
				// The clip keeps only the band from y 68 to 82, so the new count is hidden while
				// its y lies outside it.
				GraphicsEx.SetClipEx(g, 60,68,160, 14);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawStringEx(g,circulationValue_[1]+"万部",140,y,2);
				GraphicsEx.ClearClipEx(g);
			}
			
			winPub_.Draw(g,14,28);
			
			if(circulationCount_<80){
				for(int i= growUpStar_.Size()-1;0<=i;i--){
					ObjectBase gu = (ObjectBase)growUpStar_.ElementAt(i);
					gu.Draw(g);
				}
			}
			if(circulationCount_>=60){
				int count = circulationCount_ -60;
				int drawy = Graph.Easing(56,48,10,count,100);
				GraphicsEx.DrawStringBoldEx(g,"稿费Up",44, drawy,GraphicsEx.DEFAULT_COLOR_WHITE,GraphicsEx.DEFAULT_COLOR_BLACK,2);
			}
			
			string conftext = "因为老师的人气部数上升了！";
			g.SetColor(222,222,222);
			GraphicsEx.FillRectEx(g,12,win_h-40,206,24);
			GraphicsEx.SetClipEx(g, 10,win_h-40,34,24);
			Human.DrawHuman(g,0,winPub_.headID_,winPub_.bodyID_,15,win_h-48+25);
			GraphicsEx.ClearClipEx(g);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawAnchorString(g,conftext,38,(win_h-40+11+6), 1);
			
			// Adds a type-2 touch entry with zero rectangle values.
			AddTouchListEx(2,0,0,0,0,0,null);
		}
		
		public static EventWindow CreateDelivery(int after){
			EventWindow ret = new EventWindow(TYPE_DELIVERY,after,0);
			ret.dialog_ = CreateDialogWindow(-1,"有现在就可以交的稿件么？",1);
			return ret;
		}
		
		/// <summary>
		/// Finishes on the frame the dialog's Process returns true, whatever the answer, and also
		/// at once if there is no dialog. A yes answer applies only when a request is selected
		/// (requestIndex_ not int.MinValue) and its state is 1 or 2: that request's publisher gets
		/// deadline 0 and the game scene runs DeadLineExe(true).
		/// </summary>
		private bool ProDelivery(){
			if(dialog_!=null && dialog_.Process()){
				if(dialog_.dialogPushState == 0){//Yes
					if(ap_.player.requestIndex_ != int.MinValue){
						if(ap_.player.requestState_[ap_.player.requestIndex_]==1 || ap_.player.requestState_[ap_.player.requestIndex_] == 2){
							Publisher pub = ap_.publishData_[ap_.player.myRoad_][ap_.player.requestIndex_];
							pub.deadLine_ = 0;
							form.GameScene scene = (form.GameScene)ap_.forms_[AppData.FORMID_GAME];
							scene.DeadLineExe(true);
						}
					}
				}
				else{//No
				}
				dialog_  = null;
				return true;
			}else if(dialog_==null){
				return true;
			}
			return false;
		}
		
		private void DrawDelivery(Graphics g){
			if(dialog_!=null){
				dialog_.Draw(g);
			}
		}
		
		public static EventWindow CreateAwardRace(int after,Publisher pub,Comic com){
			EventWindow ret = new EventWindow(TYPE_AWARD_RACE,after,0);
			ret.winPub_ = pub;
			ret.winCom_ = com;
			return ret;
		}
		
		/// <summary>
		/// OK and cancel both close the screen; the soft label is set again on every frame.
		/// </summary>
		private bool ProAwardRace(){
			gc_.SetSoftLabel("","返回",null,null);
			if(CanvasEx.GetKeyD(gc_,Canvas.KEY_CANCEL)){
				return true;
			}
			if(CanvasEx.GetKeyD(gc_,Canvas.KEY_OK)){
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Values 3, 4 and 5 of stateList are used as a month and as the month and day of the event
		/// date. The day compare uses the pair (15, 11) as its boundary.
		/// </summary>
		private void DrawAwardRace(Graphics g){
			int win_w = DISP_DIALOG_WIDTH;
			int win_h = DISP_DIALOG_HEIGHT;
			AppData.DrawWindow(g,0,winPub_.name + " 赏竞争情况",win_w, win_h,1,null,true,false);
			
			int nextTrophyMonth = ap_.player.stateList[3];
			int evMonth = ap_.player.stateList[4];
			int evDate = ap_.player.stateList[5];
			bool nextTrueFlag = false;
			// Odd month m: the base is (m%12)+1, so 11 gives 12 and 12 wraps to 1. Past the
			// boundary, a nominated publisher moves two more months: 12 becomes ((12+1)%12)+1 = 2.
			if(ap_.player.stateList[3] % 2 ==1){
				nextTrophyMonth = (ap_.player.stateList[3]%12)+1;
				if(evMonth>15 || (evMonth==15 && evDate >=11)){
					nextTrueFlag = true;
					if(winPub_.nominatFlag_ == 1){
						nextTrophyMonth = ((nextTrophyMonth+1)%12)+1;
					}
				}
			}else{
				if(evMonth>15 || (evMonth==15 && evDate >=11)){
					nextTrophyMonth = ((ap_.player.stateList[3]+1)%12)+1;
				}else{
					nextTrueFlag= true;
					if(winPub_.nominatFlag_ == 1){
						nextTrophyMonth = ((nextTrophyMonth+1)%12)+1;
					}
				}
			}
			
			g.SetColor(220,200,172);
			GraphicsEx.DrawRectEx(g,35,24,160,20);
			g.SetColor(255,255,128);
			GraphicsEx.FillRectEx(g,36,25,159,19);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawStringEx(g,"下一个大赏发表",46,39);
			GraphicsEx.DrawStringEx(g,nextTrophyMonth+"月15日",186, 39, 4);
			string[] lines = {"",""};
			
			GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(165),14,64);
			
			// Flag value 1 leads to the candidate and outlook texts; any other value shows the
			// congratulation in blue.
			if(winPub_.getTrophyFlag_[2] == 1){
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				int drawx = 42;
				// When the upcoming award is counted as the next one and the publisher is
				// nominated, the candidate name is left out and the not-nominated message is
				// shown.
				if(nextTrueFlag && winPub_.nominatFlag_ ==1){
				}else{
					GraphicsEx.DrawStringEx(g,"候补作品 「"+winCom_.name_+"」",drawx,59);
				}
				
				if(nextTrueFlag&&winPub_.nominatFlag_ ==1){
					lines[0]="这次没有被提名";
					lines[1]="下一次继续努力吧！";
				}else{
					// The winning terms are tested before the nomination terms, so a comic that
					// meets both gets the strongest message.
					if(SerialEvent.TermAnalysis(ap_.subEvent,winPub_.winningTerm_, winPub_.winningTermStr_,winCom_,winPub_)){
						lines[0]="感觉不错！不要丢失";
						lines[1]="现在的人气啊！";
					}else if(SerialEvent.TermAnalysis(ap_.subEvent,winPub_.nominatTerm_, winPub_.nominatTermStr_,winCom_,winPub_)){
						lines[0]="想拿大赏的话稍微";
						lines[1]="人气好像不太够";
					}else{
						lines[0]="像这样的话很麻烦啊";
						lines[1]="瞄准高名次吧";
					}
				}
			}else{
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLUE);
				lines[0]="已经获得了大赏";
				lines[1]="恭喜。";
			}
			for(int i=0; i<lines.Length; ++i){
				GraphicsEx.DrawStringEx(g,lines[i],22,79+(i*16));
			}
			GraphicsEx.SetClipEx(g, 196,64,30, 34);
			Human.DrawHuman(g,2,winPub_.headID_,winPub_.bodyID_,196,86);
			GraphicsEx.ClearClipEx(g);
			// The footnote is drawn at size 11 and the size is set back to 12 for later drawing.
			GraphicsEx.SetFontSize(g,11);
			GraphicsEx.DrawStringBoldEx(g,"需要在发表前一个月都在连载",18, win_h-16,GraphicsEx.DEFAULT_COLOR_WHITE,GraphicsEx.DEFAULT_COLOR_BLACK,1);
			GraphicsEx.SetFontSize(g,12);
			AddTouchListEx(2,0,0,0,0,0,null);
		}
		
		/// <summary>
		/// The point is first set to 0 and then to the given value, so the given value is what is
		/// drawn.
		/// </summary>
		public static EventWindow CreateProblemTrans(int after,int point){
			EventWindow ret = new EventWindow(TYPE_PROBLEM_TRANS,after,0);
			ret.problemTransPoint_ = 0;
			ret.problemTransPoint_ = point;
			return ret;
		}
		
		/// <summary>
		/// Ends on the 11th call, once the counter exceeds 10.
		/// </summary>
		private bool ProProblemTrans(){
			problemTransCount_++;
			if(problemTransCount_ >10){
				return true;
			}
			return false;
		}
		
		private void DrawProblemTrans(Graphics g){
			int win_w = DISP_WINDOW_WIDTH;
			int win_h = 218;
			// The window of width DISP_WINDOW_WIDTH and height 218 is anchored inside a 240 by 240
			// area, and that position becomes the draw offset.
			int[] pos = GraphicsEx.GetAnchorPos(win_w,win_h,0,0,240,240,2);
			mySystem.ui.GraphicsEx.SetOffsetPos(pos[0],pos[1]);
			// The number moves up one pixel per frame from y 29, reaching y 18 on the last frame.
			AppData.DrawNumImage(g,ap_.commonImg.GetImg(1),""+problemTransPoint_,218,29-problemTransCount_,1,80,8,12,0,4);
		}
		
		
		
		/// <summary>
		/// Type 1 draws a yes and a no button, each with its own touch area; the left one gets code
		/// 196608 and the right one the next code. Any other type draws one confirm button and
		/// makes the whole game view touchable with 196608. The focus argument is not read.
		/// </summary>
		public static void DrawDialog(Graphics g,string[] lines,int type,int focus){
			int win_w = DISP_DIALOG_WIDTH;
			int win_h = DISP_DIALOG_HEIGHT;
			AppData.DrawWindow(g,0,"信息",win_w, win_h,1,null,true,true);
			
			Canvas cvs = Canvas.GetInstance();
			int[] off = mySystem.ui.GraphicsEx.GetOffSetPos();
			if(	type == 1	){
				DrawGeneralBottom(g, 20, win_h-17, "是",false);
				DrawGeneralBottom(g, win_w/2 +10, win_h-17, "否",false);
				AddTouchListEx(3,20, (win_h-34) , win_w/2-20,18,196608,TouchOption.Create().Margin(10,0,20,20));
				AddTouchListEx(3,win_w/2,(win_h-34),win_w/2-20,18,196609,TouchOption.Create().Margin(0,10,20,20));
			}else{
				DrawGeneralBottom(g, (win_w/2)-40, win_h-17, "了解",false);
				AddTouchList(3,0, 0, surface.GameView.GetInstance().GetGameWidth(),surface.GameView.GetInstance().GetGameHeight(),196608,TouchOption.Create().Margin(0,0,10,10));
			}
			
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			for(int i=0; i<lines.Length; ++i){
				// The draw offset is subtracted from the positions, and the block is raised 6
				// pixels per extra line: three lines move up 12.
				GraphicsEx.DrawAnchorString(g,lines[i],27-off[0],87+(i*15)+g.GetFont(null).GetHeight()-6*(lines.Length-1) -off[1]-4,187,58,2);
			}
			// The offset is reset to zero here, so later drawing is not shifted.
			mySystem.ui.GraphicsEx.SetOffsetPos(0,0);
		}
		
		/// <summary>
		/// Same text layout as DrawDialog but 4 pixels lower, with a caller-given title and button
		/// label.
		/// </summary>
		public static void DrawExDialog(Graphics g,string title,string[] lines,string button){
			int win_w = DISP_DIALOG_WIDTH;
			int win_h = DISP_DIALOG_HEIGHT;
			AppData.DrawWindow(g,0,title,win_w, win_h,1,null,true,true);
			
			Canvas cvs = Canvas.GetInstance();
			int[] off = mySystem.ui.GraphicsEx.GetOffSetPos();
			
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			for(int i=0; i<lines.Length; ++i){
				GraphicsEx.DrawAnchorString(g,lines[i],27-off[0],84+(i*15)+g.GetFont(null).GetHeight()-6*(lines.Length-1) -off[1],187,58,2);
			}
			DrawWindowBottom(g,win_w,(win_h-14),button,true,-1,-1,-1);
			mySystem.ui.GraphicsEx.SetOffsetPos(0,0);
		}
		
		public static void DrawCommodityDialog(Graphics g,string[] lines,int focus,int pay,int evId){
			int win_w = DISP_WINDOW_WIDTH;
			int win_h = 218;
			AppData.DrawWindow(g,0,"商品化",win_w, win_h,1,null,true,true);
			
			AppData ap = AppData.GetInstance();
			GraphicsEx.DrawImageEx(g,ap.commonImg.GetImg(117),9,25);
			GraphicsEx.DrawImageEx(g,ap.commonImg.GetImg(35),30,31);
			Human.DrawHuman(g,2,ap.player.headID_,ap.player.bodyID_,134,54);
			
			int drawx = 16;
			if(evId != -1){
				// evId minus 11 indexes a sheet of 48-pixel tiles in 7 columns, and only indices 0
				// to 12 are drawn. For example evId 20 gives index 9, column 2 and row 1, so the
				// source is (96,48).
				int trueID = evId - 11;
				if(trueID >=0 && 13 >trueID){
					GraphicsEx.DrawImageEx(g,AppData.GetInstance().commonImg.GetImg(166),drawx,124,48*(trueID%7),48*(trueID/7),48,48);
				}
			}
			drawx += 60;
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			for(int i=0; i<lines.Length; ++i){
				GraphicsEx.DrawAnchorString(g,lines[i],drawx,136+16*i,1);
			}
			GraphicsEx.DrawStringEx(g,"报酬",drawx,168);
			GraphicsEx.DrawAnchorString(g,CanvasEx.CommaSeparate(pay)+"万円",drawx+85,168,4);
			
			// Focus 0 highlights accept and 1 highlights reject; each button also has its own
			// touch code.
			DrawGeneralBottom(g, 24, win_h-17, "接受" ,(focus==0));
			AddTouchListEx(3,24,180,80,24,196608,null);
			DrawGeneralBottom(g, 132, win_h-17, "拒绝",(focus==1));
			AddTouchListEx(3,132,180,80,24,196609,null);
		}
		
		/// <summary>
		/// Mode 0 to 3 sets the title suffix, the button label and the figure style; for any other
		/// mode the title stays plain, the button label is empty and no figure is drawn.
		/// </summary>
		private void DrawAssistantPage(Graphics g,int mode,int index,int size,int focus){
			int win_w = DISP_WINDOW_WIDTH;
			int win_h = 218;
			string title = "助手";
			int human_mode = 0;
			string bt_text = "";
			if(mode==0){
				human_mode = 0;
				title +="的采用";
				bt_text = "雇佣";
			}
			if(mode==1){
				human_mode = 2;
				title +="的信息";
				bt_text = "解雇";
			}
			if(mode==2){
				human_mode = 0;
				title +="的成长";
				bt_text = "决定";
			}
			if(mode==3){
				human_mode = 0;
				title +="发现";
				bt_text = "关闭";
			}
			bool move = false;
			// The page counter and the arrows appear only for more than one page with a valid
			// focus. Focus 0 of 3 reads "1/3", and the left and right halves of the top 48 pixels
			// become touch areas.
			if(1< size  && size != int.MinValue  && focus != int.MinValue){
				title +="　"+(focus+1)+"/"+size;
				move = true;
			}
			AppData.DrawWindow(g,-1,title,win_w, win_h,1,null,true,false);
			AppData.DrawBox(g,8,45,218,137);
			if(move){
				AppData.DrawMoveArrow(g,1,2,20,5,DISP_PAGE_ARROW_SPACE);
				AddTouchListEx(1,0,0,120,48,65552,TouchOption.Create().Margin(0,0,0,0));
				AddTouchListEx(1,120,0,120,48,65554,TouchOption.Create().Margin(0,0,0,0));
			}
			
			AssistantData assi = ap_.assiData_[index];
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawAnchorString(g,assi.name,0,38,win_w,0,GraphicsEx.ANCHOR_WIDTH_CENTER);
			GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(127),10,45);
			
			g.SetColor(59,112,112);
			GraphicsEx.DrawStringEx(g,"月薪",96,76);
			GraphicsEx.DrawStringEx(g,"所持计划",84,102);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawAnchorString(g,CanvasEx.CommaSeparate(assi.pay_)+"万日元",185,76,2);
			// A plan id of 0 is shown as "无" instead of being looked up in planData_.
			if(assi.havePlan_!=0){
				GraphicsEx.DrawAnchorString(g,ap_.planData_[assi.havePlan_].name,185,102,2);
			}else{
				GraphicsEx.DrawAnchorString(g,"无",185,102,2);
			}
			
			if(mode == 0 || mode == 1 || mode==3){
				Human.DrawHuman(g,human_mode,assi.headID,assi.bodyID,38,89);
			}
			if(mode == 2){
				Human.DrawHuman(g,human_mode,assi.headID,assi.bodyID,38,89);
			}
			
			g.SetColor(101,188,255);
			GraphicsEx.DrawRectEx(g,24,127,189,32);
			g.SetColor(249,249,249);
			GraphicsEx.FillRectEx(g,25,128,187,30);
			g.SetColor(59,112,112);
			GraphicsEx.DrawStringEx(g,Player.skillStrList[1],41,148);
			AppData.DrawNumImage(g,ap_.commonImg.GetImg(1),""+assi.param_[0],108,137,1,80,8,12,0,4);
			GraphicsEx.DrawStringEx(g,Player.skillStrList[2],136,148);
			AppData.DrawNumImage(g,ap_.commonImg.GetImg(1),""+assi.param_[1],202,137,1,80,8,12,0,4);
			
			
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawAnchorString(g,assi.introduce,win_w/2,176,2);
			
			DrawWindowBottom(g,win_w,(win_h-14),bt_text,true,-1,-1,-1);
		}
		
		/// <summary>
		/// The last entry of param_ is not shown. Each other entry goes in two columns 99 pixels
		/// apart and rows 29 apart, so index 3 is drawn at x 213 and y 106.
		/// </summary>
		private void DrawComicState(Graphics g,Comic com,int type,int win_w,int win_h,bool space=true){
			GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(146),19,71);
			// Setting the interval and advancing the blink once per draw keeps every marker in the
			// loop on the same on or off phase.
			winBlinkCount_.SetInterval(12);
			winBlinkCount_.BlinkCount();
			for(int i=0; i<com.param_.Length-1;++i){
				int drawx = 114+((i%2)*99);
				int drawy = 77+((i/2)*29);
				if(com.comicState_ == 12 || com.comicState_ == 13){
					// In states 12 and 13 the total is divided by 100 and then by the number of
					// rank-history entries plus rests, giving a per-issue average.
					int serialfix = ((com.serialAveParam_[i]/100) /(com.rankHistory.Size()+com.restCount_));
					AppData.DrawNumImage(g,ap_.commonImg.GetImg(1),""+serialfix,drawx,drawy+10,1,54,10,12,0,4);
				}else{
					AppData.DrawNumImage(g,ap_.commonImg.GetImg(1),""+com.param_[i]/100,drawx,drawy+10,1,54,10,12,0,4);
				}
				// The marker blinks on a value above the player's recorded maximum, except when
				// createID_ is 1.
				if(com.createID_ != 1 && ap_.player.comicMaxParam_[i] < com.param_[i] && winBlinkCount_.GetFlag()){
					GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(14),drawx-38,drawy-5,111,147,38,14);
				}
			}
			
			
			// The detail panel is shown unless the comic is in state 4 and type is 0; that case
			// shows the send button instead.
			if(com.comicState_ != 4 || type != 0){
				// The 5-pixel shift is undone after the panel, so the offset outside this block is
				// unchanged.
				if(space){
					GraphicsEx.AddOffSet(0,5);
				}
				GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(132),14,139);
				GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(7),21,133,1,66,182,42);
				Human pl = ap_.GetPlayerHuman();
				GraphicsEx.SetClipEx(g, 176,157,21, 24);
				Human.DrawHuman(g,2,pl.headID_,pl.bodyID_,173,174);
				GraphicsEx.ClearClipEx(g);
				AppData.DrawNumImage(g,ap_.commonImg.GetImg(1),""+com.setting_[3],99,137,1,54,10,12,0,2);
				GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(2),41,135,194,179,37,16);
				GraphicsEx.DrawAnchorString(g,"使用 ",140,149,2);
				
				string[] str = {"初挑战","糟糕","微妙","普通","良作","杰作"};
				int res = int.MinValue;
				// A rating is shown only while the first-time flag for this theme and setting is
				// 0; otherwise res stays int.MinValue and no rating text is drawn.
				if(ap_.player.comicCombiFirstFlag_[ap_.comTheme_[com.setting_[1]].ID][com.setting_[2]] == 0){
					res = ComicData.combiList[ap_.comTheme_[com.setting_[1]].ID][com.setting_[2]];
				}else{
					res = int.MinValue;
				}
				if(res != int.MinValue){
					int strcolor =GraphicsEx.DEFAULT_COLOR_WHITE;
					// Rating res is shifted by 3 to index both the color and the word: res 1 gives
					// index 4, "良作", in orange. An index outside 1 to 5 keeps white, so res -3
					// shows "初挑战" in white.
					switch (res+2+1){
					case 1:
						strcolor = Graphics.GetColorOfRGB(64,64,160);
						break;
					case 2:
						strcolor = Graphics.GetColorOfRGB(128,128,160);
						break;
					case 3:
						strcolor = Graphics.GetColorOfRGB(255,255,255);
						break;
					case 4:
						strcolor = Graphics.GetColorOfRGB(255,160,96);
						break;
					case 5:
						strcolor = Graphics.GetColorOfRGB(255,255,128);
						break;
					}
					
					GraphicsEx.DrawStringBoldEx(g,str[res+2+1],66,166,strcolor,GraphicsEx.DEFAULT_COLOR_BLACK,4);
					g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
					GraphicsEx.DrawAnchorString(g,"的组合",69,166,1);
				}
				
				if(space){
					GraphicsEx.AddOffSet(0,-5);
				}
			}else{
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				DrawGeneralBottom(g, win_w/2-40, 168, "送作品",false);
				AddTouchListEx(4,60,144,100,32,65556,null);
			}
			
			// For type 1 the confirm button is drawn; for any other type the offset is moved down
			// 7 pixels and not moved back here.
			if(type == 1){
			}else{
				GraphicsEx.AddOffSet(0,7);
			}
			if(type == 1 ){
				DrawWindowBottom(g,win_w,win_h-14,"决定",true,-1,-1,-1);
			}
		}
	}
}
