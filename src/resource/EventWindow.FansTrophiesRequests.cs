/*
 * Runs several event dialogs: a parameter-change list, a fan-change list, a trophy browser and a
 * publisher's request talk, plus the setup of the deadline pickup talk. Each Create* factory
 * builds an EventWindow of one type and fills that type's fields. The matching Pro* method is
 * called each frame, steps winExeNum_ through its phases and returns true when the window should
 * close. The matching Draw* method renders the current phase from the same fields. ProFanList and
 * ProRequest write their results into player and publisher data on closing and queue follow-up
 * windows on ap_.subEvent.
 */
using mySystem.resource;
using mySystem.lib.geom;
using mySystem.lib.graphics;
using mySystem.ui;
using java.lang;
using java.util;
using bririlin.unity.surface;
using bririlin.unity.ui;
using script;
using objects;
using main;


namespace resource
{
    // ダイアログ
    public partial class EventWindow
    {
		// パラメータアップ、ダウンのリスト
		#region TYPE_PARAM_UP

        public static EventWindow CreateParamUp(int after, int[] param, string title, string word, bool check, string expWord, int objDef = -1, int ObjType = -1)
        {
            // Both arrays have six slots because DrawParamUp shows six parameters (k runs 0 to 5),
            // either as three columns of two or two columns of three.
            EventWindow pThis = new EventWindow(TYPE_PARAM_UP, after, 0);
            pThis.paramUpList_ = new int[6];
            pThis.paramUpPos_ = new int[6];
            pThis.paramUpTitle_ = title;
            pThis.paramUpWord_ = word;
            pThis.paramUpMoveFlag_ = check;
            pThis.paramUpExpWord_ = expWord;

			// When check is true, each nonzero value gets a start offset: +65536 for a rise and
			// -65536 for a drop. ProParamUp walks the offset to 0 and DrawParamUp divides it by
			// 4096, so the number starts 16 pixels off its place and slides in. Zero values, and
			// every value when check is false, keep offset 0 and do not move.
			for(int i = 0; i < param.Length; i++){
                pThis.paramUpList_[i] = param[i];
                if (pThis.paramUpList_[i] != 0 && check){
                    if(0 < pThis.paramUpList_[i]){
                        pThis.paramUpPos_[i] = 65536;
                    // 下がるパラメータ
                    }else{
                        pThis.paramUpPos_[i] = -65536;
                    }
                }
            }

            // 動かさないの場合は、すぐに一覧を表示する
            if (!check)
            {
                // Starting in phase 1 skips the blink phase. Since every offset is 0, the first
                // phase-1 frame already counts as settled and the window just waits for a close
                // key.
                pThis.winExeNum_ = 1;
            }

            // When either value stays -1 (the defaults), DrawParamUp uses the plain 3x2 grid with
            // no picture; otherwise it draws the object panel and the 2x3 layout.
            pThis.paramUpDef_ = objDef;
            pThis.paramUpType_ = ObjType;
            
			return pThis;
        }

