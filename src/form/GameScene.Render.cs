/*
 * Renders one frame of the game scene in layers. The house field is drawn into a cached offscreen
 * by DynamicRender and _draw, then stretched onto the screen by the zoom percentage. Over it come
 * the sky overlay, the moon, both info bars, the visiting-editor or reading animation, the side
 * buttons and the status icons, and last the centred 240x240 layer with effects, popups and event
 * windows. Draw moves the graphics origin several times and restores the caller's origin before it
 * returns. Touch areas gathered during the frame go live only on the bare field, and the list is
 * reset at the end of every Draw, so each frame builds it again.
 */
using System;
using bririlin.unity.ui;
using mySystem.ui;
using script;
using resource;
using bririlin.unity.graphics;
using bririlin.unity.surface;
using main;
using bririlin.unity.util;

namespace form
{
    public partial class GameScene : MyFormBase
    {
        public override void Draw(Graphics g)
        {
            base.Draw(g);
            // The caller's origin is saved so it can be restored after the bottom-bar pass and the
            // centred-layer pass have moved it.
            int originX = g.GetOriginX();
            int originY = g.GetOriginY();
            // These values centre the 240x240 play area, and offsetY also adds TOP_INFOBAR_SIZE so
            // the area sits below the top bar. On a 240x400 view, offsetY = (400-240+24)/2 = 92.
            // Both are used only by the final SetOrigin for effects and windows.
            int offsetX = (view_.GetGameWidth() - 240) / 2;
            int offsetY = (view_.GetGameHeight() - 240 + TOP_INFOBAR_SIZE) / 2;
            DrawSky(g);
            // The offscreen is created on the first Draw and kept for later frames. DynamicRender
            // fills its content and GetLayoutMethod clears it.
            if (this.offscreenObject_ == null)
            {
                this.offscreenObject_ = Offscreen.CreateOffscreen(DynamicRender, null, GetLayoutMethod, 0);
            }
            // 上画面を描画
            int srcWidth = (int)(this.view_.GetGameWidth() * (100f / this.ap_.scale_));
            // The source rectangle shrinks as ap_.scale_ grows, which zooms in from the top-left
            // corner. At scale 200 on a 240-wide view, only the first 120 offscreen pixels are
            // stretched over the full 240.
            int srcHeight = (int)(this.view_.GetGameHeight() * (100f / this.ap_.scale_));
            g.DrawScaledImage(this.offscreenObject_.Image, 0f, 0f, this.view_.GetGameWidth(), this.view_.GetGameHeight(), 0, 0, srcWidth, srcHeight);
            // The render mode is changed only for this overlay image and reset straight after, so
            // later draws use the default mode.
            g.SetRenderMode(1, 255, 255);
            GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(116), 0, 0);
            g.SetRenderMode();

            int day = this.ap_.player.stateList[5];
            if (this.moonMoveCount_ <= 0)
            {
                this.moonMoveCount_++;
            }
            // moonPos_ is kept in 4096-scaled fixed point, so dividing gives pixels. Outside night
            // hours MoveMoon parks it at x = -40, off the left edge.
            GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(2), this.moonPos_.x / 4096, this.moonPos_.y / 4096, 188, 34, 34, 19);
            this.DrawUpInfoBar(g);

            // The bottom bar and the visitor and reader figures are drawn with the origin at the
            // last 240 pixels of the view height. Their fixed y values, such as 165, therefore
            // land in the lower part of the screen.
            int dy = view_.GetGameHeight() - 240;
            g.SetOrigin(originX, dy);
            this.DrawDownInfoBar(g);

            // The visiting-editor and reading animations appear only on the bare field, with no
            // sub-event and no work window open.
            if (this.ap_.subEvent.Size() == 0 && this.ap_.workWindow_ == null)
            {
                // offset moves the figure 17 pixels per unit in DrawMeeting and DrawReader. A
                // value of -1 (actionState[1] is 1) lowers it to y 182, and 1 (createType_ 2 or 3)
                // raises it to 148. The serial check comes second, so it wins when both hold.
                int offset = 0;
                if (this.ap_.player.actionState[1] == 1)
                {
                    offset = -1;
                }
                if (this.ap_.player.createType_ == 2 || this.ap_.player.createType_ == 3)
                {
                    offset = 1;
                }

                // Both production counters are -1 when idle and count up from 0 in ProductionPro.
                // A running meeting takes precedence over reading.
                if (this.meetingProduction_ >= 0)
                {
                    this.DrawMeeting(g, offset);
                }
                else if (this.readingProduction_ >= 0)
                {
                    this.DrawReader(g, offset);
                }
            }
            g.SetOrigin(originX, originY);

