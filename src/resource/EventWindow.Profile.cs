/*
 * Draws and runs three EventWindow screens: the equipment swap window, the profile window and the
 * comic details window. The swap window has three steps chosen by winExeNum_: step 0 lets the
 * player pick an object, and steps 1 and 2 show how the parameters change. CreateProfileWindow
 * fills profilePlanList_, and ProProfile pages through it with winFocus_[0]. DrawProfile shows
 * page 0 as the player's stats and the later pages as a grid of plans. CreateDetails fills
 * detailsComicList_ and sets winExeNum_ and detailsFocus_, which ProDetails then reads; both Pro
 * methods return true when the window should close.
 */
using java.lang;
using java.util;
using bririlin.unity.ui;
using bririlin.unity.surface;
using mySystem.lib.geom;
using mySystem.lib.graphics;
using mySystem.ui;
using mySystem.resource;
using objects;
using main;
using script;

namespace resource {


	public partial class EventWindow
	{
        private void DrawObjSelect(Graphics g)
        {
			// Step 0 draws the current object, the candidate preview, the scrolling candidate list
			// and the per-parameter differences.
			if(winExeNum_ == 0)
            {
				int w = DISP_WINDOW_WIDTH;
				int h = 218;
				AppData.DrawWindow(g, 5, "更换器材", w, h, 0,  null, true, false);
				
				//変更前
				g.SetColor(154, 201, 192);
				GraphicsEx.DrawRectEx(g, 15, 39, 49, 49);
				
				string str = "变更前";
				int x = 15, y = 65;
				// For selectObjDefType_ 4 the sprite is drawn 20 pixels further up and to the left
				// inside the preview box.
				if(selectObjDefType_ == 4)
                {
					x -= 20;
					y -= 20;
                }
				
				// Clips to the inside of the 49x49 frame, so a sprite larger than the box is cut
				// off at its edges.
				GraphicsEx.SetClipEx(g, 16, 40, 48, 48);
				MySprite ms = null;
				ImageManager im = null;
				// Type 2 objects come from objImg through the item draw table, indexed by the
				// object's imgID_. Other types come from roomImg, indexed directly by the object
				// number held in winFocus_[0].
				if(selectObjDefType_ != 2)
                {
					im = ap_.roomImg;
					ms = RoomObject.roomDrawInfo[winFocus_[0]];
                }
                else
                {
					im = ap_.objImg;
					int imgID = ap_.objData_[2][winFocus_[0]].imgID_;
					ms = RoomObject.itemDrawInfo[imgID][1];
				}
				GraphicsEx.DrawImageEx(g, im.GetImg(ms.imageID), ms, x, y);
				GraphicsEx.ClearClipEx(g);

				g.SetColor(215, 243, 228);
				// The label background starts one pixel left of the text and is two pixels wider,
				// which leaves a margin on each side.
				GraphicsEx.FillRectEx(g, 22, 31, g.GetFont().StringWidth(str) + 2, 15);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawStringEx(g, str, 23, 44);
				

				//変更後
				g.SetColor(154, 201, 192);
				GraphicsEx.DrawRectEx(g, 15, 100, 49, 49);
				
				x = 15; y = 126;
				if(selectObjDefType_ == 4)
                {
					x -= 20;
					y -= 20;
                }
				GraphicsEx.SetClipEx(g, 16, 101, 48, 48);
				
                // im is not reassigned here, so the candidate preview reuses the image set chosen
                // for the current object; both use the same selectObjDefType_.
                if(selectObjDefType_ != 2)
                {
					// winFocus_[1] is a position in selectObjList_, so the candidate is the object
					// number stored at that position.
					ms = RoomObject.roomDrawInfo[selectObjList_[winFocus_[1]]];
                }
                else
                {
					int imgID = ap_.objData_[2][selectObjList_[winFocus_[1]]].imgID_;
					ms = RoomObject.itemDrawInfo[imgID][1];
				}
				GraphicsEx.DrawImageEx(g, im.GetImg(ms.imageID), ms, x, y);
				GraphicsEx.ClearClipEx(g);

				GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(7), 33, 88, 12 + 158, 7 + 102, 14, 12);

				
				//リスト
				int objCount = 0;
				// int.MinValue marks an empty slot in selectObjList_, and only filled slots are
				// counted.
				for (int i = 0; i < selectObjList_.Length; i++)
				{
					if(selectObjList_[i] != int.MinValue) objCount++;
				}

				int offset = selectObjWorkFocus_;
				int listCount = objCount;
				if(offset < 0) offset = 0;
				int disp = 5;
				// With four or fewer entries the list is registered as not scrolling. For example,
				// 3 objects give listCount 0 and disp 1, while 10 objects give listCount 10 and
				// disp 5.
				if(listCount - 4 <= 0)
                {
					offset = 0;
					listCount = 0;
					disp = 1;
				}
				AddTouchListEx(12, 226, 26, 3, 178, 1769472, TouchOption.Create(listCount, disp));

				// Turns the absolute focus into a row within the five visible rows. For example,
				// selectObjWorkFocus_ 3 and winFocus_[1] 5 give row 2.
				int focus = winFocus_[1];
				for (int	i = 0; i < 5; i++)
				{
					if(selectObjWorkFocus_ + i == winFocus_[1])
                    {
						focus = i;
                    }
				}
				g.SetColor(GraphicsEx.DEFAULT_CURSOR_COLOR);
				GraphicsEx.FillRectEx(g, 74, 36 + focus * 16 + 2, 137, 15);

				int dispListCount = 0;
				// Walks the five slots starting at selectObjWorkFocus_ and skips slots past the
				// end or empty. dispListCount counts only the rows drawn, so those rows stay
				// packed together.
				for (int i = selectObjWorkFocus_; i < selectObjWorkFocus_ + 5; i++)
				{
					if(i < selectObjList_.Length && selectObjList_[i] != int.MinValue)
                    {
						int[] pl = ap_.player.itemList[selectObjDefType_][selectObjList_[i]];
						// An entry is grayed when the player's count pl[0] is zero. Entry 0 is
						// always black and shows no count.
						if(pl[0] != 0 || selectObjList_[i] == 0)
                        {
							g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
                        }
                        else
                        {
							g.SetColor(GraphicsEx.DEFAULT_COLOR_GRAY);
						}
						
						ObjectData objData = ap_.objData_[selectObjDefType_][selectObjList_[i]];
						string pre = string.Empty;
						// Entry 0 gets a full-width space prefix, and types other than 2 get one
						// more, which indents their names.
						if(selectObjList_[i] == 0)
                        {
							pre = "　";
						}
						// The focused row uses the second 24-pixel strip of image 134 as its
						// background.
						int yoko = (focus == dispListCount) ? 1 : 0;
						GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(134), 72, 45 + dispListCount * 24 - 14, 0, 24 * yoko, 150, 24);
						if(selectObjDefType_ == 2)
                        {	
							GraphicsEx.DrawStringEx(g, pre + objData.name, 80, 46 + dispListCount * 24 + 2);
							
							if(selectObjList_[i] != 0)
                            {
								// Shows the next level while LvUpScr_ still has more entries than
								// Lv. For example, Lv 2 with 3 scripts shows Lv3, and Lv 3 shows
								// LvMax.
								if(objData.LvUpScr_.Length > objData.Lv)
                                {
									GraphicsEx.DrawStringEx(g, "Lv" + (objData.Lv + 1), 164, 46 + dispListCount * 24 + 2);
								}
                                else
                                {
									GraphicsEx.DrawStringEx(g, "LvMax", 164, 46 + dispListCount * 24 + 2);
								}
							}
						}
                        else
                        {
							pre += "　";
							GraphicsEx.DrawStringEx(g, pre + objData.name, 80, 46 + dispListCount * 24 + 2);
						}
						
						if(selectObjList_[i] != 0)
                        {
							GraphicsEx.DrawAnchorString(g, string.Empty + pl[0], 205, 46 + dispListCount * 24 + 2, 4);
						}
						
						// The touch id ORs 1048576 with the absolute list index i, so a tap names
						// the entry no matter how far the list is scrolled.
						AddTouchListEx(3, 72, 45 + dispListCount * 24 - 14, 150, 24, 1048576 | i, TouchOption.Create(16).Margin(0, 0, 0, 0));
						
						dispListCount++;
					}
				}