        // パラメータアップリスト
        private bool ProParamUp()
        {
            // 0:ダイアログ表示, 1動く数値表示
            if (winExeNum_ == 0)
            {
                // Phase 0 blinks the changed values until the blink counter passes 8, then
                // advances to phase 1.
                gc_.SetSoftLabel(string.Empty, string.Empty);
                winBlinkCount_.BlinkCount();
                if (8 < winBlinkCount_.GetPassCount())
                {
                    winExeNum_++;
                }
            }
            else if (winExeNum_ == 1)
            {
                // Each nonzero offset moves 6144 toward zero per frame and is clamped so it never
                // crosses zero. Example: 65536 reaches 4096 after ten steps, and the eleventh step
                // gives -2048, which is clamped to 0. moveEndFlag stays true only on a frame where
                // every offset was already zero.
                bool moveEndFlag = true;
                for (int i = 0; i < paramUpPos_.Length; i++)
                {
                    if (paramUpPos_[i] < 0)
                    {
                        moveEndFlag = false;
                        paramUpPos_[i] += 6144;
                        if (0 < paramUpPos_[i]) paramUpPos_[i] = 0;
                    }
                    if (0 < paramUpPos_[i])
                    {
                        moveEndFlag = false;
                        paramUpPos_[i] -= 6144;
                        if (paramUpPos_[i] < 0) paramUpPos_[i] = 0;
                    }
                }
                
                gc_.SetSoftLabel(string.Empty, "返回");

                // Close keys count only after all numbers have settled; OK and Cancel both end the
                // window.
                if (moveEndFlag)
                {
                    // 戻る
                    if (gc_.GetKeyD(Canvas.KEY_OK) || gc_.GetKeyD(Canvas.KEY_CANCEL))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        private void DrawParamUp(Graphics g)
        {
            // 0:ダイアログ表示, 1動く数値表示
            if (winExeNum_ == 0 || winExeNum_ == 1)
            {
                int offsetY = 0;
                if (paramUpExpWord_ != null && 0 < paramUpExpWord_.Length())
                {
                    offsetY = 40;
                }
                int winW = 230;
                int winH = 132;

                AppData.DrawWindow(g, 0, paramUpTitle_, winW, winH, 0);

                g.SetColor(59, 112, 112);
                // In the moving variant the numbers shown are the player's current totals, which
                // slide into place. Without movement, phase 1 shows the change amounts themselves.
                int[] move = ap_.player.GetTotalParam();
                if (!paramUpMoveFlag_)
                {
                    move = paramUpList_;
                }

                // 装備品情報
                MySprite sprObj = null;
                ImageManager imgManager = null;
                // When paramUpDef_ is not 2, paramUpType_ indexes RoomObject.roomDrawInfo and the
                // room image set. When it is 2, the type is looked up in ap_.objData_[2] for an
                // image id, and entry [1] of RoomObject.itemDrawInfo for that id is drawn from the
                // object image set. The clip keeps the picture inside the filled box.
                if (paramUpDef_ != -1 && paramUpType_ != -1)
                {
                    g.SetColor(Graphics.GetColorOfRGB(172,218,255));
                    GraphicsEx.FillRectEx(g, 12, 23, 60, 70);
                    GraphicsEx.SetClipEx(g, 13, 26, 59, 52);
                    // オブジェクト画像
                    if (paramUpDef_ != 2)
                    {
                        imgManager = ap_.roomImg;
                        sprObj = RoomObject.roomDrawInfo[paramUpType_];
                        GraphicsEx.DrawImageEx(g, imgManager.GetImg(sprObj.imageID), sprObj, 0, 25);
                    }else{
                        imgManager = ap_.objImg;
                        int def = ap_.objData_[2][paramUpType_].imgID_;
                        sprObj = RoomObject.itemDrawInfo[def][1];
                        GraphicsEx.DrawImageEx(g, imgManager.GetImg(sprObj.imageID), sprObj, 15, 60);
                    }
                                           						
                    GraphicsEx.ClearClipEx(g);

                    g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                    GraphicsEx.SetFontSize(g, 10);
                    // The name uses size 10 and is drawn below the box. The size then goes back to
                    // 12 for the parameter labels that follow.
                    GraphicsEx.DrawAnchorString(g, ap_.objData_[paramUpDef_][paramUpType_].name, 42, winH - 42, 2);
                    GraphicsEx.SetFontSize(g, 12);
                }

                // パラメータの枠を表示する
                if (paramUpDef_ == -1 || paramUpType_ == -1)
                {
                    // Three columns (i) by two rows (j), with k = i*2+j, so column 0 holds k 0 and
                    // 1. paramStrX is the right edge the numbers end at. Label x works out to 13,
                    // 91 (space 82+5-4) and 156 (narrower width 69, space 74).
                    int[] paramStrX = new int[3] { 87, 152, 214 };
                    for (int i = 0; i < 3; i++)
                    {
                        for (int j = 0; j < 2; j++)
                        {
                            int k = i * 2 + j;
                            int strWidth = 82;
                            if(i == 2){
                                // 「ペン入れ」対策
                                strWidth = 69;
                            }
                            // 文字の幅とそろえるため
                            int paramSpace = strWidth;
                            int paramOffset = 0;
                            if (i == 0)
                            {
                                paramOffset = 5;
                            }
                            if(i != 0){
                                paramSpace += 5;
                            }
                            if(i == 1){
                                paramSpace -= 4;
                            }

                            GraphicsEx.DrawStringEx(g, Player.skillStrList[k], 8 + i * paramSpace + paramOffset, 51 + j * 27);

                            // The per-cell clip starts at 38, 120 or 176 and is 50 wide, 15 high,
                            // so a number sliding in phase 1 is cut off outside its own cell.
                            GraphicsEx.SetClipEx(g, 44+i*strWidth - 6, 38 + j * 27, 50, 15);

                            // In phase 0, nonzero changes appear only on the blink flag's on
                            // state. Negatives are drawn as their absolute value from a different
                            // strip (source y 67 instead of 80). An extra image cut is then placed
                            // left of the digits, using the width that DrawNumImage returns.
                            if (winExeNum_ == 0 && winBlinkCount_.GetFlag() && paramUpList_[k] != 0)
                            {
                                if (paramUpList_[k] < 0)
                                {
                                    int showWidth = AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), string.Empty + (-1 * paramUpList_[k]), paramStrX[i] - 2, 40 + j * 27, 1, 67, 8, 12, 0, 4);
                                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(1), paramStrX[i] - showWidth - 8 - 3, 44 + j * 27, 81, 71, 8, 4);
                                }
                                else
                                {
                                    int showWidth = AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), string.Empty + paramUpList_[k], paramStrX[i] - 2, 40 + j * 27, 1, 80, 8, 12, 0, 4);
                                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(1), paramStrX[i] - showWidth - 8 - 3 , 42 + j * 27, 82, 82, 8, 8);
                                }
                            }
                            // The settled value is drawn shifted by paramUpPos_[k]/4096 pixels.
                            // +65536 starts 16 pixels lower and -65536 starts 16 pixels higher,
                            // both ending at 0.
                            if (winExeNum_ == 1)
                            {
                                AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), string.Empty + move[k], paramStrX[i] - 2, 40 + j * 27 + paramUpPos_[k] / 4096, 1, 80, 8, 12, 0, 4);
                            }
                            GraphicsEx.ClearClipEx(g);
                        }
                    }
                }
                // 装備品の場合
                else
                {
                    // Two columns by three rows, with k = i*3+j, so column 0 holds k 0 to 2. Only
                    // the first two paramStrX entries are read because i is 0 or 1. Labels start
                    // 74 left of the number edge, plus 15 in the second column, which gives x 76
                    // and 153. Rows are 17 apart.
                    int[] paramStrX = new int[3] { 150, 212, 85 };
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            int k = i * 3 + j;
                            int paramOffset = 74;

                            int xPlus = 0;
                            if (i != 0)
                            {
                                xPlus += 15;
                            }
                            GraphicsEx.DrawStringEx(g, Player.skillStrList[k], paramStrX[i] - paramOffset + xPlus, 46 + j * 17);

                            // This clip starts at the label's x and is 85 wide, so it covers both
                            // the label and the number slot.
                            GraphicsEx.SetClipEx(g, paramStrX[i] - paramOffset + xPlus, 33 + j * 17, 85, 15);

                            if (winExeNum_ == 0 && winBlinkCount_.GetFlag() && paramUpList_[k] != 0)
                            {
                                if (paramUpList_[k] < 0)
                                {
                                    int showWidth = AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), string.Empty + (-1 * paramUpList_[k]), paramStrX[i] - 2, 35 + j * 17, 1, 67, 8, 12, 0, 4);
                                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(1), paramStrX[i] - showWidth - 8 - 3, 39 + j * 17, 81, 71, 8, 4);
                                }
                                else
                                {
                                    int showWidth = AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), string.Empty + paramUpList_[k], paramStrX[i] - 2, 35 + j * 17, 1, 80, 8, 12, 0, 4);
                                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(1), paramStrX[i] - showWidth - 8 - 3 , 37 + j * 17, 82, 82, 8, 8);
                                }
                            }
                            if (winExeNum_ == 1)
                            {
                                AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), string.Empty + move[k], paramStrX[i] - 2, 35 + j * 17 + paramUpPos_[k] / 4096, 1, 80, 8, 12, 0, 4);
                            }
                            GraphicsEx.ClearClipEx(g);
                        }
                    }
                }

                // 文字を描く(ただし、2）文字のほうは、完了後にAキーの戻る)
                if (winExeNum_ == 1)
                {
                    // In phase 1 the explanation is split on newlines and drawn from y 112, 16
                    // apart. Every line uses the x that centers the first line. A null explanation
                    // draws the bottom button instead. A non-null empty one draws no text and no
                    // button, but still registers the kind-2 touch entry.
                    if (paramUpExpWord_ != null)
                    {
                        if (0 < paramUpExpWord_.Length())
                        {
                            string[] list = paramUpExpWord_.Split("\n");
                            int[] pos = GraphicsEx.GetAnchorPos(g.GetFont(null).StringWidth(list[0]), 0, 0, 112, winW, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);

                            g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                            for (int i = 0; i < list.Length; i++)
                            {
                                GraphicsEx.DrawStringEx(g, list[i], pos[0], 112 + i * 16);
                            }
                        }

                        AddTouchListEx(2, 0, 0, 0, 0);
                    }
                    else
                    {
                        DrawWindowBottom(g, winW, winH - 14, "了解", true);
                    }
                }else{
                    AddTouchListEx(2, 0, 0, 0, 0);
                }
            }
        }

		#endregion TYPE_PARAM_UP

		#region TYPE_FAN_LIST

        public static EventWindow CreateFanList(int after, Publisher pub, int[] addList)
        {
            // Entry 0 of addList is the player's own fan change. Entry i+1 goes to the publisher's
            // fanLayer_ row i. Start offsets follow the same ±65536 rule as CreateParamUp.
            EventWindow pThis = new EventWindow(TYPE_FAN_LIST, after, 0);
            pThis.fanAddList_ = new int[addList.Length];
			pThis.fanAddPub_ = pub;
			
			pThis.fanAddAnimPos_ = new int[addList.Length];

			for(int i = 0; i < addList.Length;i++){	
	    		pThis.fanAddList_[i] = addList[i];
				if(pThis.fanAddList_[i] != 0){
					if(0 < pThis.fanAddList_[i]){
		                pThis.fanAddAnimPos_[i] = 65536;
                    // 下がるパラメータ
		            }else{
		                pThis.fanAddAnimPos_[i] = -65536;
		            }
				}
			}
			
            return pThis;
        }

        private bool ProFanList()
        {
            // 0:ダイアログ表示, 1数値表示待ち

            if (winExeNum_ == 0)
            {
                // Phase 0 uses the same blink-then-advance as ProParamUp.
                gc_.SetSoftLabel(string.Empty, string.Empty);
                winBlinkCount_.BlinkCount();
                if (8 < winBlinkCount_.GetPassCount())
                {
                    winExeNum_++;
                }
            }
            else if (winExeNum_ == 1)
            {
                // Same settling loop as ProParamUp. Here only OK closes, and only once every
                // offset is zero.
                bool endFlag = true;
                for (int i = 0; i < fanAddAnimPos_.Length; i++)
                {
                    if (fanAddAnimPos_[i] < 0)
                    {
                        endFlag = false;
                        fanAddAnimPos_[i] += 6144;
                        if (0 < fanAddAnimPos_[i])
                        {
                            fanAddAnimPos_[i] = 0;
                        }
                    }
                    if (0 < fanAddAnimPos_[i])
                    {
                        endFlag = false;
                        fanAddAnimPos_[i] -= 6144;
                        if (fanAddAnimPos_[i] < 0)
                        {
                            fanAddAnimPos_[i] = 0;
                        }
                    }
                }
                gc_.SetSoftLabel(string.Empty, string.Empty);

                if (endFlag && gc_.GetKeyD(Canvas.KEY_OK))
                {
					// Circulation is read before any change is applied, so the later comparison
					// can tell whether it rose.
					int beforeFan = fanAddPub_.GetCirculation();

                    // 粉丝数を反映させる
                    int refExp = 0;
                    // refExp adds the raw change before clamping. For example, +20 at 9995 fans
                    // still counts 20, although the player only reaches 9999.
                    ap_.player.playerFan_ += fanAddList_[0];
                    refExp += fanAddList_[0];
                    if (ap_.player.playerFan_ < 0)
                    {
                        ap_.player.playerFan_ = 0;
                    }
                    if(9999 < ap_.player.playerFan_)
                    {
                        ap_.player.playerFan_ = 9999;
                    }
                    // The loop reads fanAddList_[i+1] for every layer, so addList needs at least
                    // one more entry than fanLayer_ has rows. Column 1 of each row is clamped to 0
                    // to 999.
                    for (int i = 0; i < fanAddPub_.fanLayer_.Length; i++)
                    {
                        fanAddPub_.fanLayer_[i][1] += fanAddList_[i+1];
                        refExp += fanAddList_[i+1];
                        
                        if (fanAddPub_.fanLayer_[i][1] < 0)
                        {
                            fanAddPub_.fanLayer_[i][1] = 0;
                        }
                        if(999 < fanAddPub_.fanLayer_[i][1])
                        {
                            fanAddPub_.fanLayer_[i][1] = 999;
                        }
                    }
                    
					// 経験値反映
					if(0 < refExp){
                        // The division by 5 is integer division. refExp 12 gives 12/5 = 2, then
                        // 2*1.5+3 = 6. refExp 100 gives 20*1.5+3 = 33, clamped to 25. Since refExp
                        // is positive here, addExp always lands between 3 and 25.
                        int addExp = (int)((refExp/5) * 1.5f + 3);
                        addExp = AppData.Clamp(addExp, 0, 25);
                        
                        if(0 < addExp)
                        {
							// The experience window is queued on subEvent, and the same amount is
							// added to entry 13 of the player's stateList.
							ap_.subEvent.AddElement(CreateGetExp(-1, addExp, "固定粉丝增加…"));
							AppData.GetInstance().player.stateList[13] += addExp;
						}
					}

					// A circulation window gets the before and after values, and only when
					// circulation went up.
					if(beforeFan < fanAddPub_.GetCirculation()){
						ap_.subEvent.AddElement(CreateCirculation(-1, fanAddPub_, new int[]{beforeFan, fanAddPub_.GetCirculation()}));
					}
					
                    return true;
                }
            }

            return false;
        }
        private void DrawFanList(Graphics g)
        {
			// Delegates to the shared overload with this window's publisher, changes, offsets and
			// phase.
			DrawFanList(g, fanAddPub_, true, fanAddList_, fanAddAnimPos_, winExeNum_);
        }
		#endregion TYPE_FAN_LIST

		#region TYPE_TROPHY 
		// 開いている漫画奖一覧
        public static EventWindow CreateTrophy(int after, int index)
        {
            // int.MinValue means no starting focus. Otherwise six trophies fit per page: index 14
            // gives page 2 and remainder 2, so row 0, column 2.
            EventWindow pThis = new EventWindow(TYPE_TROPHY, after, 0);
            pThis.trophyFocus_ = new Vector2D();
			if(index != int.MinValue){
				pThis.trophyPageFocus_ = index/6;		// ページ
				pThis.trophyFocus_.y = (index%6) / 3;	// 段
				pThis.trophyFocus_.x = (index%6) % 3;	// 列
            }
            return pThis;
        }

        /// <summary>
        /// Cancel closes the browser. Nothing else in this method ends it.
        /// </summary>
        private bool ProTrophy()
        {
            gc_.SetSoftLabel(string.Empty, "返回");

            // 戻る
            if (gc_.GetKeyD(Canvas.KEY_CANCEL))
            {
                return true;
            }

            // Pages count full groups of six with truncating division, so 18 entries give 3 pages.
            int showPageNum = ap_.player.openTrophy_.Length/6;

            // Row focus is updated by FocusPro; the grid has two rows.
            trophyFocus_.y = FocusPro(trophyFocus_.y, 2, 0);

            // The first key check moves left. Passing column 0 wraps to column 2 of the previous
            // page, and adding showPageNum keeps the modulo non-negative: page 0 of 3 gives
            // (-1+3)%3 = 2. The second check moves right, and passing column 2 wraps to column 0
            // of the next page.
            if (gc_.GetKeyDtoA(65536))
            {
                trophyFocus_.x--;
                if (trophyFocus_.x < 0)
                {
                    trophyFocus_.x = 2;
                    trophyPageFocus_ = ((trophyPageFocus_ - 1) + showPageNum) % showPageNum;
                }
            }
            if (gc_.GetKeyDtoA(262144))
            {
                trophyFocus_.x++;
                if (2 < trophyFocus_.x)
                {
                    trophyFocus_.x = 0;
                    trophyPageFocus_ = (trophyPageFocus_ + 1)%showPageNum;
                }
            }
            
            return false;
        }

        private void DrawTrophy(Graphics g)
        {
            // 枠
            int winW = 236;
            int winH = 218;
            int showPageNum = ap_.player.openTrophy_.Length/6;
            // The title shows the page as 1-based over the page count.
            AppData.DrawWindow(g, -1, "漫画奖一览" + (trophyPageFocus_+1) + "/" + showPageNum, winW, winH, 0, null, true, false);
            GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(150), 10, 44);


            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // Cell index is page*6 + row*3 + column, the same rule CreateTrophy inverts.
                    // Cells at or past the end of openTrophy_ draw nothing.
                    int index = trophyPageFocus_*6 + i*3 + j;
                    int x = 29 + j * 63 + 1;
                    int y = 59 + i * 65 + 1;

                    if (index < ap_.player.openTrophy_.Length)
                    {

                        int focusIndex = trophyPageFocus_*6 + trophyFocus_.y * 3 + trophyFocus_.x;
                        // The focused cell uses the frame cut at x 104 and other cells the one at
                        // x 52, both 52x52 from image 149. The touch value ORs column*10 + row
                        // into its base.
                        if (focusIndex == index)
                        {
                            GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(149), x, y, 104, 0, 52, 52);
                        }else{
                            GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(149), x, y, 52, 0, 52, 52);
                        }
                        AddTouchListEx(3, x, y, 52, 52, 1507328 | (j * 10 + i), TouchOption.Create().Margin(0,0,0,0));

                        // State 0 draws the trophy picture centered and bottom-aligned in the cell
                        // (top = y - height + 51). When focused, its name goes at y 38 and its
                        // award date at the bottom. State 1 draws the frame cut at x 0 instead.
                        // Other states show only the frame.
                        if (ap_.player.openTrophy_[index] == 0)
                        {
                            // 画像
                            ObjectBase o = ap_.trophyList_[index];
                            Image img = ap_.trophyImg_.GetImg(o.imgID_);

                            int[] imgShowPos = GraphicsEx.GetAnchorPos(img.GetWidth(), 0, x, y, 52, 52, GraphicsEx.ANCHOR_WIDTH_CENTER);
                            GraphicsEx.DrawImageEx(g, img, imgShowPos[0], y - img.GetHeight() + 51);
                            if (focusIndex == index)
                            {								
								// A non-negative mode_ indexes the player's publisher row and
								// prefixes magazine and publisher names; a negative one shows the
								// trophy name alone, centered.
								if(0 <= o.mode_){
									Publisher pub = ap_.publishData_[ap_.player.myRoad_][o.mode_];
	                                g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
	                                GraphicsEx.DrawAnchorString(g, pub.magazineName + " " + pub.name + o.name_, winW / 2, 38, 2);
	                                GraphicsEx.DrawAnchorString(g, o.getYear_ + "年目" + o.getMonth_ + "月" + o.getDate_ + "日获奖", winW / 2, winH - 13 + 3, 2);
								}else{
	                                g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
	                                GraphicsEx.DrawAnchorString(g, o.name_, 0, 38, winW, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
	                                GraphicsEx.DrawAnchorString(g, o.getYear_ + "年目" + o.getMonth_ + "月" + o.getDate_ + "日获奖", winW / 2, winH - 13 + 3, 2);
								}
                            }
                        }
                        else if (ap_.player.openTrophy_[index] == 1)
                        {
                            GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(149), x, y, 0, 0, 52, 52);
                        }
                    }
                }
            }

            // 左右矢印
            AppData.DrawMoveArrow(g, 1, 2, 10, 116, 208);
            // The finger arrow follows the focus, 63 pixels per column and 65 per row, matching
            // the cell spacing.
            AppData.DrawFingerSelectArrow(g, 2, true, 64 + trophyFocus_.x * 63, 70 + trophyFocus_.y * 65);

            // The left and right touch areas carry the previous and next page numbers ORed into
            // their base, wrapped the same way ProTrophy wraps them.
            AddTouchListEx(4, 0, 56, 32, 120, 1572864 | ((trophyPageFocus_ - 1 + showPageNum) % showPageNum), TouchOption.Create(4).Margin(15,0,0,0));
            AddTouchListEx(4, winW - 16 - 10, 56, 32, 120, 1572864 | ((trophyPageFocus_ + 1)              % showPageNum), TouchOption.Create(4).Margin(0,15,0,0));

        }
		#endregion TYPE_TROPHY

		#region TYPE_REQUEST 

        public static EventWindow CreateRequest(int after, Publisher pub)
        {
            // Confidence 3 or less gives a short-story request with an interview talk. Higher
            // confidence gives a serialization offer with fixed lines.
            EventWindow pThis = new EventWindow(TYPE_REQUEST, after, 1);
            pThis.requestPub_ = pub;
            string[] talk = null;
            if (pub.confidence_ <= 3)
            {
                // Confidence 1, 2 and 3 select adopt types 2, 3 and 4.
                int adopt_type = -1;
                if (pub.confidence_ == 1)
                {
                    adopt_type = 2;
                }
                if (pub.confidence_ == 2)
                {
                    adopt_type = 3;
                }
                if (pub.confidence_ == 3)
                {
                    adopt_type = 4;
                }

                int adoptIndex = -1;
                Adopt adopt = null;
                // The whole list is scanned without breaking, so when several entries match, the
                // last one is used.
                for (int i = 0; i < pThis.ap_.adoptList_.Length; i++)
                {
                    Adopt a = pThis.ap_.adoptList_[i];
                    if (pub.ID == a.companyID_ && a.type_ == adopt_type)
                    {
                        adopt = a;    
                    }
                }

                // 取材トーク
                adoptIndex = adopt.talkList_[pThis.ap_.player.myRoad_][0];
                if(adoptIndex < 0){
                    adoptIndex = adopt.talkList_[3][pThis.gc_.GetRandInt(adopt.talkList_[3].Length)];
                }else{
                    adoptIndex = adopt.talkList_[pThis.ap_.player.myRoad_][pThis.gc_.GetRandInt(adopt.talkList_[pThis.ap_.player.myRoad_].Length)];
                }

                
                // 期限と名前
                string feed = adopt.deadLine_ + "\t" + pThis.ap_.player.familyName_ + "\t" + pub.name;

                pThis.dialog_ = CreateTalkWindow(-1, pub.headID_, pub.bodyID_, pub.GetName(), pThis.ap_.talkList_[adoptIndex].talkList, feed);

                // deadLineDay_ is shown by DrawRequest and written to the publisher's deadLine_ if
                // a short story is accepted.
                pThis.deadLineDay_ = adopt.deadLine_;

            }
            else
            {
                talk = new string[] {
                    "一直以来承蒙关照" + "\n" + pub.magazineName + "我是编辑部的",
                    "根据会议的结果…" + "\n" + "\n" + "想让老师开始新的连载!!",
                    "请务必一起" + pub.magazineName + "的气氛炒到高潮吧!" ,
                    "当然,会接受的吧",
                };

				// For this branch, acceptance in ProRequest writes a fixed 12 to deadLine_ rather
				// than this value.
				pThis.deadLineDay_ = 15;				

				// 会話
                pThis.dialog_ = CreateTalkWindow(-1, pub.headID_, pub.bodyID_, pub.GetName(), talk, string.Empty);
            }

            return pThis;
        }
        private bool ProRequest()
        {
            // 0:会話中 1:条件決定, 2:最終決定
            if (winExeNum_ == 0)
            {
                // Phase 0 plays the opening talk. Once dialog_.Process reports it finished, the
                // window sets refreshBackImgFlag_, drops the dialog and moves to the
                // accept/decline choice.
                gc_.SetSoftLabel(string.Empty, string.Empty);

                // 会話メイン
                if(dialog_.Process()){
                    refreshBackImgFlag_ = true;
                    winExeNum_ = 1;
                    dialog_ = null;
                }
            }
            else if (winExeNum_ == 1)
            {
                // 上下
                winFocus_[0] = FocusPro(winFocus_[0], 2, 1);
                
                // 決定
                if(gc_.GetKeyD(Canvas.KEY_OK)){
                    string[] reTalk = null;
                    // The reply follows the choice and confidence. 1 or 2 gets thanks, 3 gets a
                    // note about serialization if results are good, and 4 or more gets lines
                    // naming the twelve-day deadline that acceptance sets.
                    if(winFocus_[0] == 0){
                        // 承諾
						if(requestPub_.confidence_ == 1 || requestPub_.confidence_ == 2){
	                        reTalk = new string[]{
	                            "谢谢你",
	                            "那么等待您精彩的原稿",
	                        };
						}else if(requestPub_.confidence_ == 3){
	                        reTalk = new string[]{
	                            "如果结果好的话" + "\n" + "马上就可以进行连载",
	                            "那么我先告辞了",
	                        };
						}else{
	                        reTalk = new string[]{
	                            "谢谢你",
	                            "离截至还有12天",
	                            "连载每周都会有截稿日,一定要调整好创作的节奏啊.",
	                        };					
						}
                    }else{
                        // はっきりと辞退
                        reTalk = new string[]{
                            "这样啊…" + "\n" + "\n" + "难得的机会可惜了。",
                            "摆脱其他的老师好了...",
                            "那就告辞了。",
                        };
                    }

                    dialog_ = CreateTalkWindow(-1, requestPub_.headID_, requestPub_.bodyID_, requestPub_.GetName(), reTalk, string.Empty);
                    // Phase 2 plays the reply. The result is applied only after that talk
                    // finishes.
                    winExeNum_++;
                }
            }
            else if (winExeNum_ == 2)
            {
                // 会話終了したら、データ更新
                if(dialog_.Process()){
                    // The publisher's ID becomes the player's requestIndex_. CreateDeadLine later
                    // uses it to index the player's publisher row, and it also indexes
                    // requestState_. State 1 (short story, deadline from deadLineDay_) and state 2
                    // (serial, deadline 12, serial count +1) match the two reasons CreateDeadLine
                    // voices.
                    if(winFocus_[0] == 0){
						// 依頼番号
	                    ap_.player.requestIndex_ = requestPub_.ID;
						// その出版社に対する超過期限分をクリア
						requestPub_.deadLinePlus_ = 0;

	                    // 依頼内容を反映
	                    if(requestPub_.confidence_ < 4){
	                        ap_.player.requestState_[ap_.player.requestIndex_] = 1;
		                    requestPub_.deadLine_ = deadLineDay_;
	                    }else{
	                        ap_.player.requestState_[ap_.player.requestIndex_] = 2;
						    requestPub_.deadLine_ = 12;	// 連載準備は一律
	                        requestPub_.exeSerialNum_++;
							ap_.player.maxSaleUpdateAnimCount_ = 0;
	                    }
												
						// 大イベント
						int count = 0;
						// Fixed event 2 runs only when no comic is in state 4, the state that
						// CreateDeadLine lists as ready to hand over.
						for(int i = 0; i < ap_.comicList_.Size(); i++){
							Comic comic = (Comic)ap_.comicList_.ElementAt(i);
							if(comic.comicState_ == 4){
								count++;
							}
						}
						if(count == 0){
							ap_.ExeFixedEvent(2);
						}
                    }else{
                        // 依頼辞退は自信が下がる
						int oldConfidence = requestPub_.confidence_;
                        requestPub_.confidence_--;
                        if(requestPub_.confidence_ <= 1){
                            requestPub_.confidence_ = 1;
							requestPub_.noRequestModeFlag_ = 0;
                        }
						if(oldConfidence > requestPub_.confidence_){
							ap_.subEvent.AddElement(CreateConfidenceChange(-1, requestPub_, 2));
						}
                    }
                    
                    dialog_ = null;

                    return true;
                }
            }
            
            return false;
        }
        private void DrawRequest(Graphics g)
        {
            if(winExeNum_ == 0){
                dialog_.Draw(g);
            }else if(winExeNum_ == 1){
                // Phase 1 shows the offer: content, deadline and pay labels, then the two choice
                // buttons.
                int winW = DISP_DIALOG_WIDTH;
                int winH = DISP_DIALOG_HEIGHT;
                AppData.DrawWindow(g, 0, requestPub_.magazineName, winW, winH, 1);

                int strY = 44;
                g.SetColor(131, 131, 131);
                GraphicsEx.DrawStringEx(g, "内容", 47, strY);
                GraphicsEx.DrawStringEx(g, "截稿", 47, strY + 18);
                GraphicsEx.DrawStringEx(g, "稿费", 47, strY + 18 + 18);

                // 漫画
                if(requestPub_.confidence_ < 4){
                    g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                    GraphicsEx.DrawStringEx(g, "短篇漫画", 124, strY);
                    GraphicsEx.DrawStringEx(g, deadLineDay_ + "日后", 132, strY + 18);
                    // Short-story pay is payDef_ times 8 while getTrophyFlag_[2] is 0, otherwise
                    // times 1. payDef_ 5 shows 40, or 5 once the flag is set.
                    int momPay = 1;
                    if(requestPub_.getTrophyFlag_[2] == 0){
                        momPay = 8;
                    }
                    GraphicsEx.DrawAnchorString(g, (requestPub_.payDef_*momPay).CommaSeparate() + "万円", 171, strY + 18 + 18, 4);
                }else{
                    g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                    GraphicsEx.DrawStringEx(g, "连载漫画", 124, strY);
                    GraphicsEx.DrawStringEx(g, "七天左右", 132, strY + 18);
                    // Serial pay adds 50 per past serial to GetPayDefault(), with a negative
                    // addition floored at 0. exeSerialNum_ 2 adds 100.
                    int add = requestPub_.exeSerialNum_*50;
                    if(add < 0){
                        add = 0;
                    }
                    GraphicsEx.DrawAnchorString(g, (requestPub_.GetPayDefault() + add).CommaSeparate() + "万円", 171, strY + 18 + 18, 4);
                }

                // はい-いいえ
                DrawGeneralBottom(g, 25, winH - 17, "接受", winFocus_[0] == 0);
                AddTouchListEx(3, 25, 96, 80, 24, 196608, null);
                DrawGeneralBottom(g, 127, winH - 17, "拒绝", winFocus_[0] == 1);
                AddTouchListEx(3, 127, 96, 80, 24, 196609, null);
            }else if(winExeNum_ == 2){
                dialog_.Draw(g);
            }
        }

		#endregion TYPE_REQUEST

		#region MODE_DEAD_LINE

		// モード0：そもそも渡した原稿が無い
		// モード1：渡せる原稿がある
		// モード2：期日超過、超過分の多い原稿が選ばれる(引数：期間)

        public static EventWindow CreateDeadLine(int after, bool delivery = false)
        {
            // The talk reason follows the stored request state: 1 asks for the short story, 2 for
            // the first serial chapter, and any other state gives an empty line.
            EventWindow pThis = new EventWindow(TYPE_DEAD_LINE, after, 2);
			
			// 締め切りの場合、依頼番号と
            int requestState = pThis.ap_.player.requestState_[pThis.ap_.player.requestIndex_];
            int requestIndex = pThis.ap_.player.requestIndex_;

            // 漫画用
            pThis.deadLineStock_ = new Vector();

            // 出版社を取得
            Publisher pub = pThis.ap_.publishData_[pThis.ap_.player.myRoad_][requestIndex];
            pThis.deadLinePub_ = pub;

            string reqWord = string.Empty;
            if (requestState == 1)
            {
                reqWord = "我是来取上次约下的短篇的";
            }

            if (requestState == 2)
            {
                reqWord = "是来取连载漫画的第一话的";
            }

            string[] talk = new string[] { 
                "你好" + "\n" + pub.name + "的人",
                reqWord
            };
            pThis.dialog_ = CreateTalkWindow(after, pub.headID_, pub.bodyID_, pub.GetName(), talk, string.Empty);
			
			// 締め切りではない場合、直接受け渡しへ
			pThis.deliveryFlag_ = delivery;
			// With delivery set, every comic in state 4 is collected. If any exist, the window
			// starts directly in phase 2; if none, deliveryFlag_ is turned off. Without delivery
			// the stock stays empty and the window starts in phase 0 with the talk.
			if(delivery){
				// 渡せる原稿リストを出力
				pThis.deadLineStock_.RemoveAllElements();
				// 編集に渡してない原稿セット
				for (int j = 0; j < pThis.ap_.comicList_.Size(); j++)
				{
					Comic comic = (Comic)pThis.ap_.comicList_.ElementAt(j);
					if (comic.comicState_ == 4)
					{
						// 原稿を登録
						pThis.deadLineStock_.AddElement(comic);
					}
				}

				// リストに表示するものがなければ、フラグオフ
				if (0 < pThis.deadLineStock_.Size())
				{
					pThis.winExeNum_ = 2;
				}
				else
				{
					pThis.deliveryFlag_ = false;
				}
			}
						
			return pThis;
        }

		#endregion MODE_DEAD_LINE
    }

}
