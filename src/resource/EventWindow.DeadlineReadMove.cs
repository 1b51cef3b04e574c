/*
 * Runs three event windows of EventWindow as frame-driven step machines keyed on winExeNum_: the
 * manuscript-deadline visit, the outcome of a submitted short work, and the room move. Each Pro
 * method is called once per frame, advances at most one step and returns true when its window is
 * finished, while the matching Draw method renders whichever step is current. Talk steps share
 * dialog_: it is created on entering a step, polled with Process() until that returns true, then
 * nulled or replaced. Follow-up windows are queued on ap_.subEvent: inserted at index 0 to run
 * next, or appended to run after the others.
 */
using System;
using bririlin.unity.ui;
using bririlin.unity.surface;

using main;
using objects;
using java.util;
using form;
using script;
using mySystem.ui;
using mySystem.resource;

namespace resource{
public partial class EventWindow
{
    /// <summary>
    /// Steps are 0 opening talk, 1 three-choice menu, 2 manuscript picker, 4 extension talk and 5
    /// refusal talk; no branch here handles 3. Returns true only when the deadline event is over.
    /// </summary>
    private bool ProDeadLine()
    {
        // The step at entry is kept so that any step change made during this frame forces a
        // background redraw at the end.
        int oldExeNum = winExeNum_;
		if(winExeNum_ == 0){			//开场对话
			if(dialog_.Process())
			{
				refreshBackImgFlag_=true;
				winExeNum_=1;
				dialog_=null;
			}
		}
		else if(winExeNum_ == 1)
		{
		
			gc_.SetSoftLabel(String.Empty,String.Empty,null,null);
			// Menu index 0 is submit, 1 is extend and 2 is refuse, in the same order as the three
			// icons drawn in DrawDeadLine.
			winFocus_[0]=FocusPro(winFocus_[0],3,0);
			if(CanvasEx.GetKeyD(gc_,Key.FIRE))
			{
				refreshBackImgFlag_=true;
				if(winFocus_[0]==0){	//交原稿
					
					// The stock is rebuilt on every submit press from comics in state 4, the same
					// filter DrawDeadLine counts. When it is empty, a notice window is inserted in
					// front and the menu stays open.
					deadLineStock_.RemoveAllElements();
					for(int i = 0; i < ap_.comicList_.Size(); i++){
						Comic comic = (Comic)ap_.comicList_.ElementAt(i);
						if(comic.comicState_ == 4){
							deadLineStock_.AddElement(comic);
						}
					}
					if(0<deadLineStock_.Size()){
						refreshBackImgFlag_=true;
						winExeNum_=2;
					}else{
						ap_.subEvent.InsertElementAt(CreateDialogWindow(-1,"原告没有保存",0),0);
					}
					
					
				}else if(winFocus_[0]==1){	//死线延长
                    String[] sentence = null;
					// A deadLinePlus_ of 0 means no extension has been granted yet, and step 4
					// will grant one. Otherwise the refusal text is shown and step 4 returns to
					// the menu.
					if(deadLinePub_.deadLinePlus_==0){
                        sentence =new String[]{"嗯…\n那我来想办法推迟一天","请务必明天完成"};
					}else{
                        sentence =new String[]{"老师，饶了我吧！\n已经无法延长了・・・","\n原稿就拜托了!"};
					}
					winExeNum_=4;
                    dialog_ = CreateTalkWindow(-1,deadLinePub_.headID_,deadLinePub_.bodyID_,deadLinePub_.GetName(),sentence,String.Empty);

				}else if(winFocus_[0]==2){	//拒绝交稿・・・
                    String[] sentence = null;
					// The first refusal only warns, and step 5 then increments the count. The
					// second refusal ends the deal, so deadLinePlus_ is reset here.
					if(deadLineDontPassCount_==0){
                        sentence = new String[]{"诶!?\n\n你刚刚在说什么啊!?","今天就是截稿日了\n赶紧把稿子给我"};
					}else{
                        sentence = new String[]{"…这样啊\n不愿意把稿子给我么…","真是遗憾…。\n在编辑部我会说一下…","今后可能不会再拜托您创作。\n告辞了。"};
						deadLinePub_.deadLinePlus_=0;
					}
                    dialog_ = CreateTalkWindow(-1, deadLinePub_.headID_, deadLinePub_.bodyID_, deadLinePub_.GetName(),sentence, String.Empty);
					winExeNum_=5;
				}
			}
		}
		else if(winExeNum_ == 2)
		{
			// While deliveryFlag_ is set, the back label is hidden and CLEAR is ignored, so the
			// player has to hand in a manuscript.
			if(deliveryFlag_){//读一个作品过程中没有选择稿子
				gc_.SetSoftLabel(String.Empty,String.Empty,null,null);
			}else{
				gc_.SetSoftLabel(String.Empty,"返回",null,null);
			}
	
			if(!deliveryFlag_ && CanvasEx.GetKeyD(gc_,Key.CLEAR))
			{
				refreshBackImgFlag_=true;
				winExeNum_=1;
			}
			
			// Step 2 is entered only with a non-empty stock, so winFocus_[1] always indexes a
			// valid element.
			winFocus_[1]=FocusPro(winFocus_[1],deadLineStock_.Size(),1);
			if(CanvasEx.GetKeyD(gc_,Key.FIRE))
			{
				Comic comic = (Comic)deadLineStock_.ElementAt(winFocus_[1]);
				comic.publisherIndex_=deadLinePub_.ID;
				deadLinePub_.deadLinePlus_ = 0;
                String[] sentence = null;
				// These are two separate ifs, but the state-1 branch sets the request state to 3,
				// so a single submission never also runs the serial branch.
				if(ap_.player.requestState_[ap_.player.requestIndex_] == 1){

					comic.comicState_=9;
					comic.readOneWait_=3;
					ap_.player.requestState_[ap_.player.requestIndex_]=3;
                    sentence = new String[]{"确实收到了。\n我马上带回编辑部","谢谢"};
                    ap_.subEvent.AddElement(CreateTalkWindow(-1,deadLinePub_.headID_,deadLinePub_.bodyID_,deadLinePub_.GetName(),sentence,String.Empty));

				}
				if(ap_.player.requestState_[ap_.player.requestIndex_] == 2){
					ap_.player.serialIndex_=comic.createID_;
					ap_.player.createType_=2;
					comic.serialNum_=1;
					comic.comicState_=12;
					
					for(int j=0;j<ap_.player.serialPlanHistory_.Length;j++){
						ap_.player.serialPlanHistory_[j]=0;
					}
					ap_.player.requestPlanList_.RemoveAllElements();
					deadLinePub_.deadLinePlus_ = 0;
					
					//连载开始了，没修完的漫画就删了
					
					bool deleteFlag=false;
					// The loop walks backwards because RemoveElement shifts later elements down,
					// and a forward pass would skip the element right after each removal.
					for(int i = ap_.comicList_.Size()-1; 0 <= i; i--){
						Comic c=(Comic)ap_.comicList_.ElementAt(i);
						if(c.comicState_==1){
							ap_.comicList_.RemoveElement(c);
							deleteFlag=true;
						}
					}
					String deleteCom=String.Empty;
					if(deleteFlag){
						deleteCom="因为连载开始了,所以放弃现在的原稿吧";
					}

                    // deleteCom stays empty unless an unfinished comic was removed, so the
                    // publisher only adds the notice when something was discarded.
                    sentence = new String[]{deleteCom + "赶紧开始创作第二话吧"};
                    ap_.subEvent.AddElement(CreateTalkWindow(-1,deadLinePub_.headID_,deadLinePub_.bodyID_,deadLinePub_.GetName(),sentence,String.Empty));
					ap_.subEvent.AddElement(CreateNextSerial(-1));
				}
				// Any FIRE press in the picker closes this window whatever the request state; the
				// queued talk and serial windows run afterwards.
				return true;
			}
		}
		else if(winExeNum_ == 4)
		{
			//死线变更
			if(dialog_.Process())
			{
				// On the first extension the deadline becomes 1, deadLinePlus_ becomes 1 and the
				// event ends. Once an extension has been used, the talk only leads back to the
				// menu.
				if(deadLinePub_.deadLinePlus_==0){
					deadLinePub_.deadLine_=1;
					deadLinePub_.deadLinePlus_=1;
					return true;
				}else{
					winExeNum_=1;
					dialog_=null;
				}
			}
		}
		else if(winExeNum_ == 5)
		{
			//拒绝交稿
			if(dialog_.Process())
			{
				// On the second refusal, confidence_ is forced to 1, the request is cleared and
				// serialIndex_ is set to Int32.MinValue. A confidence-change window is queued only
				// if the old value was above 1.
				if(deadLineDontPassCount_==0){
					deadLineDontPassCount_++;
					winExeNum_=1;
					dialog_=null;
				}else{
					int befCon=deadLinePub_.confidence_;
					deadLinePub_.confidence_=1;
					deadLinePub_.visitWait_=2;
					ap_.player.requestState_[ap_.player.requestIndex_]=0;
					ap_.player.serialIndex_ = Int32.MinValue;
					if(befCon > deadLinePub_.confidence_){
					  ap_.subEvent.AddElement(CreateConfidenceChange(-1,deadLinePub_,2));
					}
					return true;
				}
			}
		}
		// Any step change in this frame marks the background for redraw.
		if(oldExeNum != winExeNum_){ refreshBackImgFlag_=true; }
		return false;
    }

