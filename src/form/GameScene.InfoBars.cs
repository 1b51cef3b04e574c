/*
 * Draws the game screen's top and bottom status bars and the sky behind the map, and moves the map
 * cursor and camera over the room grid, with a debug-only mode for editing room walk points. The
 * draw methods keep no state of their own: each frame they read the player's stateList,
 * actionState, createType_ and money and the current comic from ap_, and copy sprite regions out
 * of commonImg with GraphicsEx. DrawDownInfoBar can shift later drawing up with
 * GraphicsEx.SetOffsetPos and puts the offset back to (0,0) before it returns. CursorPro first
 * rebuilds the map bounds with ColMapBBox, then moves ap_.mainCurPos_, which is stored in units of
 * 1/4096 pixel, and clamps it to those bounds. ProAdjustWalkPoint calls CursorPro while the user
 * picks a point.
 */
using bririlin.unity.ui;
using mySystem.ui;
using main;
using resource;
using objects;
using script;
using comic;
using mySystem.lib.geom;

namespace form
{
    public partial class GameScene : MyFormBase
    {
        /// <summary>
        /// Builds the top bar from back to front: the translucent strip, the castle plate and two
        /// labels, two counters with blinking warning arrows, the animated date digits and icon,
        /// more digits, and the money text. Later images overwrite earlier ones, so the strip must
        /// be drawn first.
        /// </summary>
        private void DrawUpInfoBar(bririlin.unity.ui.Graphics g)
        {
            // 画面上の半透明黒情報バー部分（上17 城レベル人数）
            GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(2),
                0, 0, // [座標]
                0, 215, // [イメージ上の座標]
                240, TOP_INFOBAR_SIZE // [幅と高さ]
                );

            // 城情報の土台
            GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(2),
                161, TOP_INFOBAR_SIZE, // [座標]
                25, 163, // [イメージ上の座標]
                79, 39 // [幅]
                );