            // Side buttons are drawn and registered only on the bare field. Each AddTouchListEx
            // uses the same rectangle its image is drawn at.
            if (this.ap_.workWindow_ == null && this.ap_.subEvent.Size() == 0)
            {
                #region 挿入部
                // An x of width + 1 - 32 puts the 32-wide button against the right edge.
                GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(109), surface.GameView.GetInstance().GetGameWidth() + 1 - 32, 64);
                this.AddTouchListEx(4, surface.GameView.GetInstance().GetGameWidth() + 1 - 32, 64, 32, 30, 65561, TouchOption.Create(4));
                // The delivery button needs an active request (requestIndex_ set, state 1 or 2)
                // and CheckDeliveryOK. CheckDeliveryOK returns false for createType_ 2 or 3, so
                // serial players never see this button. It sits 86 pixels from the right edge,
                // left of the first button.
                if (this.ap_.player.requestIndex_ != int.MinValue)
                {
                    if (this.ap_.player.requestState_[this.ap_.player.requestIndex_] == 1 || this.ap_.player.requestState_[this.ap_.player.requestIndex_] == 2)
                    {
                        if (this.CheckDeliveryOK())
                        {
                            GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(171), surface.GameView.GetInstance().GetGameWidth() + 1 - 86, 64);
                            this.AddTouchListEx(4, surface.GameView.GetInstance().GetGameWidth() + 1 - 86, 64, 46, 30, 65565, TouchOption.Create(4));
                        }
                    }
                }
                #endregion
                #region 描くボタン
                // The 108-wide button is centred by starting at width/2 - 54. It is offered only
                // when no production is running, actionState[1] is 1 and the player is not in a
                // serial.
                if (this.readingProduction_ < 0 && this.meetingProduction_ < 0 && this.ap_.player.actionState[1] == 1 && this.ap_.player.createType_ != 2 && this.ap_.player.createType_ != 3)
                {
                    GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(111), surface.GameView.GetInstance().GetGameWidth() / 2 - 54, surface.GameView.GetInstance().GetGameHeight() + 1 - 32 - 1);
                    g.SetColor(255, 255, 255);
                    GraphicsEx.DrawShadowString(g, "画漫画", surface.GameView.GetInstance().GetGameWidth() / 2 - 54 + 28 - 1, surface.GameView.GetInstance().GetGameHeight() + 1 - 10, Graphics.GetColorOfRGB(24, 24, 24), Graphics.GetColorOfRGB(160, 160, 160));
                    this.AddTouchListEx(4, surface.GameView.GetInstance().GetGameWidth() / 2 - 54, surface.GameView.GetInstance().GetGameHeight() + 1 - 32, 108, 34, 65562, TouchOption.Create(4));
                }
                #endregion
                // Serial players (createType_ 2 or 3) get this button at y 96, directly under the
                // first side button.
                if (this.ap_.player.createType_ == 2 || this.ap_.player.createType_ == 3)
                {
                    GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(186), surface.GameView.GetInstance().GetGameWidth() + 1 - 32, 96);
                    this.AddTouchListEx(4, surface.GameView.GetInstance().GetGameWidth() + 1 - 32, 96, 32, 30, 65566, TouchOption.Create(4));
                }

            }

            // 角部屋
            bool hasCornerRoom = false;
            // Every cell of the room grid is scanned for attribute_ 4.
            for (int row = 0; row < this.ap_.room_.Length; row++)
            {
                for (int col = 0; col < this.ap_.room_[row].Length; col++)
                {
                    if (this.ap_.room_[row][col].attribute_ == 4)
                    {
                        hasCornerRoom = true;
                    }
                }
            }
            int buttonIndex = 0;
            // Zoom buttons stack from y 48, PINCH_SCALE_PADDING (35) pixels apart, and scaleIndex
            // also picks each sprite's 35-pixel source frame. The third button therefore sits at y
            // 118. The loop stops after three buttons, matching the three entries of SCALE_LIST
            // that SetTouchValue looks up with the button index.
            for (int scaleIndex = 0; scaleIndex < 6; scaleIndex++)
            {
                if (scaleIndex >= 3)
                {
                    break;
                }
                if (scaleIndex == 3 && !hasCornerRoom)
                {
                    continue;
                }
                GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(112), 0, 48 + PINCH_SCALE_PADDING * buttonIndex, 0, PINCH_SCALE_PADDING * scaleIndex, 30, PINCH_SCALE_PADDING);
                this.AddTouchListEx(10, 0, 48 + PINCH_SCALE_PADDING * buttonIndex, 32, PINCH_SCALE_PADDING, 131072 | buttonIndex, TouchOption.Create(4).Margin(0, 0, 0, 0));
                buttonIndex++;
            }
            // 連絡アイコンを描画
            if( this.ap_.player.stateList[13] > 0)
            {
                // The value of stateList[13] is drawn beside the icon as digit images. Nothing is
                // drawn while the value is zero or below.
                GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(160), 0, 154 );
                AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), this.ap_.player.stateList[13] + string.Empty, 17, 155, 1, 137, 7, 9, 0, 1); 
            }
            #region 依頼アイコン
            // The request timer shows only while a request is active (state 1 or 2).
            if (this.ap_.player.requestIndex_ != int.MinValue)
            {
                if (this.ap_.player.requestState_[this.ap_.player.requestIndex_] == 1 || this.ap_.player.requestState_[this.ap_.player.requestIndex_] == 2)
                {

                    int timeBarOffsetX = 0;
                    if (0 < this.ap_.subEvent.Size())
                    {
                        EventWindow eventWindow = (EventWindow)this.ap_.subEvent.ElementAt(0);
                        if (eventWindow.GetWindowType() == EventWindow.TYPE_POPUP)
                        {
                            timeBarOffsetX = 0;
                        }
                    }

                    // The publisher is found by the player's road and the active request index,
                    // the same pair GameScene.cs uses throughout.
                    Publisher publisher = this.ap_.publishData_[this.ap_.player.myRoad_][this.ap_.player.requestIndex_];
                    GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(14), 0 + timeBarOffsetX, TOP_INFOBAR_SIZE, 59, 114, 69, 17);
                    #region 依頼アイコン部
                    // createType_ 3 takes the second 16-pixel row of the image; every other type
                    // takes the first.
                    if (this.ap_.player.createType_ != 3)
                    {
                        GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(98), 2 + timeBarOffsetX, TOP_INFOBAR_SIZE, 0, 0, 28, 16);
                    }
                    else
                    {
                        GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(98), 2 + timeBarOffsetX, TOP_INFOBAR_SIZE, 0, 16, 28, 16);
                    }


                    // On the pickup day (deadLine_ 0), or with one day left after 20:00, the hours
                    // until the next 20:00 are shown. Otherwise deadLine_ is shown as days.
                    if ((publisher.deadLine_ == 1 && this.ap_.player.stateList[5] > 20) || publisher.deadLine_ == 0)
                    {
                        // At 15:00 this gives 20-15 = 5. At 22:00 it gives 24-22+20 = 22 hours
                        // until 20:00 the next day.
                        int requestDay = (this.ap_.player.stateList[5] > 20) ? 24 - this.ap_.player.stateList[5] + 20 : 20 - this.ap_.player.stateList[5];
                        AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), string.Empty + requestDay, 45 + timeBarOffsetX, 26, 1, 106, 8, 12, 0, 4);
                        GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(164), 46 + timeBarOffsetX, 26);
                    }
                    else
                    {
                        AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), string.Empty + publisher.deadLine_, 45 + timeBarOffsetX, 26, 1, 106, 8, 12, 0, 4);
                        GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(98), 42 + timeBarOffsetX, 25, 0, 32, 28, 16);

                    }
                    #endregion
                }
            }
            #endregion
            // 仕事アイコン
            bool hasWorkIcon = false;
            // Comics in states 2, 9 and 19 are the ones ReadOneDayPro treats as awaiting review;
            // any one of them shows the work icon.
            for (int comicIndex = 0; comicIndex < this.ap_.comicList_.Size(); comicIndex++)
            {
                Comic comic = (Comic)this.ap_.comicList_.ElementAt(comicIndex);
                if (comic.comicState_ == 2 || comic.comicState_ == 19 || comic.comicState_ == 9)
                {
                    hasWorkIcon = true;
                }
            }
            if (this.ap_.subEvent.Size() <= 0 && hasWorkIcon)
            {
                GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(14), 0, TOP_INFOBAR_SIZE, 59, 179, 69, 18);
            }

            // 自動セーブマーク
            if (this.autoSaveCount_ >= 0)
            {
                // DayPro sets autoSaveCount_ to AUTO_SAVE_MARK_FRAME (60) after each save. It
                // counts down once per drawn frame, so the mark shows for 61 frames, and -1 means
                // idle.
                this.autoSaveCount_--;
                GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(159), 0, TOP_INFOBAR_SIZE);
            }


            // From here on, drawing is relative to the centred 240x240 area below the top bar, the
            // same origin the event windows use.
            g.SetOrigin(offsetX, offsetY);
            this._drawRescueCar(g);

            #region 警告メッセージ
            // Popups wait while any sub-event is open. Only the front entry of each queue is
            // drawn.
            if (0 < this.ap_.popUpMessage.Size() && this.ap_.subEvent.Size() <= 0)
            {
                EventWindow eventWindow = (EventWindow)this.ap_.popUpMessage.ElementAt(0);
                eventWindow.Draw(g);
            }
            #endregion
            // A plan-execution work window is always drawn. A go-out window is drawn only while
            // actionState[3] is nonzero and no sub-event covers it.
            if (this.ap_.workWindow_ != null && this.ap_.workWindow_.GetWindowType() == EventWindow.TYPE_EXE_PLAN)
            {
                this.ap_.workWindow_.Draw(g);
            }
            else if (this.ap_.workWindow_ != null && this.ap_.workWindow_.GetWindowType() == EventWindow.TYPE_GO_OUT_HOME && this.ap_.player.actionState[3] != 0 && this.ap_.subEvent.Size() <= 0)
            {
                this.ap_.workWindow_.Draw(g);
            }
            // The front sub-event is drawn after the work window and popups, so it covers them.
            if (0 < this.ap_.subEvent.Size())
            {
                EventWindow eventWindow = (EventWindow)this.ap_.subEvent.ElementAt(0);
                eventWindow.Draw(g);
            }
            g.SetOrigin(originX, originY);

            // Areas gathered this frame are attached only on the bare field. Open windows take
            // input through GetTouchWindow in SetTouchValue.
            if (this.ap_.workWindow_ == null && this.ap_.subEvent.Size() == 0)
            {
                base.AttachTouchList(g);
            }
            base.ResetTouchList();

        }

        /// <summary>
        /// The offscreen callback clears to transparent and draws the field with the 240x240 area
        /// centred. Unlike Draw, it does not add the top-bar shift. It puts the origin back to 0,0
        /// and returns true.
        /// </summary>
        private bool DynamicRender(Graphics g, Offscreen offscreen)
        {
            bool result = false;
            offscreen.Clear(Graphics.GetColorOfRGB(255, 255, 255, 0));
            int offsetX = (view_.GetGameWidth() - 240) / 2;
            int offsetY = (view_.GetGameHeight() - 240) / 2;
            g.SetOrigin(offsetX, offsetY);
            _draw(g, this.draw_);
            result = true;
            g.SetOrigin(0, 0);
            return result;
        }

        public void _draw(Graphics g, int frameCount)
        {
            bool isRecordScene = false;
            if (0 < this.ap_.subEvent.Size())
            {
                EventWindow eventWindow = (EventWindow)this.ap_.subEvent.ElementAt(0);
                if (eventWindow.GetWindowType() == EventWindow.TYPE_EXE_PLAN)
                {
                    isRecordScene = true;
                }
            }
            // Reading the front window's refreshBackImgFlag_ also clears it on that window.
            if (0 < this.ap_.subEvent.Size())
            {
                EventWindow eventWindow = (EventWindow)this.ap_.subEvent.ElementAt(0);
                this.refreshFlag_ = eventWindow.refreshBackImgFlag_;
                eventWindow.refreshBackImgFlag_ = false;
            }
            this.refreshFlag_ = false;

            // A DrawField exception is logged with errLine_, which DrawField sets to 1000 + row*16
            // + column before each room. A failure at row 1, column 2 logs 1018, and the frame
            // carries on.
            try
            {
                DrawField(g);
            }
            catch (Exception e)
            {
                Log.Info("draw field err line=" + this.errLine_, null);
                Log.Info(e);
            }

            #region 歩行グリッド
            // Debug walk points are drawn over the field in the same offscreen.
            if (this.debugWalkPointMode)
            {
                this.DrawAdjustWalkPoint(g);
            }
            #endregion
        }

    }
}