	private void DrawDeadLine(Graphics g)
	{
		if(winExeNum_ == 0){		//开场对话
			dialog_.Draw(g);
		}
		else if(winExeNum_ == 1){	//交原稿
			String[] photoName={"交原稿","延长死线","不交稿"};
			
			int w = DISP_DIALOG_WIDTH;
			int h = DISP_DIALOG_HEIGHT;
			
			AppData.DrawWindow(g,0,deadLinePub_.magazineName+"死线",w,h,0,null,true,true);
				
			for(int i=0;i<photoName.Length;i++){
                // offY picks the row of image 129: row 0 for the focused icon and the row at y 64
                // for the others. The icons sit at x 15, 84 and 153, and each touch ID carries the
                // option index in its low bits.
                int offY = i == winFocus_[0] ? 0 : 1;
				GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(129),15 + 69*i,29,64*offY,0,64,64);
                GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(130),15 + 69*i + 14,35,0 + 32*i,0,32,32);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                GraphicsEx.DrawAnchorString(g, photoName[i], 15 + 69 * i, 87, 64, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
			
                AddTouchListEx(10,15 + 69*i, 29, 64, 64, 0x030000|i, TouchOption.Create().Margin(0,0,0,0));
            }
			
			//备忘录
			g.SetColor(22,110,255);
			GraphicsEx.DrawStringEx(g, "保存原稿数",60,116);
			// The memo count of state-4 comics is recomputed on every draw, not read from
			// deadLineStock_.
			int savecount=0;
			for(int i = 0; i < ap_.comicList_.Size(); i++){
				Comic comic = (Comic)ap_.comicList_.ElementAt(i);
				if(comic.comicState_==4){
					savecount++;
				}
			}
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawAnchorString(g, ""+savecount+"作",161,116,4);
		
		}
		else if(winExeNum_ == 2){	//选择原稿
			
			int w = DISP_WINDOW_WIDTH;
			int h = 218;
			String title = "交哪个作品呢";
			bool moveCursor=false;
			// The page counter and arrows appear only with two or more manuscripts. For example,
			// focus 0 of 3 shows "1/3", and touch areas on the left and right halves send 0x010010
			// and 0x010012.
			if(1 < deadLineStock_.Size()){
				title = title+"　"+(winFocus_[1]+1)+"/"+deadLineStock_.Size();
				moveCursor=true;
			}
			AppData.DrawWindow(g,-1,title,w,h,1,null,true,false);
			AppData.DrawBox(g,8,26,218,158);
			if(moveCursor){
				AppData.DrawMoveArrow(g,1,2,20,5, DISP_PAGE_ARROW_SPACE);
                AddTouchListEx(1,0,0,120, 48, 0x010010, TouchOption.Create(4).Margin(0, 0, 15, 0));
                AddTouchListEx(1,120,0,120, 48, 0x010012, TouchOption.Create(4).Margin(0, 0, 15, 0));
			}
			
			Comic selCom = (Comic)deadLineStock_.ElementAt(winFocus_[1]);
			// setting_[0], [1] and [2] index the road-specific setting names, comTheme_ and
			// comStage_. The <co=...> tags colour each name in the DrawString2 markup.
			String comStr="<co=3d64c8>"+ap_.comSetting_[ap_.player.myRoad_].settingName[selCom.setting_[0]]+
					"</co>"+
					" × <co=3d64c8>"+
					ap_.comTheme_[selCom.setting_[1]].name+
					"</co>"+
					"  × <co=3d64c8>"+
					ap_.comStage_[selCom.setting_[2]].name+
					"</co>";
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.SetFontSize(g,11);
			g.DrawString2(comStr,120,40+GraphicsEx.GetOffSetPosY()+GraphicsEx.GetFontOffset(g),2);

			GraphicsEx.SetFontSize(g,12);
			GraphicsEx.DrawImageEx(g,ap_.commonImg.GetImg(145),15,46);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_WHITE);
			GraphicsEx.DrawStringEx(g, "作品名",22,62);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawAnchorString(g, selCom.name_,20,62,w,0,GraphicsEx.ANCHOR_WIDTH_CENTER);
			
