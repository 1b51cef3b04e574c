/*
 * Draws and drives three event windows of EventWindow: the manuscript-completion sequence, the
 * publisher picker, and the setup of the growth-record event. The winExeNum_ step chooses what
 * DrawWritingComplete and ProSelectPublisher do on each frame. winFocus_[0] holds the list
 * position and winFocus_[1] the page. A non-null dialog_ takes over both drawing and input until
 * its Process call reports it finished. The draw methods also register tap areas through
 * AddTouchListEx, so touch regions exist only for what was drawn on the last frame.
 */
using System;
using main;
using script;
using java.util;
using bririlin.unity.ui;
using bririlin.unity.surface;
using mySystem.lib.counter;
using mySystem.ui;
using objects;

namespace resource
{
    /**
     * EventWindowクラスです。
     */
    public partial class EventWindow
    {
        //---------------------------
        // 
        // 作画メソッド
        // 
        //--------------------------- 
        private void DrawWritingComplete(Graphics g)
        {
            // The comic shown is a stored past work when writingCompStockComic_ is set; otherwise
            // it is the newest element of ap_.comicList_, so that list must not be empty here.
            Comic c;
            
            if (writingCompStockComic_ == null)
                c = (Comic)ap_.comicList_.LastElement();                // ふつうは完成した漫画
            else
                c = writingCompStockComic_;                             // 過去の完成した漫画
            
            // 0:完成した漫画
            if (winExeNum_ == 0) {
                // Step 0 only announces completion; later steps are entered by code that changes
                // winExeNum_.
                DrawExDialog(g, "原稿完成", new String[] { "漫画原稿完成了" }, "继续");
            }
            
            // 1:漫画状態表示
            if (winExeNum_ == 1 || winExeNum_ == 2) {
                // Steps 1 and 2 draw the same status screen, so changing one changes both.
                int W = DISP_WINDOW_WIDTH;
                int H = 218;
                
                // ウィンドウ描画
                AppData.DrawWindow(g, 0, "原稿完成", W, H, 1, null, true, true);
                // Builds a marked-up line "setting × theme × stage" from c.setting_[0..2]. The
                // setting name comes from the table for the player's current myRoad_, while theme
                // and stage use shared tables.
                String str = "<co=3d64c8>" + ap_.comSetting_[ap_.player.myRoad_].settingName[c.setting_[0]] + 
                             "</co> × <co=3d64c8>" + ap_.comTheme_[c.setting_[1]].name + 
                             "</co>  × <co=3d64c8>" + ap_.comStage_[c.setting_[2]].name + "</co>";
			    g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			    GraphicsEx.SetFontSize(g, 11);
			    g.DrawString2(str, 120f, 40 + GraphicsEx.GetOffSetPosY() + GraphicsEx.GetFontOffset(g), 2);
                GraphicsEx.SetFontSize(g, 12);
                
                // 作品名吹き出し表示
                GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(145), 15, 46);
                g.SetColor(GraphicsEx.DEFAULT_COLOR_WHITE);
                GraphicsEx.DrawStringEx(g, "作品名", 22, 62);
                g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                GraphicsEx.DrawAnchorString(g, c.name_, 70, 62, 150, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
                
                // 漫画評価表示
                GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(146), 19, 71);
                String[] str_ = Comic.paramNameStr;
                // The interval is set and the counter advanced on every draw, so the blink state
                // moves one tick per frame and toggles the NEW badge below.
                winBlinkCount_.SetInterval(12);
                winBlinkCount_.BlinkCount();
                // The loop stops one short of param_.Length, so the last parameter is never shown.
                // Values sit in two columns 99 px apart and rows 29 px apart; for i=3,
                // x=114+1*99=213 and y=77+1*29=106, and a value of 4567 shows as 45.
                for (int i=0; i<c.param_.Length-1; i++) {    // 7つのパラメータ
                    int x = 114+i%2*99;
                    int y = 77+i/2*29;
                    AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), c.param_[i]/100+"", x, y+10,  1, 54, 10, 12, 0, 4);
                    // Comics with createID_ 1 never get the NEW badge. Other comics show it on
                    // blink frames for each parameter that beats the player's recorded best in
                    // comicMaxParam_.
                    if (c.createID_ != 1) {
                        if (ap_.player.comicMaxParam_[i] < c.param_[i] && winBlinkCount_.GetFlag()) {
                            GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(14), x-38, y-5, 111, 147, 38, 14);    // NEW
                        }
                    }
                }
                GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(132), 14, 138);   // 区切り線
                
                //吹き出し表示
                GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(7), 21, 132, 1, 66, 182, 42);
                writingCompWord_.DrawString(g, 41, 147, 1);
                Human play = ap_.GetPlayerHuman();                              // プレイヤーの選択した人物オブジェクトの取得
                // The clip keeps only a 21x24 window of the character, so the portrait fits inside
                // the speech bubble area.
                GraphicsEx.SetClipEx(g, 176, 156, 21, 24);      
                Human.DrawHuman(g, 2, play.headID_, play.bodyID_, 173, 171);     // 主人公の描画
                GraphicsEx.ClearClipEx(g);
                // Two buttons 95 px apart. Each touch code has the button index ORed into its low
                // bits, so the handler can tell "rename" (0) from "continue" (1).
                String[] buf = new String[] { "修改作品名", "继续" };
                for (int i=0; i<buf.Length; i++) {
                    DrawGeneralBottom(g, 30+95*(i), H-17, buf[i], false);
                    AddTouchListEx(3, 30+95*i, H-17-(24-GraphicsEx.GetFontOffset(g))/2+3, 80, 16, 1245184 | i, null);
                }
            }
            
            // 3: 出版社選択
            if (winExeNum_ == 3) {
                int W = DISP_DIALOG_WIDTH;
                int H = DISP_DIALOG_HEIGHT;
                AppData.DrawWindow(g, 0, c.name_, W, H, 1, null, true, true);
                String[] press = new String[] { "保存", "登门", "竞选大赏" };
                // A request is active only when requestIndex_ is not Int32.MinValue and that
                // request's state is 1 or 2. The MinValue check must come first, since the index
                // is used to read the array.
                bool robAvailable = (ap_.player.requestIndex_ != Int32.MinValue &&
                    (ap_.player.requestState_[ap_.player.requestIndex_] == 1 ||
                     ap_.player.requestState_[ap_.player.requestIndex_] == 2));  // 被约稿のとき
                for (int i=0; i<press.Length; i++) {
                    // The focused tile uses the left 64-px frame of the tile sprite and every
                    // other tile uses the frame at x=64.
                    int index = (i==winFocus_[0]) ? 0 : 1;
                    if (robAvailable) {
                        // Drawn inside the loop at a fixed spot, so the request mark is drawn once
                        // per tile. GetPassCount()%2 shifts it by one pixel to make it bob.
                        GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(188), 20, 16+requestIcon_.GetPassCount()%2);   // 約
                    }
                    // Tiles are 69 px apart starting at x=15, and the icon sheet is cut in 32-px
                    // columns by option index.
                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(129), 15+69*i, 29, 64*index, 0, 64, 64);
                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(128), 15+69*i+14, 35, 0+32*i, 0, 32, 32);
                    g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                    GraphicsEx.DrawAnchorString(g, press[i], 15+69*i, 87, 64, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
                    // The option index is ORed into the touch code, the same pattern as the
                    // completion buttons.
                    AddTouchListEx(10, 15+69*i, 29, 64, 64, 196608 | i, TouchOption.Create().Margin(0, 0, 0, 0));
                }
                // Counts every comic whose comicState_ is 4, over the whole list, on each frame.
                int comicCount = 0;
                for (int i=0; i<ap_.comicList_.Size(); i++) {
                    Comic cc = (Comic)ap_.comicList_.ElementAt(i);
                    if (cc.comicState_ == 4) {
                        comicCount++;                               // 編集部に送りフラグが立った漫画の作品数
                    }
                }
                // With no such comic and an active request, the red notice names the requesting
                // publisher. In every other case the stored count is printed, including 0.
                if (comicCount == 0) {
                    if (ap_.player.requestIndex_ != Int32.MinValue && 
                        (ap_.player.requestState_[ap_.player.requestIndex_] == 1 || ap_.player.requestState_[ap_.player.requestIndex_] == 2)) {
                        // requestIndex_ doubles as the publisher index within the current road's
                        // publisher table.
                        Publisher p = ap_.publishData_[ap_.player.myRoad_][ap_.player.requestIndex_];   // 現在の出版社を取得
                        g.SetColor(255, 0, 0);
                        GraphicsEx.DrawAnchorString(g, p.name+"没有约稿的保存作品", W/2, H-16, 2);
                    }
                    else {
                        g.SetColor(22, 110, 255);
                        GraphicsEx.DrawStringEx(g, "保存原稿数", 60, 116);
                        g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                        GraphicsEx.DrawAnchorString(g, comicCount+"作", 161, 116, 4);
                    }
                }
                else {
                    g.SetColor(22, 110, 255);
                    GraphicsEx.DrawStringEx(g, "保存原稿数", 60, 116);
                    g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                    GraphicsEx.DrawAnchorString(g, comicCount+"作", 161, 116, 4);
                }
            }
            
            // 4: ダイアログ表示
            if (winExeNum_ == 4) {
                // Steps 4 and 5 draw whatever dialog_ other code has set up.
                dialog_.Draw(g);
            }
            
            // 5: 出版社申請結果通知ウィンドウ
            if (winExeNum_ == 5) {
                dialog_.Draw(g);
            }
            
            // 8:状態表示
            if (winExeNum_ == 8) {
                // writingCompFlyingPos_ is advanced elsewhere. Below 280 the mail animation plays,
                // and from 280 on the closing message replaces it.
                if (writingCompFlyingPos_ < 280) {
                    int W = DISP_DIALOG_WIDTH;
                    int H = DISP_DIALOG_HEIGHT;
                    AppData.DrawWindow(g, 0, "原稿投稿", W, H, 1, null, true, false);
                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(25), 18, 33, 0, 0, 58, 58);             // おたより
                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(118), 40, 70);     // 矢印
                    // 作者名
                    g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                    GraphicsEx.DrawStringEx(g, ""+ap_.player.name_, 47, 105, 2);
                    // 会社ロゴ
                    ap_.publishData_[ap_.player.myRoad_][writingCompPublishIndex_].Draw(g, 148, 33);
                    // 会社名
                    g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                    GraphicsEx.DrawStringEx(g, ""+ap_.publishData_[ap_.player.myRoad_][writingCompPublishIndex_].name, 177, 105, 2);
                    // ポスト
                    GraphicsEx.SetClipEx(g, 21, 32, 151, 62);
                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(13), writingCompFlyingPos_, 59);  // 漫画のミニアイコン
                    GraphicsEx.ClearClipEx(g);
                    // ポストによる音
                    if (writingCompFlyingPos_-200 < 4 && writingCompFlyingPos_-200 >= 0) {
                        ap_.sndMana_.PlaySe(7);
                    }
                    // 飛行機
                    if ((writingCompFlyingPos_-200) > 0) {
                        // One plane frame per 10 units past 200. For example, position 235 gives
                        // counter 3 and the sprite at x offset 144. From 240 on counter is 4 or
                        // more, so nothing is drawn.
                        int counter = (writingCompFlyingPos_-200)/10;
                        if (counter < 4) {
                            GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(119), 154, 49, 48*counter, 0, 48, 48);     // 飛行機
                        }
                    }
                }
                else {
                    String[] msg = { "用原稿竞争大赏", "稍等一下就会有回应" };
                    DrawExDialog(g, "原稿投稿", msg, "了解");
                }
            }
        }
        
        /** 出版社選択のイベント処理 */
        public static EventWindow CreateSelectPublisherWindow(int after, int mode) {
            // The window starts in step 2. mode is kept in selectPubMode_ and later picks the
            // title and whether the auto-denial toggles are drawn.
            EventWindow d = new EventWindow(23, after, 2);
            d.selectPubMode_ = mode;
            d.openPublisherList_ = new Vector();
            // Only publishers whose openCompany_ flag is 0 are listed, in table order, taken from
            // the current myRoad_. The list is built once here and does not follow later flag
            // changes.
            for (int i = 0; i < d.ap_.player.openCompany_.Length; i++) {
                if (d.ap_.player.openCompany_[i] == 0) {
                    d.openPublisherList_.AddElement(d.ap_.publishData_[d.ap_.player.myRoad_][i]);
                }
            }
            return d;
        }

        /** 出版社選択のdoPro */
        private bool ProSelectPublisher() {
            // Returns true only when the window should close. The caller then reads the result
            // from winFocus_[0].
            if (winExeNum_ == SELECT_PUBLISHER_MAIN) {
                gc_.SetSoftLabel(string.Empty, "返回", null, null);
                if (CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL)) {
                    // Int32.MinValue in winFocus_[0] marks a cancel with no publisher chosen.
                    winFocus_[0] = Int32.MinValue;
                    return true;
                }
                else {
                    // The horizontal focus is bounded by the list size, and winFocus_[1] switches
                    // between two pages (0 = info, 1 = function list).
                    winFocus_[0] = FocusPro(winFocus_[0], openPublisherList_.Size(), 1);
                    winFocus_[1] = FocusPro(winFocus_[1], 2, 0);
                    
                    // 出版社情報
                    if (winFocus_[1] == 0) {
                        // The details page works on the publisher at the current list position, so
                        // openPublisherList_ needs at least one entry here.
                        Publisher comp = (Publisher)openPublisherList_.ElementAt(winFocus_[0]);
                        if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
                            // On confirm the list position is replaced by the publisher's ID, so
                            // after a true return winFocus_[0] holds an ID, not an index.
                            winFocus_[0] = comp.ID;
                            return true;
                        }
                        if (CanvasEx.GetKeyD(gc_, 33554432)) {
                            // The two extra keys open the auto-denial dialog for type 0 or type 1.
                            // The step change moves input to the dialog until it finishes.
                            dialog_ = CreateAutoDenial(-1, comp, 0);
                            winExeNum_ = SELECT_PUBLISHER_DENIAL;
                        }
                        if (CanvasEx.GetKeyD(gc_, 67108864)) {
                            dialog_ = CreateAutoDenial(-1, comp, 1);
                            winExeNum_ = SELECT_PUBLISHER_DENIAL;
                        }
                    }
                }
            }
            else {
                // denial settingプロ処理
                if (winExeNum_ == SELECT_PUBLISHER_DENIAL && dialog_.Process()) {
                    // dialog_ must be cleared as the step goes back to main. DrawSelectPublisher
                    // draws only the dialog while it is non-null.
                    winExeNum_ = SELECT_PUBLISHER_MAIN;
                    dialog_ = null;
                }
            }
            return false;
        }

        /** 出版社のウィンドウの描画 */
        private void DrawSelectPublisher(Graphics g) {
            
            // Any pending dialog replaces the whole publisher window for this frame, including its
            // touch areas.
            if (dialog_ != null) {
                dialog_.Draw(g);
                return;
            }
            
            int W = DISP_WINDOW_WIDTH;
            int H = 218;
            string typePrefix = string.Empty;
            if (selectPubMode_ == 0) {
                typePrefix = "原稿的邮寄地";
            }
            else {
                typePrefix = "出版社";
            }
            
            // The title shows a 1-based position; focus 0 in a list of 5 reads "1/5".
            AppData.DrawWindow(g, -1, typePrefix + "　" + (winFocus_[0] + 1) + "/" + openPublisherList_.Size(), W, H, 1, null, true, false);
            AppData.DrawMoveArrow(g, 1, 2, 20, 5, DISP_PAGE_ARROW_SPACE);
            // The left and right halves of the title strip are tap areas with separate codes.
            AddTouchListEx(1, 0, 0, 120, 48, 65552, TouchOption.Create(4).Margin(0, 0, 0, 0));
            AddTouchListEx(1, 120, 0, 120, 48, 65554, TouchOption.Create(4).Margin(0, 0, 0, 0));
            AppData.DrawBox(g, 8, 43, 218, 139);
            DrawVerticalScroll(g, DISP_SCROLL_BAR_X, 43, 3, 140, 1048576, 2, 1);
            
            // 会社情報
            if (winFocus_[1] == 0) {
                GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(135), 8, 44);     // 本
                Publisher comp = (Publisher)openPublisherList_.ElementAt(winFocus_[0]);
                g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                GraphicsEx.DrawAnchorString(g, comp.name, 0, 38, W, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
                // noTrophy stays true unless some getTrophyFlag_ entry equals 1, so an empty flag
                // array also counts as no trophy.
                bool noTrophy = true;
                for (int i = 0; i < comp.getTrophyFlag_.Length; i++) {
                    if (comp.getTrophyFlag_[i] == 1) {
                        noTrophy = false;
                    }
                }
                g.SetColor(GraphicsEx.DEFAULT_COLOR_BLUE);
                GraphicsEx.DrawStringEx(g, "亲密度", 60, 63);  // 好感度
                g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                // A confidence_ of 0 prints the "none" text. Otherwise five empty slots are drawn.
                if (comp.confidence_ != 0) {
                    for (int i = 0; i < 5; i++) {
                        GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(7), 103 + i * 14, 49, 18, 150, 13, 13);
                    }
                    // Filled slots are drawn over the empty ones only when noRequestModeFlag_ is
                    // 1. For example, confidence 3 fills the slots at x 103, 117 and 131.
                    if (comp.noRequestModeFlag_ == 1) {
                        for (int j = 0; j < comp.confidence_; j++) {
                            GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(7), 103 + j * 14, 49, 4, 150, 13, 13);
                        }
                    }
                }
                else {
                    g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                    GraphicsEx.DrawStringEx(g, "无", 113, 63);   // なし
                }
                if (noTrophy == true) {
                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(7), 112, 86, 33, 151, 13, 11);
                }
                comp.Draw(g, 14, 71);
                g.SetColor(GraphicsEx.DEFAULT_COLOR_BLUE);
                GraphicsEx.DrawStringEx(g, "杂志", 83, 94);  // 雑誌
                g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                GraphicsEx.DrawAnchorString(g, comp.magazineName, 161, 94, 2);
                g.SetColor(GraphicsEx.DEFAULT_COLOR_WHITE);
                // Circulation is comma-grouped and drawn in white with a black outline, anchored
                // to the right edge of the box.
                GraphicsEx.DrawAnchorStringBold(g, CanvasEx.CommaSeparate(comp.GetCirculation()) + "万部发行", 199, 115, 0, 0, 4, GraphicsEx.DEFAULT_COLOR_BLACK); // 万部発行

                // Every line of the description uses the x of the centered first line. Later lines
                // therefore start where line one starts rather than each being centered; lines are
                // 16 px apart from y=152.
                String[] str = CanvasEx.Split(comp.explain, "\n");
                int[] pos = GraphicsEx.GetAnchorPos(g.GetFont(null).StringWidth(str [0]), 0, 0, 0, W, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
                
                // 紹介
                g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                for (int i = 0; i < str.Length; i++) {
                    GraphicsEx.DrawStringEx(g, str [i], pos [0], 152 + i * 16);
                }
                // In mode 0 the page has a single confirm button. Any other mode shows the two
                // auto-denial toggles.
                if (selectPubMode_ == 0) {
                    DrawWindowBottom(g, W, H - 14, "决定", true, -1, -1, -1);
                }
                else {
                    // 短編、連載の自動拒絶フラグ
                    int push_width = 0;       // 中央寄せの幅
                    g.SetColor(Graphics.GetColorOfRGB(72, 128, 186));
                    GraphicsEx.DrawRectEx(g, push_width + 8, H - 32, 104, 23+1);
                    g.SetColor(Graphics.GetColorOfRGB(160, 192, 255));
                    GraphicsEx.FillRectEx(g, push_width + 8 + 1, H - 32 + 1, 103, 23);
                    g.SetColor(Graphics.GetColorOfRGB(192, 212, 255));
                    GraphicsEx.FillRectEx(g, push_width + 8 + 1 + 50, H - 32 + 2, 51, 21);
                    GraphicsEx.DrawStringBoldEx(g, 
                        "短篇", 
                        push_width + 8 + 10, 
                        H - 32 + 2 + 15, 
                        GraphicsEx.DEFAULT_COLOR_WHITE, 
                        GraphicsEx.DEFAULT_COLOR_BLACK, 
                        1
                    );
                    // A readOneAutoDenial_ of 0 shows the red refuse label, and any other value
                    // the black manual label. The serial toggle below follows the same rule with
                    // serialAutoDenial_.
                    GraphicsEx.DrawStringBoldEx(g,
                        comp.readOneAutoDenial_ == 0 ? "拒绝" : "手动",
                        push_width + 8 + 10 + 56,
                        H - 32 + 2 + 15,
                        comp.readOneAutoDenial_ == 0 ? GraphicsEx.DEFAULT_COLOR_RED : GraphicsEx.DEFAULT_COLOR_BLACK,
                        GraphicsEx.DEFAULT_COLOR_WHITE,
                        1
                    );
                    // The toggles register touch codes 25 and 26, with a 5-px margin around each
                    // 104x24 box.
                    AddTouchListEx(4, push_width + 8, H - 32, 104, 24, 25, TouchOption.Create().Margin(5, 5, 5, 5));
                    
                    push_width += 115;       // 中央寄せの幅
                    g.SetColor(Graphics.GetColorOfRGB(72, 128, 186));
                    GraphicsEx.DrawRectEx(g, push_width + 8, H - 32, 104, 23+1);
                    g.SetColor(Graphics.GetColorOfRGB(160, 192, 255));
                    GraphicsEx.FillRectEx(g, push_width + 8 + 1, H - 32 + 1, 103, 23);
                    g.SetColor(Graphics.GetColorOfRGB(192, 212, 255));
                    GraphicsEx.FillRectEx(g, push_width + 8 + 1 + 50, H - 32 + 2, 51, 21);
                    GraphicsEx.DrawStringBoldEx(g, 
                        "连载", 
                        push_width + 8 + 10, 
                        H - 32 + 2 + 15, 
                        GraphicsEx.DEFAULT_COLOR_WHITE, 
                        GraphicsEx.DEFAULT_COLOR_BLACK, 
                        1
                    );
                    GraphicsEx.DrawStringBoldEx(g,
                        comp.serialAutoDenial_ == 0 ? "拒绝" : "手动",
                        push_width + 8 + 10 + 56,
                        H - 32 + 2 + 15,
                        comp.serialAutoDenial_ == 0 ? GraphicsEx.DEFAULT_COLOR_RED : GraphicsEx.DEFAULT_COLOR_BLACK,
                        GraphicsEx.DEFAULT_COLOR_WHITE,
                        1
                    );
                    AddTouchListEx(4, push_width + 8, H - 32, 104, 24, 26, TouchOption.Create().Margin(5, 5, 5, 5));
                }
            }
            
            // 機能リスト
            if (winFocus_[1] == 1) {
                // Page 1 draws the same focused publisher as a function list.
                Publisher comp = (Publisher)openPublisherList_.ElementAt(winFocus_[0]);
                DrawFanList(g, comp, false, null, null, 0);
            }
        }

        /** 成長記録イベント */
        public static EventWindow CreateGrowUpWindow(int after, ProblemData pd, int assiIndex, bool superUp) {
            // The window starts in step 0. The room used for the scene depends on whether
            // stateList[11] is below 2.
            EventWindow d = new EventWindow(24, after, 0);
            // 部屋の作成
            if (d.ap_.player.stateList[11] < 2) {
                d.growUpRoom_ = new Room(19, 0, 0);
            }
            else {
                d.growUpRoom_ = new Room(15, 0, 0);
            }
            d.growSuperUp_ = superUp;
            d.growUpBalloonType_ = ObjectBase.BALLOON_GANBARUZO;
            d.growUpCount_ = new Counter(3);
            d.growUpBlinkCount_ = new Counter(7);
            // Both arrays start with six entries. The assistant branch later replaces growUpPoint_
            // with one sized to the assistant's parameters.
            d.growUpPoint_ = new int[6];
            d.growUpPointPos_ = new int[6];
            // Int32.MinValue in growUpAssiIndex_ marks a player growth event. The assistant branch
            // stores the real index instead.
            d.growUpAssiIndex_ = Int32.MinValue;
            d.growSubScriptData_ = null;
            if (pd != null) {
                d.growUpData_ = pd;
                // ap_.growUpParam_ is read right after each GetDataList call. Each of its entries
                // is a pair (slot in growUpPoint_, points).
                int[][] subScript = pd.GetMoveScript();
                for (int i = 0; i < subScript.Length; i++) {
                    d.ap_.GetDataList(subScript [i] [1]);
                    int multiplier = 1;
                    // 成長項目別のポイント加算
                    for (int j = 0; j < d.ap_.growUpParam_.Length; j++) {
                        int[] param = d.ap_.growUpParam_ [j];
                        // Points are assigned, not added, so a later script entry for the same
                        // slot overwrites an earlier one. multiplier is always 1.
                        d.growUpPoint_ [param [0]] = param [1] * multiplier;
                        // 超成長
                        if (superUp == true) {
                            // A super growth replaces the scripted value with a random amount from
                            // GetRand between 8 and 12.
                            d.growUpPoint_ [param [0]] = CanvasEx.GetRand(d.gc_, 8, 12);
                        }
                        // 上限チェック
                        if (d.ap_.player.skillState [param [0]] + d.growUpPoint_ [param [0]] > 200) {
                            d.growUpPoint_ [param [0]] = 1; // 1ポイントだけ入るようにする
                            d.growSuperUp_ = false;
                        }
                    }
                }
                // サブ成長
                if (pd.subScript.Length > 0) {
                    for (int i = 0; i < pd.subScript.Length; i++) {
                        // Only sub-script entries of type 0 (stage, index in [4]) or type 1
                        // (theme, index in [4]) count. Each must point at a stage or theme with a
                        // nonzero createNum.
                        if (pd.subScript[i][1] != 0 && pd.subScript[i][1] != 1) {
                            continue;
                        }
                        if (pd.subScript[i][1] == 0 && AppData.GetInstance().comStage_[pd.subScript[i][4]].createNum == 0) {
                            continue;
                        }
                        if (pd.subScript[i][1] == 1 && AppData.GetInstance().comTheme_[pd.subScript[i][4]].createNum == 0) {
                            continue;
                        }
                        // Entry [0] is a chance out of 100; with 30, it passes when Random(100)
                        // returns below 30. The first entry that passes wins, and its points are
                        // rolled between [2] and [3].
                        if (pd.subScript[i][0] > AppData.Random(100)) {
                            d.growSubScriptData_ = pd.subScript[i];
                            d.growSubScriptPoint_ = CanvasEx.GetRand(Canvas.GetInstance(), pd.subScript[i][2], pd.subScript[i][3]);
                            break;
                        }
                    }
                }
            }
            // アシスタントデータ
            else {
                Vector roomAll = d.ap_.GetRoomAllObj();
                bool classRoom = false;
                // 講堂が建っていれば2倍
                for (int i = 0; i < roomAll.Size(); i++) {
                    RoomObject ro = (RoomObject)roomAll.ElementAt(i);
                    // The points double when any placed object of defType 4 has the name of the
                    // lecture room.
                    if (ro.defType == 4 && d.ap_.objData_[ro.defType][ro.objType_].name.Equals("漫画讲义室")) {
                        classRoom = true;
                    }
                }
                d.growUpAssiIndex_ = assiIndex;
                AssistantData ad = d.ap_.assiData_[assiIndex];
                d.growUpPoint_ = new int[ad.param_.Length];
                for (int i = 0; i < d.growUpPoint_.Length; i++) {
                    // A parameter whose maximum is below 10 gets 0 points. Any other gets 1, or 2
                    // with the lecture room.
                    int growUpRate = ad.maxParam[i] / 10;
                    if (growUpRate == 0) {
                        d.growUpPoint_[i] = growUpRate;
                    }
                    else {
                        d.growUpPoint_[i] = 1;
                        if (classRoom == true) {
                            d.growUpPoint_[i] = d.growUpPoint_[i] * 2;
                        }
                    }
                    // 上限値調整
                    if (ad.maxParam[i] - ad.param_[i] != 0) {
                        // Points are trimmed to the gap left below the maximum. For example, max
                        // 50, current 49 and 2 points give a gap of 1, so 1 point.
                        int supp = ad.maxParam[i] - ad.param_[i];
                        if (supp <= d.growUpPoint_[i]) {
                            d.growUpPoint_[i] = supp;
                        }
                    }
                    // フラッグ
                    if (ad.maxParam[i] < ad.param_[i] + d.growUpPoint_[i]) {
                        d.growUpPoint_[i] = 0;
                    }
                }
            }
            // Each nonzero grant gets a starting position whose sign follows the sign of the
            // points. Slots with 0 points keep position 0.
            for (int i = 0; i < d.growUpPoint_.Length; i++) {
                if (d.growUpPoint_[i] != 0) {
                    if (d.growUpPoint_[i] < 0) {
                        d.growUpPointPos_[i] = -65536;
                    }
                    else {
                        d.growUpPointPos_[i] = 65536;
                    }
                }
            }
            // Six stars are placed around the character and each moves one unit per step outward:
            // up-left, up-right, right, down-right, down-left and left.
            ObjectBase[] star = new ObjectBase[6];
            int speed = 1;
            star[0] = ObjectBase.CreateGrowStar(38, 53, -speed, -speed, 3);
            star[1] = ObjectBase.CreateGrowStar(62, 54, speed, -speed, 3);
            star[2] = ObjectBase.CreateGrowStar(68, 64, speed, 0, 3);
            star[3] = ObjectBase.CreateGrowStar(63, 81, speed, speed, 3);
            star[4] = ObjectBase.CreateGrowStar(43, 86, -speed, speed, 3);
            star[5] = ObjectBase.CreateGrowStar(35, 67, -speed, 0, 3);
            d.growUpStar_ = new Vector();
            for (int i = 0; i < star.Length; i++) {
                d.growUpStar_.AddElement(star [i]);
            }
            return d;
        }
        
    }
}