            // 弟子R・S
            GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(2),
                163, 26, // [座標]
                194, 163, // [イメージ上の座標]
                36, 16 // [幅と高さ]
                );
            GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(2),
                163, 45, // [座標]
                194, 179, // [イメージ上の座標]
                37, 16 // [幅と高さ]
                );

            // Integer division drops the last digit of physicalPoint_, so 57 prints as "5". The
            // digits come from image 1 with a 12-pixel step, placed at x 236.
            main.AppData.DrawNumImage(g, ap_.commonImg.GetImg(1),
                "" + ap_.player.physicalPoint_ / 10,
                236, 28, // [座標]
                1, // [数値位置]
                54, 10, // [イメージ上の座標]
                12, 0, // [幅と座標間隔]
                4);

            int[] arrow = ap_.player.GetTotalParam();
            // 体力回数矢印点滅 (点滅中は点滅処理を優先)
            if (ap_.player.actionState[1] == 0 && ap_.player.physicalPoint_ / 10 < 10 && ap_.subEvent.Size() == 0)
            {
                // The arrow at (145,26) can show only when actionState[1] is 0, physicalPoint_/10
                // is below 10 and no sub-event window is open. BlinkCount then switches it on and
                // off from frame to frame. For example, 95 gives 9 and may blink, while 100 gives
                // 10 and never shows the arrow.
                if (blink.BlinkCount())
                {
                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(113),
                        145, 26 // [座標]
                    );
                }
            }

            // Second counter: stateList[8], using the same digit glyphs and spacing as the first,
            // drawn 19 pixels lower.
            main.AppData.DrawNumImage(g, ap_.commonImg.GetImg(1),
                "" + ap_.player.stateList[8],
                236, 47, // [座標]
                1, // [数値位置]
                54, 10, // [イメージ上の座標]
                12, 0, // [幅と座標間隔]
                4);

            // 睡眠回数矢印点滅 (点滅中は点滅処理を優先)
            if (ap_.player.actionState[1] == 1 && ap_.player.stateList[8] < ap_.player.stateList[19] * 0.15f && ap_.subEvent.Size() == 0)
            {
                // Blinks when actionState[1] is 1 and stateList[8] is below 15% of stateList[19],
                // compared as floats. With stateList[19] at 200 the limit is 30, so 29 blinks and
                // 30 does not.
                if (blink.BlinkCount())
                {
                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(113),
                        145, 45 // [座標]
                    );
                }
            }

            // 覚醒限界
            if (ap_.player.stateList[19] <= ap_.player.stateList[8])
            {
                // Image 174 is drawn on top of the second counter once stateList[8] reaches or
                // passes stateList[19].
                GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(174),
                    203, 45 // [座標]
                );
            }

            // 季節情報
            GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(2),
                23, 7, // [座標]
                186, 179, // [イメージ上の座標]
                8, 9 // [幅と高さ]
            );
            // The animation step stays 0, meaning no jump, unless a month change is under way. In
            // that case the clock's pass count drives the TJump offsets applied to the digits of
            // stateList[3].
            int ani = 0;
            if (monthMoveFlag_)
            {
                ani = clockMoveCount_.GetPassCount();
            }
            int[] animeWork = main.AppData.DrawNumAnimeImage(g, ap_.commonImg.GetImg(2),
                "" + ap_.player.stateList[3],
                21, 3,
                106, 177, // [イメージ上の座標]
                8, 12,
                0, 4,
                TJump, ani);

            // The second number always gets the clock's pass count. During a month change it
            // instead continues from the step that the first DrawNumAnimeImage call returned in
            // animeWork[1], so the jump carries on from one number into the next.
            ani = clockMoveCount_.GetPassCount();
            if (monthMoveFlag_)
            {
                ani = animeWork[1];
            }
            animeWork = main.AppData.DrawNumAnimeImage(g, ap_.commonImg.GetImg(2),
                "" + ap_.player.stateList[4],
                46, 8,
                106, 177, // [イメージ上の座標]
                8, 12,
                0, 4,
                TJump, ani);

            // Fixed 21x11 image placed between the stateList[4] digits and the icon drawn below.
            GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(2),
                51, 9, // [座標]
                105, 190, // [イメージ上の座標]
                21, 11 // [幅と高さ]
            );

            int h = 0;
            // Subtracting 2 makes the icon jump two steps after the last digit. The range check
            // leaves h at 0 before and after the animation: a returned step of 5 reads TJump[3],
            // and a step of 1 gives -1, so h stays 0.
            animeWork[1] -= 2;
            if (0 <= animeWork[1] && animeWork[1] < TJump.Length)
            {
                h = TJump[animeWork[1]];
            }

            // stateList[10] selects a 12-pixel-high row in the CREATE_ANIME image. The icon is
            // raised by h pixels while it jumps.
            GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg((int)ComicIndex.CREATE_ANIME),
                54, (9 - h), // [座標]
                0, 12 * ap_.player.stateList[10], // [イメージ上の座標]
                16, 12 // [幅と高さ]
                );

            // stateList[5] is drawn with 8x9 glyphs taken from (131,203) in image 2.
            main.AppData.DrawNumImage(g, ap_.commonImg.GetImg(2),
                "" + ap_.player.stateList[5],
                102, 8, // [座標]
                131, 203, // [イメージ上の座標]
                8, 9, // [幅と高さ]
                2, 4);
            
            // bc and dc are 0 here, so the two glyphs below both take the source column at x 131.
            int bc = 0;
            int dc = 0;

            GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(2),
                108, 8, // [座標]
                131 + bc * 8, 203, // [イメージ上の座標]
                8, 9 // [幅と高さ]
                );
            GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(2),
                118, 8, // [座標]
                131 + dc * 8, 203, // [イメージ上の座標]
                8, 9 // [幅と高さ]
                );

            // 所持金表示
            g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
            // The money value goes through CanvasEx.CommaSeparate and is drawn at (216,19) with
            // anchor 4, in the black set just before.
            GraphicsEx.DrawAnchorString(g, "" + CanvasEx.CommaSeparate(ap_.player.haveMoney),
                216, 19, 4);
        }

        /// <summary>
        /// Draws the bottom bar for the comic being made or serialised: an optional sales and rank
        /// strip, the status text, a frame whose width depends on the total work period, the
        /// progress fill, a percentage and four parameter readouts. Nothing is drawn when there are
        /// no comics or when any popup sub-event is open.
        /// </summary>
        private void DrawDownInfoBar(bririlin.unity.ui.Graphics g)
        {
            // With no comic there is nothing to show. The method returns before choosing a comic
            // and before any offset is changed.
            if (ap_.comicList_.Size() <= 0)
            {
                return;
            }

            // 警告ダイアログ表示中は描画しない
            if (0 < ap_.subEvent.Size())
            {
                // Checks every open sub-event. Only a TYPE_POPUP window hides the bar; other
                // window types let drawing go on.
                for (int i = 0; i < ap_.subEvent.Size(); ++i)
                {
                    EventWindow subWork = (EventWindow)ap_.subEvent.ElementAt(i);
                    if (subWork.GetWindowType() == EventWindow.TYPE_POPUP)
                    {
                        return;
                    }
                }
            }

            Comic comic;
            int recreateFlag = 0;

            // 一つ前のコミックを表示する
            if (ap_.player.createType_ == 2 || ap_.player.createType_ == 3)
            {
                // When createType_ is 2 or 3 the comic comes from serialIndex_ and recreateFlag
                // becomes 1. Otherwise the newest entry in comicList_ is used.
                comic = ap_.GetComic(ap_.player.serialIndex_);
                recreateFlag = 1;
            }
            else
            {
                comic = (Comic)ap_.comicList_.LastElement();
            }

            // 作成中もしくは休載中の場合は表示する
            if (ap_.player.actionState[1] == 0 || recreateFlag == 1 || recreateFlag == 3)
            {
                // When recreateFlag is 1 this test always passes. Otherwise the bar appears only
                // after work has started, that is, once createNowPeriod_ is above 0.
                if (0 < comic.createNowPeriod_ || recreateFlag == 1 || recreateFlag == 2 || recreateFlag == 3)
                {
                    // The serial branch adds a 17-pixel strip at y 223 with rank and sales. It
                    // then moves all later drawing up 17 pixels, so the progress section sits
                    // above the strip.
                    if (recreateFlag == 1)
                    {
                        // 発売日までの背景
                        GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(76),
                            0, 223, // [座標]
                            0, 67, // [イメージ上の座標]
                            240, 17 // [幅と高さ]
                            );
                        GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(14),
                            5, 225, // [座標]
                            114, 131, // [イメージ上の座標]
                            21, 12 // [幅と高さ]
                            );
                        // [順位]
                        EventWindow ew = null;
                        // Only the first sub-event window is checked for the rank display.
                        if (0 < ap_.subEvent.Size())
                        {
                            ew = (EventWindow)ap_.subEvent.FirstElement();
                        }
                        // While the rank history has a single entry and the first window is
                        // TYPE_NEXT_SERIAL or type 25, a placeholder is shown instead of the rank.
                        // Otherwise the latest entry's par[0] is shown, so {3, ...} prints
                        // "3/20位". An empty history also shows the placeholder.
                        if (comic.rankHistory.Size() == 1 && ew != null
                            && (ew.GetWindowType() == EventWindow.TYPE_NEXT_SERIAL || ew.GetWindowType() == 25))
                        {
                            GraphicsEx.DrawAnchorString(g, "--/20位",
                                88, 238, 4);                            
                        }
                        else if (0 < comic.rankHistory.Size())
                        {
                            int[] par = (int[])comic.rankHistory.LastElement();
                            GraphicsEx.DrawAnchorString(g, "" + par[0] + "/20位",
                                88, 238, 4);
                        }
                        else
                        {
                            GraphicsEx.DrawAnchorString(g, "--/20位",
                                88, 238, 4);
                        }
                        // Label placed in front of the sales figures drawn next.
                        GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(14),
                            91, 225, // [座標]
                            135, 131, // [イメージ上の座標]
                            26, 12 // [幅と高さ]
                            );                        
                        // [販売数]  //
                        if (0 < comic.comicSaleNum_)
                        {
                            // Draws the sale count with its unit. While maxSaleUpdateAnimCount_ is
                            // above 0, a highlight image at (120,226) blinks on top of it.
                            GraphicsEx.DrawAnchorString(g, "" + comic.comicSaleNum_ + "卷",
                                142, 238, 4);

                            if (0 < ap_.player.maxSaleUpdateAnimCount_)
                            {
                                if (blink.BlinkCount())
                                {
                                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(14),
                                        120, 226, // [座標]
                                        111, 147, // [イメージ上の座標]
                                        38, 14 // [幅と高さ]
                                        );
                                }
                            }

                            g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                            // The running total comicSaleAllNum_ is drawn with separators at x
                            // 234.
                            GraphicsEx.DrawAnchorString(g, CanvasEx.CommaSeparate(comic.comicSaleAllNum_) + "册",
                                234, 238, 4);
                        }
                        else
                        {
                            g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                            // Counts the episodes left before release. If LENGTH is L and
                            // serialNum_ is 1, the result is L-1; if serialNum_ equals L, it is 0.
                            // C# % keeps the sign of the dividend, so when serialNum_ is larger
                            // than L the result is negative, and ClampMin raises it to 0.
                            int preSaleCount = ((int)Comic.SerialType.LENGTH - comic.serialNum_) % (int)Comic.SerialType.LENGTH;
                            // 0 より小さい値だったら０を返す
                            preSaleCount = AppData.ClampMin(preSaleCount, 0);
                            GraphicsEx.DrawStringEx(g, "离发卖", 143, 238);
                            GraphicsEx.DrawAnchorString(g, "还有" + preSaleCount + "话",
                                234, 238, 4);
                        }

                        // Debug builds with debug flag 36 set also print saleRate_ and subRate_ in
                        // red on white above the bar.
                        if (AppData.DEBUG_INFO && AppData.GetDebugFlag(36))
                        {
                            GraphicsEx.FillString(g, "rate=" + saleRate_, 140, 201, bririlin.unity.ui.Graphics.GetColorOfRGB(255, 0, 0), true, bririlin.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
                            GraphicsEx.FillString(g, "sub=" + subRate_, 140, 185, bririlin.unity.ui.Graphics.GetColorOfRGB(255, 0, 0), true, bririlin.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
                        }

                        // The (0,-17) offset applies to every GraphicsEx call that follows, until
                        // the reset at the end of the method.
                        GraphicsEx.SetOffsetPos(0, -17);
                    }
                    else if (recreateFlag == 2 || recreateFlag == 3)
                    {
                        // 休載中の描画位置合わせ
                        GraphicsEx.SetOffsetPos(0, -17);
                    }

                    // Base y for the progress section. Every y below is worked out from it, after
                    // the offset set above.
                    int work = 168;

                    // The sales message is shown only while comicSaleAchieveValue_ is not -1 and
                    // comicSaleAchieveCount_ is 0 or more.
                    if ((comicSaleAchieveValue_ != -1) && (0 <= comicSaleAchieveCount_))
                    {
                        #region "tmp販売数書き換えメッセージウィンドウの表示"
                        // The width grows by 12 pixels per digit plus 58, capped at 170. For 12345
                        // the width is 5*12+58 = 118, and centring on x 120 gives a left edge of
                        // 120-59 = 61.
                        int horizontalStretch = comicSaleAchieveValue_.ToString().Length * 12 + 58;
                        if (horizontalStretch > 170)
                        {
                            horizontalStretch = 170;
                        }
                        int rangeSaleMesBarPosX = 120 - horizontalStretch / 2;
                        int rangeSaleMesBarPosY = 151;
                        GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(167),
                            rangeSaleMesBarPosX, rangeSaleMesBarPosY,
                            0, 0, // [イメージ上の座標]
                            horizontalStretch, 25 // [幅と高さ]
                            );
                        // The 5-pixel right end cap is taken from x 165 of the source and placed
                        // at the right edge of the stretched bar.
                        GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(167),
                            rangeSaleMesBarPosX + horizontalStretch - 5, rangeSaleMesBarPosY,
                            165, 0, // [イメージ上の座標]
                            5, 25 // [幅と高さ]
                            );
                        GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(167),
                            rangeSaleMesBarPosX + horizontalStretch - 52, rangeSaleMesBarPosY + 5,
                            0, 25, // [イメージ上の座標]
                            44, 17 // [幅と高さ]
                            );
                        // The value's digits are drawn 56 pixels in from the bar's right edge and
                        // one pixel lower than the label image beside them.
                        main.AppData.DrawNumImage(g, ap_.commonImg.GetImg(1),
                            "" + comicSaleAchieveValue_.ToString(),
                            rangeSaleMesBarPosX + horizontalStretch - 52 - 4, rangeSaleMesBarPosY + 6 + 1, // [座標]
                            1, // [数値位置]
                            54, 10, // [イメージ上の座標]
                            12, 0, // [幅と座標間隔]
                            4);
                        #endregion
                    }

                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(76),
                        0, work + 6, // [座標]
                        0, 0, // [イメージ上の座標]
                        68, 17 // [幅と高さ]
                        );

                    // 掲載紙と掲載期間の表示
                    g.SetColor(81, 120, 126);
                    // Choice of status text: createType_ 3 shows the suspended label. createType_
                    // 2 shows the active knowledge effect's name, or else the serial episode text.
                    // Any other createType_ shows the draft label.
                    if (ap_.player.createType_ == 2 || ap_.player.createType_ == 3)
                    {
                        if (ap_.player.createType_ == 3)
                        {
                            GraphicsEx.DrawAnchorString(g, "休载中",
                                0, work + 20, 68, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
                        }
                        else
                        {
                            // int.MinValue from GetKnowEffect is treated as "no effect". The name
                            // appears only when actionState[1] is 0 and an effect exists.
                            int kei = comic.GetKnowEffect();
                            if (ap_.player.actionState[1] == 0 && kei != int.MinValue)
                            {
                                g.SetColor(81, 120, 126);
                                // Text colour follows the effect type: type 1 and type 2 each get
                                // their own colour, and anything else keeps the default teal.
                                if (ap_.knowEffect_[kei].effectType_ == 1)
                                {
                                    g.SetColor(224, 165, 48);
                                }
                                if (ap_.knowEffect_[kei].effectType_ == 2)
                                {
                                    g.SetColor(60, 24, 96);
                                }
                                // The font is set to 11 only for the effect name and back to 12
                                // right after, so the text drawn later keeps size 12.
                                GraphicsEx.SetFontSize(g, 11);
                                GraphicsEx.DrawAnchorString(g, ap_.knowEffect_[kei].name_,
                                    33, work + 20, 2);

                                GraphicsEx.SetFontSize(g, 12);
                            }
                            else
                            {
                                // 連載
                                if (comic.serialState_ == 2)
                                {
                                    // 連載最終話発表
                                    GraphicsEx.DrawAnchorString(g, "连载最终话",
                                        64, work + 20, 4);
                                }
                                else
                                {
                                    // Episodes that are not final show the serial label and then
                                    // serialNum_, anchored at x 58.
                                    GraphicsEx.DrawStringEx(g, "连载",
                                        6, work + 20);
                                    GraphicsEx.DrawAnchorString(g, "" + comic.serialNum_ + "话",
                                        58, work + 20, 4);
                                }
                            }
                        }
                    }
                    else
                    {
                        GraphicsEx.DrawStringEx(g, "创作原稿",
                            10, work + 20);
                    }

                    // Left part of the period frame. The variable-width middle and the end cap are
                    // drawn after it.
                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(76),
                        0, work + 23, // [座標]
                        0, 17, // [イメージ上の座標]
                        47, 13 // [幅と高さ]
                        );

                    // hw is half of gw, 95 pixels. Each of the two ranges of createEndPeriod_
                    // below is mapped onto one half.
                    int gw = 190; // 顔枠幅
                    int hw = gw / 2; // ハーフ幅

                    int work2 = comic.createEndPeriod_;
                    int work3 = 0;
                    int work4 = 0;

                    // Up to 1000, createEndPeriod_ maps linearly onto 0–95 pixels: 500 gives 50%
                    // and then 47. Above 1000 the first half is full and the excess over 7000
                    // fills the second half: 4500 gives 95 + 3500*100/7000 = 50% = 47, so 142.
                    // 8000 gives 190.
                    if (work2 <= 1000)
                    {
                        work3 = (work2 * 100) / 1000;
                        work4 = (hw * work3 / 100);
                    }
                    else
                    {
                        work4 = hw;

                        work2 -= 1000;

                        work3 = (work2 * 100) / 7000;
                        work3 = (hw * work3 / 100);
                        work4 += work3;
                    }

                    // The middle of the frame is work4 wide, and a 3-pixel cap taken from x 237
                    // closes it at 47+work4.
                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(76),
                        47, work + 23, // [座標]
                        47, 17, // [イメージ上の座標]
                        work4, 13 // [幅と高さ]
                        );
                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(76),
                        47 + work4, work + 23, // [座標]
                        237, 17, // [イメージ上の座標]
                        3, 13 // [幅と高さ]
                        );

                    // The progress fill is the frame width scaled by the percentage done, for
                    // example 300 of 500 gives 60%, so 47*60/100 = 28. This needs createEndPeriod_
                    // to be non-zero.
                    work3 = (comic.createNowPeriod_ * 100) / comic.createEndPeriod_;
                    work4 = (work4 * work3 / 100);

                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(76),
                        47, work + 26, // [座標]
                        47, 84, // [イメージ上の座標]
                        work4, 7 // [幅と高さ]
                        );

                    // The 240x37 panel that the four parameter readouts below are drawn on.
                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(76),
                        0, work + 36, // [座標]
                        0, 30, // [イメージ上の座標]
                        240, 37 // [幅と高さ]
                        );

                    g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);

                    int workParam = comic.createNowPeriod_;
                    int workMax = comic.createEndPeriod_;

                    // The percentage is capped at 99 once it reaches 100 while createEndFlag_ is
                    // 1. createType_ 3 always shows 0.
                    int dpWork = workParam * 100 / workMax;

                    if (100 <= dpWork && comic.createEndFlag_ == 1)
                    {
                        dpWork = 99;
                    }
                    if (ap_.player.createType_ == 3)
                    {
                        dpWork = 0;
                    }

                    int ma = main.AppData.DrawNumImage(g, ap_.commonImg.GetImg(2),
                        "" + dpWork,
                        80, (work + 27)-1,
                        132, 196, // [イメージ上の座標]
                        6, 7,
                        0,
                        4);

                    // Fixed 8x7 glyph taken from (192,196) of image 2, placed at x 81 on the same
                    // row as the percentage digits.
                    GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(2),
                        81, (work + 27)-1, // [座標]
                        192, 196, // [イメージ上の座標]
                        8, 7 // [幅と高さ]
                    );

                    // Four parameters in a 2x2 grid: i/2 picks the column 120 pixels apart and i%2
                    // the row 18 pixels apart. For i = 3 that gives x = -8+98+120 = 210 and y =
                    // work+53.
                    if (recreateFlag == 0 || recreateFlag == 1)
                    {
                        // 掲載希望
                        int geByia = -8;
                        int geKei = comic.GetKnowEffect();
                        for (int i = 0; i < 4; ++i)
                        {
                            int geByi = -1;
                            // 色
                            if (geKei != int.MinValue)
                            {
                                // geByi picks a highlight for parameter i. A script entry matches
                                // when it targets i, its effect has type 1 and its command is
                                // MOVE_SCR_COMIC. The highlight is then clamp(param2/5 - 1, 0, 3):
                                // param2 12 gives 2, then 1. param2 below 5 gives 0, which leaves
                                // geByi at -1. A later matching entry overwrites an earlier one.
                                for (int j = 0; j < ap_.knowEffect_[geKei].moveScr_.Length; ++j)
                                {
                                    // ビームパラメータ１
                                    if (ap_.knowEffect_[geKei].moveScr_[j][KnowEffect.SCR_PARAM_1] == i)
                                    {
                                        if (ap_.knowEffect_[geKei].effectType_ != 1) { continue; }
                                        // 1位予想効果：漫画のコマンド
                                        if (ap_.knowEffect_[geKei].moveScr_[j][KnowEffect.SCR_COMMAND] == KnowEffect.MOVE_SCR_COMIC
                                            && ap_.knowEffect_[geKei].moveScr_[j][KnowEffect.SCR_PARAM_1] == i)
                                        {
                                            int multiValue = ap_.knowEffect_[geKei].moveScr_[j][KnowEffect.SCR_PARAM_2] / 5;
                                            if (multiValue > 0)
                                            {
                                                multiValue = AppData.Clamp(multiValue - 1, 0, 3);
                                                geByi = multiValue;
                                            }
                                        }
                                    }
                                }
                            }
                            comic.DrawParam(g, i,
                                geByia + 98 + ((i / 2) * 120), work + 35 + (18 * (i % 2)), geByi);
                        }
                    }
                    else if (recreateFlag == 2 || recreateFlag == 3)
                    {
                        // Same highlight rule as the branch above, but GetKnowEffect is called
                        // again for each of the four parameters.
                        int geByia = -8;

                        for (int i = 0; i < 4; ++i)
                        {
                            int geKei = comic.GetKnowEffect();
                            int geByi = -1;
                            // 色
                            if (geKei != int.MinValue)
                            {
                                for (int j = 0; j < ap_.knowEffect_[geKei].moveScr_.Length; ++j)
                                {
                                    // ビームパラメータ１
                                    if (ap_.knowEffect_[geKei].moveScr_[j][KnowEffect.SCR_PARAM_1] == i)
                                    {
                                        if (ap_.knowEffect_[geKei].effectType_ != 1) { continue; }
                                        // 1位予想効果：漫画のコマンド
                                        if (ap_.knowEffect_[geKei].moveScr_[j][KnowEffect.SCR_COMMAND] == KnowEffect.MOVE_SCR_COMIC
                                            && ap_.knowEffect_[geKei].moveScr_[j][KnowEffect.SCR_PARAM_1] == i)    // [0番目～])
                                        {
                                            int multiValue = ap_.knowEffect_[geKei].moveScr_[j][KnowEffect.SCR_PARAM_2] / 5;
                                            if (multiValue > 0)
                                            {
                                                multiValue = AppData.Clamp(multiValue - 1, 0, 3);
                                                geByi = multiValue;
                                            }
                                        }
                                    }
                                }
                            }
                            // geByi is passed on as -1 when no effect raises this parameter.
                            comic.DrawParam(g, i,
                                geByia + 98 + ((i / 2) * 120), work + 35 + (18 * (i % 2)), geByi);
                        }
                    }
                }
            }

            // 位置復帰
            GraphicsEx.SetOffsetPos(0, 0);
        }

        /// <summary>
        /// Fills the background from the time of day. systemSettingInfo_[8] picks the mode: 0 gives
        /// a brightened striped gradient, 1 a flat blended colour, and 2 just two fixed colours.
        /// One pixel is added to width and height so the fill covers the last row and column.
        /// </summary>
        private void DrawSky(bririlin.unity.ui.Graphics g)
        {
            int w = view_.GetGameWidth()+1;
            int h = view_.GetGameHeight()+1;

            int offX = g.GetOriginX();
            int offY = g.GetOriginY();

            if (ap_.systemSettingInfo_[8] != 2)
            {
                // [PCポート 00001] 空を描くように変更
                int aninum = ap_.player.stateList[5];
                // Each row is {hour, red, green, blue}. The search below needs the hours in
                // ascending order, and colours between two rows are blended.
                int[][] tbl = new int[][] { new int[]     { 0, 11, 21, 51 },
										    new int[]     { 4, 11, 21, 51 },
										    new int[]     { 8, 105, 237, 255 },
										    new int[]    { 10, 105, 237, 255 },
										    new int[]    { 14, 105, 237, 255 },

										    // 夕焼け
										    new int[]     { 17, 255, 80, 0 },

                                            // 夜
										    new int[]     { 20, 11, 21, 51 },
                                            new int[]     { 21, 11, 21, 51 },
                                            new int[]     { 25, 11, 21, 51 }
					                      };

                // 現在の結果時間
                int t = aninum * resource.Player.TimeHourWidth + ap_.player.stateList[6];
                // t is the time in sub-hour units: stateList[5] hours times TimeHourWidth plus
                // stateList[6]. If t is not earlier than the last row's hour, no pair matches and
                // the colour stays 0,0,0.
                int r = 0;
                int r2 = 0;
                int r3 = 0;

                // 現在が何と何の間か
                for (int i = 1; i < tbl.Length; ++i)
                {
                    int work = tbl[i][0] * resource.Player.TimeHourWidth;
                    if (t < work)
                    {
                        // 間である
                        int len = (tbl[i][0] * resource.Player.TimeHourWidth) - (tbl[i - 1][0] * resource.Player.TimeHourWidth);
                        int m = t - tbl[i - 1][0] * resource.Player.TimeHourWidth;

                        // Integer blend between the two surrounding rows. For example, hour 6 with
                        // no remainder lies between rows 4 and 8, so per = 50: red (11+105)/2 =
                        // 58, green (21+237)/2 = 129, blue (51+255)/2 = 153.
                        int per = (m * 100) / len;

                        r = (tbl[i - 1][1] * (100 - per) + tbl[i][1] * per) / 100;
                        r2 = (tbl[i - 1][2] * (100 - per) + tbl[i][2] * per) / 100;
                        r3 = (tbl[i - 1][3] * (100 - per) + tbl[i][3] * per) / 100;

                        break;
                    }
                }

                if (ap_.systemSettingInfo_[8] == 0)
                {
                    // 少し白く
                    int plus = 80;

                    // Mode 0 adds 80 to each channel and caps it at 255, so 58 becomes 138.
                    r += plus;
                    r2 += plus;
                    r3 += plus;

                    if (255 < r)
                    {
                        r = 255;
                    }
                    if (255 < r2)
                    {
                        r2 = 255;
                    }
                    if (255 < r3)
                    {
                        r3 = 255;
                    }

                    int minus = 2;

                    // h/6+1 stripes, each 6 pixels high, cover the whole height. Each stripe is 2
                    // darker per channel than the one above, never below 0, so 138 becomes 118
                    // after ten stripes.
                    for (int i = 0; i < (h / 6) + 1; ++i)
                    {
                        GraphicsEx.FillRectEx(g,
                            0, (i * 6),
                            w, 6,
                            r, r2, r3
                            );

                        r -= minus;
                        r2 -= minus;
                        r3 -= minus;

                        if (r < 0)
                        {
                            r = 0;
                        }
                        if (r2 < 0)
                        {
                            r2 = 0;
                        }
                        if (r3 < 0)
                        {
                            r3 = 0;
                        }

                    }
                }

                if (ap_.systemSettingInfo_[8] == 1)
                {
                    // Mode 1 fills the whole view with the blended colour, with no brightening.
                    g.SetColor(r, r2, r3);
                    GraphicsEx.FillRectEx(g,
                        0, 0,
                        w, h
                        );
                }
            }
            else
            {
                int aninum = ap_.player.stateList[5];
                // Mode 2 uses the night colour for hours 0–5 and from 18 on, and the day colour
                // for all other hours.
                if ((0 <= aninum && aninum <= 5) || (18 <= aninum))
                {
                    g.SetColor(11, 21, 51);
                }
                else
                {
                    g.SetColor(105, 237, 255);
                }

                GraphicsEx.FillRectEx(g,
                    0, 0,
                    w, h
                    );
            }
        }

        /// <summary>
        /// Moves the map cursor from the direction keys and speeds up while they stay held. Returns
        /// true if the cursor moved in this call and false if it did not.
        /// </summary>
        private bool CursorPro()
        {
            int moveCameraX = 0;
            int moveCameraY = 0;
            int iBoost;
            int jBoost;

            // Speed depends on how long the keys have been held: up to 3 calls gives 3 straight
            // and 4 diagonal, up to 10 gives 6 and 8, and longer gives 12 and 10.
            if (cursorPressCnt_ <= 3)
            {
                iBoost = 3;
                jBoost = 4;
            }
            else if (cursorPressCnt_ <= 10)
            {
                iBoost = 6;
                jBoost = 8;
            }
            else
            {
                iBoost = 12;
                jBoost = 10;
            }

            bool up = CanvasEx.GetKeyA(gc_, Canvas.KEY_UP);
            bool down = CanvasEx.GetKeyA(gc_, Canvas.KEY_DOWN);
            bool left = CanvasEx.GetKeyA(gc_, 65536);
            bool right = CanvasEx.GetKeyA(gc_, 262144);

            // A diagonal moves y at half the x speed, matching the 2:1 slope of the room grid.
            // With jBoost 8, right plus up gives x 8 and y -4. Only one branch runs, so diagonals
            // take priority over single directions.
            if (right && up)
            {
                moveCameraX = (jBoost / 1) * 1;
                moveCameraY = (-jBoost / 1) * 1 / 2;
            }
            else if (right && down)
            {
                moveCameraX = (jBoost / 1) * 1;
                moveCameraY = (jBoost / 1) * 1 / 2;
            }
            else if (left && up)
            {
                moveCameraX = (-jBoost / 1) * 1;
                moveCameraY = (-jBoost / 1) * 1 / 2;
            }
            else if (left && down)
            {
                moveCameraX = (-jBoost / 1) * 1;
                moveCameraY = (jBoost / 1) * 1 / 2;
            }
            else if (up)
            {
                moveCameraY = -iBoost;
            }
            else if (down)
            {
                moveCameraY = iBoost;
            }
            else if (right)
            {
                moveCameraX = iBoost;
            }
            else if (left)
            {
                moveCameraX = -iBoost;
            }

            // Releasing every key resets the counter, so the next press starts slow again. Any
            // movement sets focusCameraFlag_ and counts up.
            if (moveCameraX == 0 && moveCameraY == 0)
            {
                cursorPressCnt_ = 0;
            }
            else
            {
                focusCameraFlag_ = true;
                ++cursorPressCnt_;
            }

            // The map bounds are rebuilt every call, before clamping, so they follow changes to
            // rooms, scale_ and map state.
            ColMapBBox();

            // Positions are stored as pixels times 4096. The cursor is clamped to x from mapBBox.x
            // to x+w-12 and y from y+27 to y+h-17.
            ap_.mainCurPos_.x += moveCameraX * 4096;
            ap_.mainCurPos_.y += moveCameraY * 4096;
            int wx = 12;
            int wy = 17;

            if (ap_.mainCurPos_.x / 4096 < mapBBox.x)
            {
                ap_.mainCurPos_.x = (mapBBox.x) * 4096;
            }
            else if (mapBBox.x + mapBBox.w - wx < ap_.mainCurPos_.x / 4096)
            {
                ap_.mainCurPos_.x = (mapBBox.x + mapBBox.w - wx) * 4096;
            }

            if (ap_.mainCurPos_.y / 4096 < mapBBox.y + 27)
            {
                ap_.mainCurPos_.y =(mapBBox.y + 27) * 4096;
            }
            if (mapBBox.y + mapBBox.h - wy <= ap_.mainCurPos_.y / 4096)
            {
                ap_.mainCurPos_.y = (mapBBox.y + mapBBox.h - wy) * 4096;
            }

            // GetRoomArrayPos returns null when the point is not on a room. curAPos_ then keeps
            // its last room cell.
            Vector2D temp = ap_.GetRoomArrayPos(
                ap_.mainCurPos_.x / 4096,
                ap_.mainCurPos_.y / 4096
            );
            if (temp != null)
            {
                curAPos_.Copy(temp);
            }

            return false == (cursorPressCnt_ == 0);
        }

        /// <summary>
        /// Works out the pixel box that all rooms cover and passes it to the camera as its limits.
        /// mapBBox.w and h hold the largest x and y until they are turned into sizes below.
        /// </summary>
        private void ColMapBBox()
        {
            mapBBox.Set(int.MaxValue, int.MaxValue, int.MinValue, int.MinValue);

            for (int j = 0; j < ap_.room_.Length; ++j)
            {
                for (int i = 0; i < ap_.room_[j].Length; ++i)
                {
                    // Rooms of type 20 are left out of the bounds.
                    if (ap_.room_[j][i].roomType_ == 20)
                    {
                        continue;
                    }

                    int x;
                    int y;

                    // Projects cell (i,j) to x = 62i - 94j and y = 47i + 63j. For example (1,0)
                    // maps to (62,47) and (0,1) maps to (-94,63).
                    x = (i * 94) - (j * 94);
                    y = (j * (47)) + (i * 47);

                    x -= i * 32;
                    y += j * 16;

                    if (x < mapBBox.x)
                    {
                        mapBBox.x = x;
                    }
                    if (y < mapBBox.y)
                    {
                        mapBBox.y = y;
                    }

                    if (mapBBox.w < x)
                    {
                        mapBBox.w = x;
                    }
                    if (mapBBox.h < y)
                    {
                        mapBBox.h = y;
                    }
                }
            }

            // Padding follows scale_ as a percentage: at 100, gp is 220 and gp2 is 110. The far
            // edges grow by those amounts, the box becomes a size, then 110 pixels are added to
            // the width with the left side moved 55 pixels out, and 165 to the height with the top
            // moved 110 pixels up.
            int gp = (int)(220.0f * (ap_.scale_ / 100.0f));
            int gp2 = (int)(110.0f * (ap_.scale_ / 100.0f));

            mapBBox.w += gp;
            mapBBox.h += gp2;

            mapBBox.w -= mapBBox.x;
            mapBBox.h -= mapBBox.y;

            mapBBox.w += gp / 2;
            mapBBox.x -= gp / 4;

            mapBBox.h += gp2 * 15 / 10;
            mapBBox.y -= gp2;

            // 二重マップ
            if (ap_.player.stateList[11] == 0)
            {
                // stateList[11] values 0 and 1 trim the box on both axes. The width is trimmed by
                // 85 or 50 after x moves 45 to the right.
                mapBBox.w -= 35 + 50;
                mapBBox.x += 45;
                mapBBox.h -= 35;
                mapBBox.y += 20;
            }
            if (ap_.player.stateList[11] == 1)
            {
                mapBBox.w -= 35 + 15;
                mapBBox.x += 45;
                mapBBox.h -= 35;
                mapBBox.y += 20;
            }
            // With stateList[11] at 2, the width grows by 60 when stateList[18] is 3 or more.
            // Otherwise -35/4 truncates to -8, so w grows by 8 and x moves 8 to the right.
            if (ap_.player.stateList[11] == 2)
            {
                mapBBox.h -= 35;
                mapBBox.y += 20;
                if (ap_.player.stateList[18] >= 3)
                {
                    mapBBox.w += 35 + 25;
                }
                else
                {
                    mapBBox.w -= -35 / 4;
                    mapBBox.x += 35 / 4;
                }
            }

            // The camera limits are given as the box's minimum and maximum corners.
            GraphicsEx.SetCameraMinMaxArea(
                mapBBox.x, mapBBox.y,
                mapBBox.x + mapBBox.w, mapBBox.y + mapBBox.h
                );
        }

        /// <summary>
        /// Debug-only editor for walk points, stepped by adjustExeNum_: 0 resets, 1 picks a point
        /// with the cursor, 2 nudges it. Returns true when the user leaves the editor and false
        /// otherwise, and always false when DEBUG_INFO is off.
        /// </summary>
        private bool ProAdjustWalkPoint()
        {
            if (AppData.DEBUG_INFO)
            {
                cursorInvisibleCount_ = 0;

                if (adjustExeNum_ == 0)
                {
                    adjustExeNum_ = 1;
                    adjustOrgPos_ = null;
                }

                if (adjustExeNum_ == 1)
                {
                    gc_.SetSoftLabel(string.Empty, "返回",
                        null, null);

                    // In the picking phase, cancel or key 64 leaves the editor.
                    if (CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL) || CanvasEx.GetKeyD(gc_, 64))
                    {
                        return true;
                    }

                    CursorPro();

                    // OK
                    if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK))
                    {
                        // On OK, the cursor is turned from fixed point into pixels, the room under
                        // it is found, and rooms with floorType_ -1 are rejected. The point is
                        // then made relative to the room's pos_.
                        int px = ap_.mainCurPos_.x / 4096;
                        int py = ap_.mainCurPos_.y / 4096;

                        Vector2D pos = ap_.GetRoomArrayPos(px, py);
                        if (pos != null)
                        {
                            Room room = ap_.GetRoom(pos.x, pos.y);
                            if (room.floorType_ == -1)
                            {
                                return false;
                            }
                            px -= room.pos_.x;
                            py -= room.pos_.y;

                            Vector2D[] dat = AppData.roomWalkPos[room.roomType_];

                            int index = 0;
                            int dist = int.MaxValue;

                            // Finds the nearest walk point by squared distance, which keeps the
                            // order without a square root. Relative to (2,2), the point (10,0)
                            // scores 68 and (0,5) scores 13, so index 1 wins. On a tie the first
                            // point is kept.
                            for (int i = 0; i < dat.Length; ++i)
                            {
                                int tx = dat[i].x - px;
                                int ty = dat[i].y - py;

                                int distan = (tx * tx) + (ty * ty);
                                if (distan < dist)
                                {
                                    dist = distan;
                                    index = i;
                                }
                            }

                            // roomWalkPosIndex maps the nearest index to the point that gets
                            // edited. adjustOrgPos_ keeps a copy of its values so cancelling can
                            // restore them.
                            int[] arr = AppData.roomWalkPosIndex[room.roomType_][index];
                            adjustWorkPos_ = dat[arr[0]];

                            adjustOrgPos_ = new Vector2D(adjustWorkPos_);
                            adjustExeNum_ = 2;
                        }
                    }
                }
                else if (adjustExeNum_ == 2)
                {
                    gc_.SetSoftLabel("決定", "返回",
                        null, null);

                    // Cancel restores the saved values and goes back to picking. Key 2097152 keeps
                    // the edits and goes back to picking. Key 64 restores the values and leaves
                    // the editor.
                    if (CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL))
                    {
                        adjustWorkPos_.Copy(adjustOrgPos_);
                        adjustExeNum_ = 1;
                    }

                    if (CanvasEx.GetKeyD(gc_, 2097152))
                    {
                        adjustExeNum_ = 1;
                    }

                    if (CanvasEx.GetKeyD(gc_, 64))
                    {
                        adjustExeNum_ = 1;
                        adjustWorkPos_.Copy(adjustOrgPos_);

                        return true;
                    }

                    int addX = 0;
                    int addY = 0;

                    // Arrow keys move the point one unit per call. Opposite keys pressed together
                    // cancel out.
                    if (CanvasEx.GetKeyA(gc_, Canvas.KEY_UP))
                    {
                        --addY;
                    }
                    if (CanvasEx.GetKeyA(gc_, Canvas.KEY_DOWN))
                    {
                        ++addY;
                    }

                    if (CanvasEx.GetKeyA(gc_, 65536))
                    {
                        --addX;
                    }
                    if (CanvasEx.GetKeyA(gc_, 262144))
                    {
                        ++addX;
                    }

                    adjustWorkPos_.x += addX;
                    adjustWorkPos_.y += addY;
                }

                // While the debug editor runs, the camera is centred on the cursor on every call.
                GraphicsEx.CenterCamera(ap_.mainCamera_, ap_.mainCurPos_, 240, 240, 200, 1);
            }

            return false;
        }
    }
}