			DrawComicState(g,selCom,1,w,h,false);
		}
		else if(winExeNum_ == 4)
		{
			dialog_.Draw(g);
		}
		else if(winExeNum_ == 5)
		{
			dialog_.Draw(g);
		}
		
	}
	
	/// <summary>
	/// Clears the request, then maps publisher confidence 1, 2 and 3 to judgment index 2, 3 and 4.
	/// The same index selects the matching Adopt record. A judgment[0] other than 1 means the work
	/// is accepted: state 10, pay from judgment[1] and experience 9. Otherwise the work is rejected
	/// with state 11, readOneResult_ 1 and visitWait_ 2.
	/// </summary>
	public static EventWindow CreateReadOneResult(int after,Comic com)
	{
		EventWindow e=new EventWindow(TYPE_READ_ONE_RESULT,after);
		int pubIndex = com.publisherIndex_;
		Publisher pub=e.ap_.publishData_[e.ap_.player.myRoad_][pubIndex];
		e.resultPub_=pub;
	    e.ap_.player.requestState_[e.ap_.player.requestIndex_]=0;
	    
		int index=-1;
		if(pub.confidence_==1) index = 2;
		if(pub.confidence_==2) index = 3;
		if(pub.confidence_==3) index = 4;

		e.winCom_=com;
		int[] judgment = pub.GetPointJudgment(index,pub.ColComicPoint(com,false),com);
        String[] sentence = null;
		e.readOneResult_=1;
        if(judgment[0] != 1)
        {
            com.comicState_=10;
			e.readOneResult_=0;
			e.readOneResultPay_=judgment[1];
			e.readOneResultExp_=9;
			Adopt ad=null;
			for(int i = 0; i<e.ap_.adoptList_.Length; i++)
			{
                Adopt adopt = e.ap_.adoptList_[i];
				if(pub.ID == adopt.companyID_ && adopt.type_ == index){ad=adopt;}
			}

	          //相性检查！！
	        ComicData theme = e.ap_.comTheme_[com.setting_[1]];
	        ComicData stage = e.ap_.comStage_[com.setting_[2]];

	        // Each fan layer of the Adopt record adds 2 when it equals the theme's goodFan_ and
	        // another 2 when it equals the stage's. A non-zero total multiplies the pay. For
	        // example, a base pay of 5 with both matches gives 4, so the pay becomes 20.
	        int compatibility=0;
		    for(int i=0;i<ad.fanLayer_.Length;i++){

                if (theme.goodFan_ == ad.fanLayer_[i])
                {
                    compatibility += 2;
                }
                if (stage.goodFan_ == ad.fanLayer_[i])
                {
                    compatibility += 2;
                }
                if (AppData.DEBUG_INFO) AppData.debugComicStr_ += "相性=" + Publisher.fanListStr[ad.fanLayer_[i]] + "\n";

		    }
	        if(compatibility != 0){
	          if(AppData.DEBUG_INFO){
	            bririlin.unity.util.Log.Info("基本稿酬="+e.readOneResultPay_);
	            AppData.debugComicStr_ += "基本稿酬="+e.readOneResultPay_;
	          }
	          e.readOneResultPay_ *= compatibility;
	          if(AppData.DEBUG_INFO){
	            bririlin.unity.util.Log.Info("加工稿酬="+e.readOneResultPay_);
	            AppData.debugComicStr_ += "加工稿酬="+e.readOneResultPay_;
	          }
	        }

			// Judgments 4, 3 and 2 become result types 0, 1 and 2, which ProReadOneResult uses as
			// the column into readOneAddFanRate.
			if(judgment[0]==4){
				e.readOneResultType_=0;
			}
			if(judgment[0]==3){
				e.readOneResultType_=1;
			}
			if(judgment[0]==2){
				e.readOneResultType_=2;
			}
			// While trophy flag 2 is 0, the pay is replaced by payDef_ * 8 and compatibility is
			// zeroed, so the bonus remark below is not added.
			if(pub.getTrophyFlag_[2]==0){
				compatibility=0;
				e.readOneResultPay_=pub.payDef_*8;
			}
			String eventCom=String.Empty;
			// The pay-raise remark is added only when compatibility is exactly 4.
			if(compatibility==4){
				eventCom="收到的原稿和我社的读者十分相合，这次的稿费也做了上升";
			}
            sentence = new String[] { "以前拜托您创作短篇,承蒙关照了", "成功地刊登在本周上人气也很高", "还会再拜托您，请多指教", "这些是稿酬。" + eventCom };
			AppData ap = AppData.GetInstance();
			ap.player.PublishFanLetter(0,com,pub);

		}else{
			com.comicState_=11;
			pub.visitWait_=2;
            sentence = new  String[]{"编辑部商讨的结果…\n都觉得这个原稿十分有","没能被采用。\n我觉得十分有趣虽然…。","相信您是有实力的，请等待下次机会吧","因为没有采用,所以也没有稿酬\n那么失礼了。"};
		}
		
		if(AppData.DEBUG_INFO && AppData.GetDebugFlag(37)){
			CanvasEx.ShowDialog(String.Empty,AppData.debugComicStr_);
			AppData.debugComicStr_=String.Empty;
		}
        e.dialog_ = CreateTalkWindow(-1, pub.headID_, pub.bodyID_, pub.GetName(), sentence, String.Empty);

		return e;
	}
	
	/// <summary>
	/// Step 0 plays the verdict talk. After it, an accepted work moves to step 1 behind a pay
	/// window and adds its pay to eventAfterAddMoney_, while a rejected one queues its evaluation
	/// and finishes. Step 1 grants fans, a bonus, experience and confidence once the pay window
	/// closes.
	/// </summary>
	private bool ProReadOneResult()
	{

		int index=-1;
		if(resultPub_.confidence_==1) index = 2;
		if(resultPub_.confidence_==2) index = 3;
		if(resultPub_.confidence_==3) index = 4;

		// The judgment is recomputed each frame with the same formula the factory used, because
		// only judgment[0] is needed for the evaluation window.
		int[] judgment = resultPub_.GetPointJudgment(index,resultPub_.ColComicPoint(winCom_,false),winCom_);
		
		if(winExeNum_ == 0){
			if(dialog_.Process()){
				if(readOneResult_==0){
					winExeNum_=1;
					dialog_=CreateEventWindow(-1,2,"稿酬"+readOneResultPay_+"万円到手","\n");
					dialog_.eventPayPrice_=readOneResultPay_;
					ap_.eventAfterAddMoney_+=readOneResultPay_;
					winExeNum_=1;
				}else{
					dialog_=null;
					ap_.subEvent.InsertElementAt(CreateEvaluation(-1,winCom_,resultPub_,judgment[0]),0);
					return true;
				}

			}
		}
		else if(winExeNum_ == 1){
			if(dialog_.Process()){
				// fanAddCount_[0][0] limits the fan gain to three times. tr is clamped to the last
				// rate row. For example, layers holding 150 and 40 at rate 10 give 15 + 4 = 19,
				// since the division is per layer, and the minimum is 1.
				if(resultPub_.fanAddCount_[0][0]<3){
					resultPub_.fanAddCount_[0][0]++;
					if(AppData.DEBUG_INFO) bririlin.unity.util.Log.Info("亲密度="+resultPub_.confidence_);
					if(AppData.DEBUG_INFO) bririlin.unity.util.Log.Info("type"+readOneResultType_);
					int tr=resultPub_.confidence_;
					if(Publisher.readOneAddFanRate.Length-1<tr) tr=Publisher.readOneAddFanRate.Length-1;
					int rate=Publisher.readOneAddFanRate[tr][readOneResultType_];
					if(AppData.DEBUG_INFO) bririlin.unity.util.Log.Info("rate"+rate);
					int pop=0;
					for(int i=0;i<resultPub_.fanLayer_.Length;i++){
						pop+=resultPub_.fanLayer_[i][1]*rate/100;
					}
					if(pop<=0) pop=1;
					if(AppData.DEBUG_INFO) bririlin.unity.util.Log.Info("pop add="+pop);
					// Only slot 0 of popAdd is filled, with the total.
					int[] popAdd=new int[resultPub_.fanLayer_.Length+1];
					popAdd[0]=pop;
					ap_.subEvent.AddElement(CreateFanList(-1,resultPub_,popAdd));
				}
                
				//List:赠送状态
				Adopt ad=null;
				for(int i = 0; i<ap_.adoptList_.Length; i++)
				{
					Adopt adopt = ap_.adoptList_[i];
					if(resultPub_.ID == adopt.companyID_ && adopt.type_ == index){ad=adopt;}
				}
				
				// A bonus is drawn at random, then remapped 1 to 3, 2 to 4 and 3 to 2, with any
				// other value kept. winState then turns 3, 4 and 2 into 1, 2 and 0, and anything
				// else into -1.
				int winBonus = ad.bonusList_[CanvasEx.GetRandInt(gc_,ad.bonusList_.Length)];

				//墨值修正
				if(winBonus==1){
					winBonus=3;
				}else if(winBonus==2){
					winBonus=4;
				}else if(winBonus==3){
					winBonus=2;
				}
			
				Vector gp=new Vector();
				// Rank entries for the player's road at or below comicRank_ add rewards to gp. The
				// reward window is queued only if gp is not empty.
				for(int i=0;i<ap_.rankData_.Length;i++){
					if(ap_.rankData_[i].mode_ == ap_.player.myRoad_ && ap_.player.comicRank_>=ap_.rankData_[i].rank_){
						ap_.rankData_[i].GetList(gp,winBonus);
					}
				}

				int winState=-1;
				if(winBonus==3) winState=1;
				if(winBonus==4) winState=2;
				if(winBonus==2) winState=0;
				if(0<gp.Size()){
					ap_.subEvent.AddElement(CreateGetState(-1,winState,gp));
				}
		
				ap_.subEvent.AddElement(CreateGetExp(-1,(readOneResultExp_),String.Empty));
				ap_.player.stateList[13]+=readOneResultExp_;
				int befCon=resultPub_.confidence_;
				resultPub_.confidence_++;
				//CheckExeEvent
				if(ap_.CheckExeEvent(44)){ap_.ExeFixedEvent(44);}
				// The evaluation is inserted at index 0 so it runs before the windows appended in
				// this step.
				ap_.subEvent.InsertElementAt(CreateEvaluation(-1,winCom_,resultPub_,judgment[0]),0);
				if(befCon < resultPub_.confidence_){
				  ap_.subEvent.AddElement(CreateConfidenceChange(-1,resultPub_,1));
				}
				dialog_=null;
				
				return true;
			}
		}
		return false;
	}
	
	private void DrawReadOneResult(Graphics g)
	{
		dialog_.Draw(g);
	}
	
	public static EventWindow CreateMove(int after)
	{
		EventWindow e=new EventWindow(TYPE_MOVE,after);
		// The fade counter starts at 255. ProMove lowers it and then raises it again, and DrawMove
		// clamps it to 0..255 as the fill strength.
		e.moveBlackCount_=255;
        String[] sentence = new String[] { "多谢回顾\n我是森野搬家中心的", "感谢您对我社的关照.", "那么就开始工作吧,请您稍等" };
		e.moverName_="森野搬家中心";
        e.dialog_ = CreateTalkWindow(-1, int.MinValue, int.MinValue, e.moverName_, sentence, String.Empty);
        return e; ;
	  }

	/// <summary>
	/// Step 0 is the talk, after which the BGM drops to half the set volume. In step 1, 255 falls
	/// by 25 a frame and first goes below -150 after 17 frames, at -170. The draw clamp holds the
	/// fill at 0 for the last frames. Step 2 climbs from 0 past 255 in 11 frames. Step 3 is the
	/// closing talk.
	/// </summary>
	private bool ProMove()
	{
		if(winExeNum_ == 0){
			if(dialog_.Process())
			{
				ap_.sndMana_.SetVolBgm(SoundManager.ToVol(ap_.systemSettingInfo_[1]/2));
				winExeNum_=1;
				dialog_=null;
			}
		}else if(winExeNum_ == 1){		//黒くする
			refreshBackImgFlag_=true;
			moveBlackCount_ -= 25;
			if(moveBlackCount_ < -150){
				moveBlackCount_=0;
				winExeNum_=2;
				
				// Object types are saved before MoveInit rebuilds the room: defType 2 objects with
				// a non-zero type, and all defType 4 objects. They are then given in order to the
				// new room's objects of the same defType. Surplus saved types are dropped, and
				// extra new objects keep what MoveInit set.
				Vector rd=ap_.GetRoomAllObj();
				Vector hRD=new Vector();
				Vector dRD=new Vector();
				for(int i = 0; i < rd.Size(); i++)
				{
					RoomObject t = (RoomObject)rd.ElementAt(i);
					if(t.defType == 2 && t.objType_ != 0)
					{
						hRD.AddElement(new int[]{t.objType_});
					}
					if(t.defType == 4)
					{
						dRD.AddElement(new int[]{t.objType_});
					}
				}
				// The room index cycles; for example, with three room sets, index 2 wraps to 0.
				ap_.player.stateList[11] = (ap_.player.stateList[11]+1)%AppData.roomSet.Length;
                
		        
                GameScene gs = (GameScene)CanvasEx.GetExeProcess(gc_);
				gs.MoveInit(ap_.player.stateList[11]);
				
				for(int i = 0; i < ap_.human_.Size(); i++)
				{
					Human t = (Human)ap_.human_.ElementAt(i);
					t.MoveStateInit();
					// Humans get staggered waits of 5, 10, 15 and so on, so they do not all start
					// together.
					t.moveWait_ = (i+1)*5;
				}
				
				
				rd=ap_.GetRoomAllObj();
				int objNum=0;
				int holeNum=0;
				for(int i = 0; i < rd.Size(); i++)
				{
					RoomObject t = (RoomObject)rd.ElementAt(i);
					if(t.defType == 2 && objNum<hRD.Size())
					{
						int[] rdTmp=(int[])hRD.ElementAt(objNum);
						t.Init(t.defType,rdTmp[0],t.angle_);
						objNum++;
					}
					if(t.defType == 4 && holeNum<dRD.Size())
					{
						int[] rdTmp=(int[])dRD.ElementAt(holeNum);
						t.Init(t.defType,rdTmp[0],t.angle_);
						holeNum++;
					}
				}

				// Moving into room 1 updates item counters and turns the first defType 4 object of
				// type 0 into type 2.
				if(ap_.player.stateList[11] == 1){
					ap_.player.itemList[4][2][1]=0;
					ap_.player.itemList[4][2][2]++;

					//装饰窗口的开闭状态
					Vector rdata = ap_.GetRoomAllObj();
					for(int i = 0; i < rdata.Size(); i++)
					{
						RoomObject t = (RoomObject)rdata.ElementAt(i);
						if(t.defType == 4 && t.objType_ == 0)
						{
							t.Init(t.defType,2,t.angle_);
							break;
						}
					}
				}
				ap_.player.UpdateEquip();

			}
		}else if(winExeNum_ == 2)
		{
			//黒くする→文
			refreshBackImgFlag_=true;
			moveBlackCount_ += 25;
			if(255 < moveBlackCount_){
				moveBlackCount_=255;
				winExeNum_=3;
				
		        // The new room index selects from title1, where index 0 gives an empty addition.
		        // Only dialog1[0] is shown. The BGM returns to its full set volume.
		        int ctrl = ap_.player.stateList[11];
				String sentence1A="第一次没伤到家具成功搬家。\n真是太好了";
				String sentence1B="奇迹般地没有忘下任何东西搬家了\n真棒。";
				String sentence1C="这里是调试屋。";
				String[] title1={String.Empty,sentence1A,sentence1B,sentence1C};
                String[][] dialog1 = new String[][]{new String[]{"呼~" + title1[ctrl], "那么，今天就谢谢您了。\n报酬还是请打到那个账户上。" }, new String[]{ "增筑工作完成了！" }};
                dialog_ = CreateTalkWindow(-1, int.MinValue, int.MinValue, moverName_, dialog1[0], String.Empty);
				ap_.sndMana_.SetVolBgm(SoundManager.ToVol(ap_.systemSettingInfo_[1]));
			}
			
		}
		// This is a separate if, not an else-if, so the closing dialog created in step 2 is
		// processed in the same frame.
		if(winExeNum_ == 3){
			//文
			if(dialog_.Process()){
				//CheckExeEvent
				if(ap_.CheckExeEvent(64)){ap_.ExeFixedEvent(64);}
				dialog_=null;
				return true;
			}
		}
		return false;
	}
	
	private void DrawMove(Graphics g)
	{
		if(winExeNum_ == 0 || winExeNum_ == 3){		//搬家屋的对话
			dialog_.Draw(g);
		}else if(winExeNum_ == 1 || winExeNum_ == 2){
			// The counter leaves 0..255 during the fade, so it is clamped before being used as
			// fill strength.
			int color = moveBlackCount_;
			if(color < 0)color = 0;
			if(255 < color)color = 255;
			ap_.FillScreen(g,Graphics.GetColorOfRGB(0,0,0),color);
		}
	}
}
}