				string[] listStr = Player.skillStrList;
				g.SetColor(154, 201, 192);
				int listFrameY = 160;
				GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(138), 9, listFrameY);
				// Six skill labels are laid out in three columns of two, with index i*2+j.
				for (int	i = 0; i < 3; i++)
				{
					for (int j = 0; j < 2; j++)
					{
						int index = i * 2 + j;
						g.SetColor(59, 112, 112);
						GraphicsEx.DrawStringEx(g, Player.skillStrList[index], 16 + i * 71, listFrameY + j * 19 + 15);
					}
				}
				
				for (int	i = 0; i < 3; i++)
				{
					for (int j = 0; j < 2; j++)
					{
						int index = i * 2 + j;
						// The difference is the candidate's parameter minus the current room
						// object's parameter. For example, 5 against 3 gives 2, drawn with the ":"
						// prefix from source row 80. -2 is drawn as ":2" from row 67, and 0 is
						// drawn with no prefix.
						int total = ap_.objData_[selectObjDefType_][selectObjList_[winFocus_[1]]].GetParam(index) - ap_.objData_[roomObj_.defType][roomObj_.objType_].GetParam(index);
						if(total >= 0)
                        {
							AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), ((total > 0) ? ":" : string.Empty) + total, 78 + i * 71, listFrameY + j * 19 + 4, 1, 80, 8, 12, 0, 4);
						}
                        else
                        {
							AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), ":" + JMath.Abs(total), 78 + i * 71, listFrameY + j * 19 + 4, 1, 67, 8, 12, 0, 4);
						}
					}
				}
			}

			// Steps 1 and 2 show the result: step 1 blinks the changes held in selectObjTmpPoint_,
			// and step 2 draws the totals offset by selectObjPointPos_.
			if(winExeNum_ == 1 || winExeNum_ == 2)
            {
				int w = 230, h = 132;
				AppData.DrawWindow(g, 0, "更换器材", w, h, 0,  null, true, true);
                g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);

				MySprite ms = null;
				ImageManager im = null;
				// When roomObj_ is null, the preview and the name are skipped and only the
				// parameters are drawn.
				if(roomObj_ != null)
				{
					g.SetColor(Graphics.GetColorOfRGB(172, 218, 255));
					GraphicsEx.FillRectEx(g, 12, 23, 60, 70);
					
					GraphicsEx.SetClipEx(g, 13, 26, 59, 52);
					if(roomObj_.defType != 2)
					{
						im = ap_.roomImg;
						ms = RoomObject.roomDrawInfo[roomObj_.objType_];
						GraphicsEx.DrawImageEx(g, im.GetImg(ms.imageID), ms, 0, 25);
					}
					else
					{
						im = ap_.objImg;
						int imgID = ap_.objData_[2][roomObj_.objType_].imgID_;
						ms = RoomObject.itemDrawInfo[imgID][1];
						GraphicsEx.DrawImageEx(g, im.GetImg(ms.imageID), ms, 15, 60);
					}
					GraphicsEx.ClearClipEx(g);

					g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
					GraphicsEx.SetFontSize(g, 10);
					GraphicsEx.DrawAnchorString(g, ap_.objData_[roomObj_.defType][roomObj_.objType_].name, 42, h - 42, 2);
					GraphicsEx.SetFontSize(g, 12);
				}

				g.SetColor(59, 112, 112);

				int[] param = ap_.player.GetTotalParam();
				// This layout is two columns of three with index i*3+j, which differs from the
				// step 0 grid. The second column is shifted right by another 15 pixels.
				int[] startX = { 150, 212 };
				for (int i = 0; i < 2; i++)
				{
					for (int	j = 0; j < 3; j++)
					{
						int index = i * 3 + j;
						int offset = 0;
						if(i != 0) offset += 15;
						GraphicsEx.DrawStringEx(g, Player.skillStrList[index], startX[i] - 74 + offset, 46 + j * 17);
						// Each value is clipped to a 92x15 cell, so a number shifted by
						// selectObjPointPos_ is cut off outside its row.
						GraphicsEx.SetClipEx(g, startX[i] - 74 + offset, 46 + j * 17 - 14, 92, 15);

						// A change is drawn only during the blink's visible phase and only when it
						// is nonzero.
						if(winExeNum_ == 1 && winBlinkCount_.GetFlag() && selectObjTmpPoint_[index] != 0)
                        {
							if(selectObjTmpPoint_[index] < 0)
                            {
								// The magnitude is drawn, and the returned width places a marker
								// image just left of the number. Negative and positive changes use
								// different source rectangles for both the digits and the marker.
								int tmpNumID = AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), string.Empty + -selectObjTmpPoint_[index], startX[i] - 2, 35 + j * 17, 1, 67, 8, 12, 0, 4);
								GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(1), startX[i] - tmpNumID - 8 - 3, 39 + j * 17, 81, 71, 8, 4);
							}
                            else
                            {
								int tmpNumID = AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), string.Empty + selectObjTmpPoint_[index], startX[i] - 2, 35 + j * 17, 1, 80, 8, 12, 0, 4);
								GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(1), startX[i] - tmpNumID - 8 - 3, 37 + j * 17, 82, 82, 8, 8);
							}
						}

						if(winExeNum_ == 2)
                        {
							// selectObjPointPos_ holds fixed-point values with 4096 per pixel. For
							// example, 8192 draws the number 2 pixels lower.
							AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), string.Empty + param[index], startX[i] - 2, 35 + j * 17 + selectObjPointPos_[index] / 4096, 1, 80, 8, 12, 0, 4);
						}
						GraphicsEx.ClearClipEx(g);
					}
				}

				// The bottom button appears only once every offset has reached zero, so it cannot
				// be pressed while the numbers are still moving.
				bool settled = true;
				for (int	i = 0; i < selectObjPointPos_.Length; i++)
				{
					if(selectObjPointPos_[i] != 0) settled = false;
				}

				if(settled)
                {
					// Choosing list entry 0 gives the remove label, and any other entry gives the
					// set label.
					if(selectObjList_[winFocus_[1]] == 0)
                    {
						DrawWindowBottom(g, w, h - 14, "撤去", true, -1, -1, -1);
					}
                    else
                    {
						DrawWindowBottom(g, w, h - 14, "设置", true, -1, -1, -1);
					}
				}
			}
        }

		public static EventWindow CreateProfileWindow(int after)
		{
			EventWindow eW = new EventWindow(7, after, 1);

			eW.profilePlanList_ = new Vector();
            // The loop starts at 1, so plan 0 is never listed. planData_ is read with the same
            // index as openPlan_.
            for (int i = 1; i < eW.ap_.player.openPlan_.Length; i++)
			{
				if(eW.ap_.player.openPlan_[i] == 0)
                {
					eW.profilePlanList_.AddElement(eW.ap_.planData_[i]);
				}
			}

			return eW;
		}

		private bool ProProfile()
        {
			gc_.SetSoftLabel(string.Empty, "返回", null, null);

			// Cancel closes the window.
			if(CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL))
            {
				return true;
			}
			
			// Pages hold 18 plans, matching the two columns of nine in DrawProfile. Page 0 is the
			// profile, so the focus takes pageCount+1 values; for example, 20 plans give 2 pages
			// and a focus of 0 to 2.
			int pageCount = profilePlanList_.Size() / 18;
			if(profilePlanList_.Size() % 18 != 0) pageCount++;
			
			winFocus_[0] = FocusPro(winFocus_[0], pageCount + 1, 0);
			
			return false;
		}

		private void DrawProfile(Graphics g)
        {
			int wW = DISP_WINDOW_WIDTH;
			int wH = 218;
			AppData.DrawWindow(g, -1, "个人", wW, wH, 1,  null, true, false);
			
			AppData.DrawBox(g, 8, 43, 218, 160);

			//add touch
			int pageCount = profilePlanList_.Size() / 14;
			if(profilePlanList_.Size() % 14 != 0) pageCount++;
			AddTouchListEx(12, 224, 51, 3, 154, 262144, TouchOption.Create(2, 1, 196608));


			// Page 0 shows the player profile.
			if(winFocus_[0] == 0)
            {

				GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(127), 8, 43);

				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				
				GraphicsEx.DrawStringEx(g, ap_.player.GetFullName(), 16, 38);
				GraphicsEx.DrawAnchorString(g, ap_.player.stateList[15] + "岁", 135, 38, 4);
				GraphicsEx.DrawAnchorString(g, ap_.player.stateList[16] + "月出生", 207, 38, 4);

				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawStringEx(g, "最高销量", 79, 63);
				GraphicsEx.DrawAnchorString(g, ap_.player.netRank_.maxSaleNum_ + "册", 214, 63, 4);
				
				GraphicsEx.DrawStringEx(g, "固有粉丝层", 79, 81);
				
				// The fan bar is a percentage of 9999 scaled to at most 101 pixels. For example,
				// 5000 fans give 50 and then 50 pixels, and 9999 gives 101. Both divisions
				// truncate, and values above 9999 are not clamped.
				int limitPer = ap_.player.playerFan_ * 100 / 9999;
				limitPer = 101 * limitPer / 100;
				GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(14), 136, 72, 91, 39,  limitPer, 10);
				g.SetColor(27, 99, 0);
				GraphicsEx.DrawLineEx(g, 136 + limitPer - 1, 72, 136 + limitPer - 1, 81);
				
				AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), string.Empty + ap_.player.playerFan_, 214, 72, 1, 137, 7, 9, 0, 4);
				
				GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(2), 83, 86, 194, 179, 37, 16);
				
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawStringEx(g, "最大所持", 126, 99);
				GraphicsEx.DrawAnchorString(g, string.Empty + ap_.player.stateList[19], 214, 99, 4);

				GraphicsEx.DrawStringEx(g, "最大投入", 130, 115);
				GraphicsEx.DrawAnchorString(g, string.Empty + ap_.player.stateList[20], 214, 115, 4);

				Human h = ap_.GetPlayerHuman();
				Human.DrawHuman(g, 0, h.headID_, h.bodyID_, 31, 89);

				g.SetColor(59, 112, 112);
				GraphicsEx.DrawStringEx(g, "等级", 49, 139);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				
				// Picks the last rankData_ entry that matches the player's road and rank. If none
				// matches, entry 0 is used.
				int id = 0;
                for (int i = 0; i < ap_.rankData_.Length; i++)
				{
					RankData rd = ap_.rankData_[i];
					if(rd.mode_ == ap_.player.myRoad_ && rd.rank_ == ap_.player.comicRank_)
                    {
						id = i;
					}
				}
				
				GraphicsEx.DrawStringEx(g, ap_.rankData_[id].name_, 116, 139);
				AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), string.Empty + ap_.rankData_[id].rank_, 92, 128, 1, 80, 8, 12, 0, 2);
				
				int[] offsets = GraphicsEx.GetOffSetPos();
				// The parameter block below is drawn with an extra vertical offset of -18.
				GraphicsEx.AddOffSet(0, -18);
				g.SetColor(101, 188, 255);
				GraphicsEx.DrawRectEx(g, 16, 164, 189, 52);
				g.SetColor(249, 249, 249);
				GraphicsEx.FillRectEx(g, 17, 165, 187, 50);
				
				int[] param = ap_.player.GetTotalParam();


				g.SetColor(59, 112, 112);
				// Parameter 1 is drawn before parameter 0, and the 2x2 grid below then covers
				// parameters 2 to 5.
				GraphicsEx.DrawStringEx(g, Player.skillStrList[1], 38, 179);
				AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), string.Empty + param[1], 104, 168, 1, 80, 8, 12, 0, 4);
				GraphicsEx.DrawStringEx(g, Player.skillStrList[0], 116, 179);
				AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), string.Empty + param[0], 182, 168, 1, 80, 8, 12, 0, 4);
				
				for (int i = 0; i < 2; i++)
                {
					for (int j = 0; j < 2; j++)
                    {
						int id2 = i * 2 + j + 1;
						GraphicsEx.DrawStringEx(g, Player.skillStrList[id2 + 1], 38 + i * 78, 195 + j * 16);
						AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), string.Empty + param[id2 + 1], 104 + i * 78, 186 + j * 16, 1, 80, 8, 12, 0, 4);
					}
				}
			}
			
			if(winFocus_[0] != 0)
            {
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawAnchorString(g, "拥有计划", 0, 38, wW, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
				
				for (int i = 0; i < 2; i++)
                {
					for (int j = 0; j < 9; j++)
                    {
						g.SetColor(195, 218, 235);
						GraphicsEx.DrawRectEx(g, 13 + i * 106, 51 + j * 16, 98, 16);
						
						// Page winFocus_[0] starts at plan (page-1)*18, and each column holds nine
						// plans. For example, page 2, column 1, row 0 gives plan 27.
						int id2 = i * 9 + j + (winFocus_[0] - 1) * 18;
						
						if(id2 < profilePlanList_.Size())
                        {
							PlanData p = (PlanData)profilePlanList_.ElementAt(id2);
							
							int col = GraphicsEx.DEFAULT_COLOR_BLACK;
							// Names are colored by attribute_: 1 and 2 get their own colors, and
							// any other value stays black.
							if(p.attribute_ == 1)
                            {
								col = Graphics.GetColorOfRGB(34, 108, 215);
							}
							if(p.attribute_ == 2)
                            {
								col = Graphics.GetColorOfRGB(0, 128, 64);
							}
							g.SetColor(col);
							GraphicsEx.DrawStringEx(g, p.name, 18 + i * 106, 65 + j * 16);
						}
                        else
                        {
							// Cells with no plan are filled in.
							g.SetColor(155, 178, 195);
							GraphicsEx.FillRectEx(g, 13 + i * 106 + 1, 51 + j * 16 + 1, 97, 15);
						}
					}
				}
			}
		}
		
		public static EventWindow CreateDetails(int after, Comic com)
        {
			EventWindow eW = new EventWindow(TYPE_DETAILS, after, 0);
			
			// winExeNum_ stays 0 when there are no comics, so ProDetails closes at once; a dialog
			// is also inserted at the front of subEvent.
			eW.winExeNum_ = 0;
			
			eW.detailsComicList_ = new Vector();
			for (int i = 0; i < eW.ap_.comicList_.Size(); i++)
			{
				Comic c = (Comic)eW.ap_.comicList_.ElementAt(i);
				// Comics with comicState_ 1 are left out of the list.
				if(c.comicState_ != 1)
                {
					eW.detailsComicList_.AddElement(c);
				}
			}
			
			if(0 < eW.detailsComicList_.Size())
			{
				eW.winExeNum_ = 1;
			}
            else
            {
				eW.ap_.subEvent.InsertElementAt(EventWindow.CreateDialogWindow(-1, "没有作品", 0), 0);
			}
			
			// The focus defaults to the last comic and is then moved to the last comic in state
			// 12, if there is one.
			eW.detailsFocus_ = new Vector2D(eW.detailsComicList_.Size() - 1, 0);
			for (int i = 0; i < eW.detailsComicList_.Size(); i++)
            {
				Comic c = (Comic)eW.detailsComicList_.ElementAt(i);
				if(c.comicState_ == 12)
                {
					eW.detailsFocus_.x = i;
				}
			}
			
			// When com is given, ProDetails shows that comic and the list focus is not moved.
			eW.winCom_ = com;
			
			return eW;
		}

		private bool ProDetails()
        {
			if(winExeNum_ == 0)
            {
				return true;
			}
			
			if(winExeNum_ == 1)
            {
				gc_.SetSoftLabel("详细", "返回", null, null);
				
				// On cancel, this window and the one below it (index 1 of subEvent, with this
				// window at index 0) are both marked for a background refresh.
				if(CanvasEx.GetKeyDtoA(gc_, Canvas.KEY_CANCEL))
                {
					refreshBackImgFlag_ = true;
					if(1 < ap_.subEvent.Size())
                    {
						EventWindow preW = (EventWindow)ap_.subEvent.ElementAt(1);
						preW.refreshBackImgFlag_ = true;
					}
					return true;
				}
				
				// Key 2097152 puts the comic parameter window in front and keeps this one open.
				if(CanvasEx.GetKeyD(gc_, 2097152))
                {
					refreshBackImgFlag_ = true;
					ap_.subEvent.InsertElementAt(CreateComicParamInfo(-1), 0);
					return false;
				}

				Comic c = null;
				if(winCom_ != null)
                {
					c = winCom_;
				}
                else
                {
					detailsFocus_.x = FocusPro(detailsFocus_.x, detailsComicList_.Size(), 1);
					c = (Comic)detailsComicList_.ElementAt(detailsFocus_.x);
				}
				
				// The number of command rows depends on the state: 4 rows for states 12 and 13, 1
				// row for state 4, and 2 rows otherwise.
				int commandSize = 2;
				if(c.comicState_ == 12 || c.comicState_ == 13)
                {
					commandSize = 4;
				}
				if(c.comicState_ == 4)
                {
					commandSize = 1;
				}
				
				if(CanvasEx.GetKeyDtoA(gc_, Canvas.KEY_UP))
                {
					detailsFocus_.y--;
					if(detailsFocus_.y < 0)
                    {
						detailsFocus_.y = 0;
					}
				}
				if(CanvasEx.GetKeyDtoA(gc_, Canvas.KEY_DOWN))
                {
					detailsFocus_.y++;
					if(detailsFocus_.y > commandSize - 1)
                    {
						detailsFocus_.y = commandSize - 1;
					}
				}
				// Clamps again so that a focus left over from another comic with more rows stays
				// in range.
				if(detailsFocus_.y > commandSize - 1)
                {
					detailsFocus_.y = commandSize - 1;
				}
				
				// OK on row 0 for a state 4 comic appends the writing complete window and closes
				// this one.
				if((CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) && detailsFocus_.y == 0 && c.comicState_ == 4)
                {
					refreshBackImgFlag_ = true;
					ap_.subEvent.AddElement(CreateWritingCompleteWindow(-1, c));
					return true;
				}
			}
			return false;
		}
	}

}
