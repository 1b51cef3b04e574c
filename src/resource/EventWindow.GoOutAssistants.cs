/*
 * Draws and runs three event-window flows that share the EventWindow fields: the outing screen,
 * raising an assistant, and using an item. DrawGoOutHome switches on winExeNum_. Step 0 is a
 * scrollable list of outings, and steps 1 to 3 show an outing in progress and its results, with
 * dialog_ drawn over or instead of them. Each Create method builds a window from a type constant
 * and fills the fields that its Pro and Draw pair read. Each Pro method reads keys every frame,
 * moves winExeNum_ and winFocus_, and returns true to finish. Each Draw method renders from that
 * state and registers touch regions.
 */
using java.util;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using mySystem.ui;
using objects;
using script;
namespace resource
{
	public partial class EventWindow
	{
		/// <summary>
		/// Renders the outing window in one of two layouts. Step 0 is the selection list. Steps 1,
		/// 2 and 3 share one in-progress layout, and the code tells them apart by the human pose,
		/// the blinking mark, the result lines and the bottom button.
		/// </summary>
		private void DrawGoOutHome(Graphics g)
		{
			if (this.winExeNum_ == 0)
			{
				int winWidth = EventWindow.DISP_WINDOW_WIDTH;
				// The 218-pixel height is used again as winHeight - 14 to place the bottom button
				// in steps 1 to 3.
				int winHeight = 218;
				AppData.DrawWindow(g, -1, "外出", winWidth, winHeight, 1, null, true, false);
				AppData.DrawBox(g, 8, 42, 218, 136);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_GRAY);
				GraphicsEx.DrawRectEx(g, 9, 23, 107, 16);
				g.SetColor(Graphics.GetColorOfRGB(182, 255, 182));
				GraphicsEx.FillRectEx(g, 10, 24, 59, 15);
				GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(2), 19, 22, 194, 163, 37, 16);
				// Stamina is stored scaled by ten, so the displayed value is physicalPoint_ / 10.
				// For example, 75 is shown as 7. The same division is used in the stamina check of
				// the footer hint.
				AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), string.Empty + this.ap_.player.physicalPoint_ / 10, 100, 21, 1, 80, 8, 12, 0, 4);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_GRAY);
				GraphicsEx.DrawRectEx(g, 117, 23, 107, 16);
				g.SetColor(Graphics.GetColorOfRGB(182, 255, 182));
				GraphicsEx.FillRectEx(g, 118, 24, 59, 15);
				GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(2), 127, 22, 194, 179, 37, 16);
				AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), string.Empty + this.ap_.player.stateList[8], 215, 21, 1, 80, 8, 12, 0, 4);
				// Knowledge counts as maxed when stateList[8] has reached the limit held in
				// stateList[19]. An equal value already counts as max.
				bool knowledgeMax = this.ap_.player.stateList[8] >= this.ap_.player.stateList[19];
				if (knowledgeMax)
				{
					GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(174), 177, 24);
				}
				// Three rows are visible at a time, starting at scrollFocus_.
				this.DrawVerticalScroll(g, EventWindow.DISP_SCROLL_BAR_X, 42, 3, 137, -1, this.goOutList_.Size(), 3);
				int[] offSetPos = GraphicsEx.GetOffSetPos();
				int row = 0;
				GoOutData focusData = null;
				// The loop visits at most three indices. It skips those past the end of the list,
				// so a short list leaves empty rows and the row counter advances only for drawn
				// entries.
				for (int i = this.scrollFocus_; i < this.scrollFocus_ + 3; i++)
				{
					if (i < this.goOutList_.Size())
					{
						GoOutData goOutData = (GoOutData)this.goOutList_.ElementAt(i);
						// The offset added here for each row is removed again at the end of the
						// row. The pair must stay balanced, or every later row and the footer
						// would shift.
						GraphicsEx.AddOffSet(10, 1);
						if (this.scrollFocus_ + row == this.winFocus_[0])
						{
							// The entry under the cursor (winFocus_[0]) is remembered for the
							// footer hint. It stays null if the cursor is not on a visible row.
							focusData = goOutData;
						}
						bool affordable = goOutData.cost_ <= this.ap_.player.haveMoney;
						int focused = (this.scrollFocus_ + row == this.winFocus_[0]) ? 1 : 0;
						// Image 131 holds two 40-pixel-high bands. A focused value of 1 selects
						// the lower band for the highlighted row.
						GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(131), 18, 47 + row * 40, 0, focused * 40, 180, 40);
						// When goOutFirstFlag_ for this outing is 1, its play count is drawn with
						// "回" (times). Any other value shows image 40 in its place.
						if (this.ap_.goOutFirstFlag_[goOutData.ID] == 1)
						{
							g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
							GraphicsEx.DrawAnchorString(g, string.Empty + goOutData.playNum, 38, 64 + row * 40, 4);
							g.SetColor(24, 97, 149);
							GraphicsEx.DrawStringEx(g, "回", 40, 64 + row * 40);
						}
						else
						{
							GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(40), 19, 52 + row * 40);
						}
						// The name and cost turn red when cost_ is above haveMoney. A cost equal
						// to the money on hand still counts as affordable.
						if (affordable)
						{
							g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
						}
						else
						{
							g.SetColor(GraphicsEx.DEFAULT_COLOR_RED);
						}
						GraphicsEx.DrawStringEx(g, goOutData.name_, 58, 64 + row * 40);
						// A cost of zero or below is labelled "免费" (free) and shows no price.
						// Other costs are comma-separated and followed by "万円".
						if (goOutData.cost_ <= 0)
						{
							g.SetColor(GraphicsEx.DEFAULT_COLOR_BLUE);
							GraphicsEx.DrawStringEx(g, "免费", 168, 80 + row * 40);
						}
						else
						{
							if (affordable)
							{
								g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
							}
							else
							{
								g.SetColor(GraphicsEx.DEFAULT_COLOR_RED);
							}
							GraphicsEx.DrawAnchorString(g, CanvasEx.CommaSeparate(goOutData.cost_), 166, 80 + row * 40, 4);
							if (affordable)
							{
								g.SetColor(24, 97, 149);
							}
							else
							{
								g.SetColor(GraphicsEx.DEFAULT_COLOR_RED);
							}
							GraphicsEx.DrawStringEx(g, "万円", 168, 80 + row * 40);
						}
						g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
						GraphicsEx.DrawAnchorString(g, goOutData.costTime_ + "时间", 190, 64 + row * 40, 4);
						// The touch id combines the constant with the list index i, not the row,
						// so a tap can be mapped back to the outing in goOutList_.
						AddTouchListEx(11, 18, 47 + row * 40, 180, 40, 196608 | i, TouchOption.Create(16).Margin(0, 0, 0, 0));
						GraphicsEx.AddOffSet(-10, -1);
						row++;
					}
				}
				g.SetColor(GraphicsEx.DEFAULT_COLOR_GRAY);
				GraphicsEx.DrawRectEx(g, 9, 182, 216, 24);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_WHITE);
				GraphicsEx.FillRectEx(g, 10, 183, 215, 23);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				bool hasParking = false;
				// Scans every room object for one of defType 4 whose name is "停车场" (parking lot).
				// Its presence halves the time shown in the hint.
				Vector roomAllObj = this.ap_.GetRoomAllObj();
				for (int j = 0; j < roomAllObj.Size(); j++)
				{
					RoomObject roomObject = (RoomObject)roomAllObj.ElementAt(j);
					if (roomObject.defType == 4 && this.ap_.objData_[roomObject.defType][roomObject.objType_].name.Equals("停车场"))
					{
						hasParking = true;
					}
				}
				string hint = string.Empty;
				// The hints are checked in priority order: low stamina first, then maxed
				// knowledge, then the return-time text. The stamina test uses the full costTime_,
				// not the halved value, and an equal value already counts as too little. For
				// example, physicalPoint_ 50 gives 5, and 5 <= costTime_ 5 shows "体力不足" (not
				// enough stamina).
				if (focusData != null && this.ap_.player.physicalPoint_ / 10 <= focusData.costTime_)
				{
					g.SetColor(GraphicsEx.DEFAULT_COLOR_RED);
					hint = "体力不足";
					GraphicsEx.DrawAnchorString(g, hint, 118, 201, 2);
				}
				else if (knowledgeMax)
				{
					g.SetColor(GraphicsEx.DEFAULT_COLOR_RED);
					hint = "知识已经最大";
					GraphicsEx.DrawAnchorString(g, hint, 118, 201, 2);
				}
				else if (focusData != null)
				{
					int costTime = focusData.costTime_;
					if (hasParking)
					{
						costTime /= 2;
					}
					// The return hour wraps past midnight. With the hour in stateList[5] at 22 and
					// a cost of 4, the result is (22 + 4) % 24 = 2, which reads "2:00". The same
					// costTime is shown as the stamina that will be lost.
					int returnHour = (this.ap_.player.stateList[5] + costTime) % 24;
					hint = string.Concat(new object[]
					{
						returnHour,
						":00回家时､将减少",
						costTime,
						"体力"
					});
					GraphicsEx.DrawStringEx(g, hint, 16, 201);
				}
				// The clip keeps the player figure inside the corner of the footer. ClearClip must
				// follow before any further drawing.
				GraphicsEx.SetClipEx(g, 200, 180, 32, 30);
				Human.DrawHuman(g, 3, 0, this.ap_.player.headID_, this.ap_.player.bodyID_, 200, 204);
				g.ClearClip();
				if (this.dialog_ != null)
				{
					// The offset is reset to zero so the dialog draws in absolute coordinates, not
					// in the window's shifted space.
					GraphicsEx.SetOffsetPos(0, 0);
					this.dialog_.Draw(g);
				}
			}
			if (this.winExeNum_ == 1 || this.winExeNum_ == 2 || this.winExeNum_ == 3)
			{
				// During steps 1 to 3 a dialog replaces the whole window for that frame, instead
				// of being drawn on top of it.
				if (this.dialog_ != null)
				{
					this.dialog_.Draw(g);
					return;
				}
				int winWidth = EventWindow.DISP_WINDOW_WIDTH;
				int winHeight = 218;
				AppData.DrawWindow(g, -1, "外出", winWidth, winHeight, 1, null, true, false);
				AppData.DrawBox(g, 8, 42, 218, 138);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				// The header shows the hour the outing ends, which is the remaining goOutTime_
				// added to the current hour, modulo 24.
				GraphicsEx.DrawAnchorString(g, (this.goOutTime_ + this.ap_.player.stateList[5]) % 24 + ":00时为止外出", 119, 37, 2);
				// Everything down to the matching AddOffSet(-7, -15) is drawn shifted by (7, 15).
				// The bottom button is drawn after the shift has been undone.
				GraphicsEx.AddOffSet(7, 15);
				g.SetColor(96, 169, 148);
				GraphicsEx.DrawRectEx(g, 24, 36, 61, 60);
				// Shows the outing picked in step 0, so winFocus_[0] must still index a valid
				// entry of goOutList_.
				GoOutData goOutData = (GoOutData)this.goOutList_.ElementAt(this.winFocus_[0]);
				int imageNum = 19;
				// A background_ of 1 selects image 38 for the scene. Any other value uses image
				// 19.
				if (goOutData.background_ == 1)
				{
					imageNum = 38;
				}
				GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(imageNum), 25, 37);
				GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(2), 20, 29, 194, 163, 36, 16);
				AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), string.Empty + this.ap_.player.physicalPoint_ / 10, 89, 31, 1, 80, 8, 12, 0, 4);
				GraphicsEx.SetClipEx(g, 24, 36, 61, 60);
				if (this.winExeNum_ == 1)
				{
					Human.DrawHuman(g, 1, this.ap_.player.headID_, this.ap_.player.bodyID_, 27, 78);
				}
				else
				{
					Human.DrawHuman(g, 1, 0, this.ap_.player.headID_, this.ap_.player.bodyID_, 27, 78);
				}
				// The mark blinks on the toggling flag of goOutAnimCount_, and only during
				// animation step 0 of step 2.
				if (this.winExeNum_ == 2 && this.goOutAnimStep_ == 0 && this.goOutAnimCount_.GetFlag())
				{
					DrawMark(g, 33, 52, 3);
				}
				GraphicsEx.ClearClipEx(g);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawAnchorString(g, goOutData.name_, 94, 56, 102, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
				GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(7), 113, 61, 120, 166, 68, 10);
				// Progress is scaled to a 64-pixel bar through a percentage. For example, 30 of
				// 120 minutes gives 25, and 64 * 25 / 100 = 16 pixels. Negative values, and any
				// outing whose remaining goOutTime_ is zero or less, draw an empty bar.
				int progress = this.goOutNowMinute_ * 100 / this.goOutAllMinute_;
				progress = 64 * progress / 100;
				if (progress < 0)
				{
					progress = 0;
				}
				if (this.goOutTime_ <= 0)
				{
					progress = 0;
				}
				GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(7), 115, 63, 122, 176, progress, 6);
				if (this.goOutTime_ != 0)
				{
					g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
					GraphicsEx.DrawAnchorString(g, this.goOutTime_ + "时间", 158, 88, 4);
				}
				GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(7), 21, 98, 1, 66, 182, 42);
				if (this.winExeNum_ == 2 || this.winExeNum_ == 3)
				{
					// Builds the gain line from goOutExeType_: 0 is money, 1 is stamina, 2 is
					// knowledge, and 3 or 4 is skill. A positive amount gets an explicit "+". A
					// zero or negative amount shows its own sign, or none for zero.
					string gainText = string.Empty;
					if (this.goOutExeType_ == 0)
					{
						if (0 < this.goOutExePoint_)
						{
							gainText = "金钱 +" + this.goOutExePoint_ + "万円";
						}
						else
						{
							gainText = "金钱" + this.goOutExePoint_ + "万円";
						}
					}
					if (this.goOutExeType_ == 1)
					{
						if (0 < this.goOutExePoint_)
						{
							gainText = "体力 +" + this.goOutExePoint_ + "";
						}
						else
						{
							gainText = "体力 " + this.goOutExePoint_ + "";
						}
					}
					if (this.goOutExeType_ == 2)
					{
						if (0 < this.goOutExePoint_)
						{
							gainText = "知识 +" + this.goOutExePoint_ + "";
						}
						else
						{
							gainText = "知识" + this.goOutExePoint_ + "";
						}
					}
					if (this.goOutExeType_ == 3 || this.goOutExeType_ == 4)
					{
						if (0 < this.goOutExePoint_)
						{
							gainText = "技能 +" + this.goOutExePoint_ + "";
						}
						else
						{
							gainText = "技能" + this.goOutExePoint_ + "";
						}
					}
					g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
					GraphicsEx.SetClipEx(g, 23, 99, 178, 17);
					// The action text and the gain line are each clipped to a 17-pixel strip and
					// shifted by goOutAnimPos_[0] and [1]. This lets them slide into view.
					GraphicsEx.DrawAnchorString(g, this.goOutExeStr_, 0, 113 + this.goOutAnimPos_[0], winWidth, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
					GraphicsEx.ClearClipEx(g);
					GraphicsEx.SetClipEx(g, 23, 116, 178, 17);
					GraphicsEx.DrawAnchorString(g, gainText, 0, 129 + this.goOutAnimPos_[1], winWidth, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
					GraphicsEx.ClearClipEx(g);
				}
				GraphicsEx.SetClipEx(g, 173, 130, 27, 25);
				Human.DrawHuman(g, 2, 0, this.ap_.player.headID_, this.ap_.player.bodyID_, 177, 147);
				GraphicsEx.ClearClipEx(g);
				if (this.winExeNum_ == 2 || this.winExeNum_ == 3)
				{
					// Types other than money show a stat readout. Money instead shows this
					// outing's amount or the running total (goOutExeAllMoney_).
					if (this.goOutExeType_ != 0)
					{
						int dispValue = 0;
						if (this.goOutExeType_ == 1)
						{
							dispValue = this.ap_.player.physicalPoint_ / 10;
							GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(2), 71, 138, 194, 163, 37, 16);
						}
						if (this.goOutExeType_ == 2)
						{
							dispValue = this.ap_.player.stateList[8];
							GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(2), 71, 138, 194, 179, 37, 16);
						}
						if (this.goOutExeType_ == 3 || this.goOutExeType_ == 4)
						{
							ComicData comicData = null;
							if (this.goOutExeType_ == 4)
							{
								// Type 4 reads its entry from comTheme_, and type 3 reads it from
								// comStage_. Both use goOutExeTypeId_ as the index.
								comicData = this.ap_.comTheme_[this.goOutExeTypeId_];
							}
							else
							{
								comicData = this.ap_.comStage_[this.goOutExeTypeId_];
							}
							dispValue = 100;
							GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(28), 24, 138, 120, 0, 24, 24);
							GraphicsEx.DrawStringEx(g, comicData.name, 52, 154);
							float rate = 0f;
							int level = comicData.Lv;
							// Before animation step 3, the gauge shows createNum against the
							// threshold for the current Lv.
							if (this.goOutAnimStep_ < 3)
							{
								rate = (float)comicData.createNum / ComicData.LvUpTable[comicData.Lv];
							}
							else if (this.goOutAnimStep_ == 3)
							{
								// In step 3 the gauge animates from goOutExeDispOldPoint_ upward,
								// adding the passed count but never more than goOutExePoint_. When
								// createNum is 0 the bar measures against the previous level's
								// threshold. Once the animated point reaches that threshold, the
								// shown level steps back up.
								int passed = AppData.Clamp(this.goOutAnimCount_.GetPassCount(), 0, this.goOutExePoint_);
								int point = this.goOutExeDispOldPoint_ + passed;
								if (comicData.createNum == 0)
								{
									level--;
								}
								rate = (float)point / ComicData.LvUpTable[level];
								if (ComicData.LvUpTable[level] <= point)
								{
									level++;
								}
							}
							// The fill is clamped to 0 to 1, then scaled to 63 pixels. For
							// example, a rate of 0.5 gives 31 pixels, and 1.4 gives 63.
							int gaugeWidth = (int)(AppData.Clamp(rate, 0f, 1f) * 63f);
							DrawMark(g, 144, 141, 0);
							AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), string.Empty + level, 167, 139, 1, 54, 10, 12, 0, 4);
							g.SetColor(Graphics.GetColorOfRGB(89, 89, 89));
							GraphicsEx.DrawRectEx(g, 102, 153, 64, 6);
							g.SetColor(255, 214, 64);
							GraphicsEx.FillRectEx(g, 103, 154, gaugeWidth, 5);
						}
						GraphicsEx.SetClipEx(g, 108, 138, 36, 15);
						// In animation step 2 of step 2, the change itself blinks with the flag.
						// Positive changes use one digit row and sign glyph, and others use a
						// second row. DrawNumImage returns the drawn width, which places the sign
						// to the left of the digits.
						if (this.winExeNum_ == 2 && this.goOutAnimStep_ == 2)
						{
							if (this.goOutAnimCount_.GetFlag())
							{
								if (0 < this.goOutExePoint_)
								{
									int numWidth = AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), string.Empty + this.goOutExePoint_, 139, 140, 1, 80, 8, 12, 0, 4);
									GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(1), 139 - numWidth - 8 - 3, 142, 82, 82, 8, 8);
								}
								else
								{
									int numWidth = AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), string.Empty + this.goOutExePoint_, 139, 140, 1, 67, 8, 12, 0, 4);
									GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(1), 139 - numWidth - 8 + 3 + 1 + 1 + 2, 142, 82, 69, 8, 8);
								}
							}
						}
						else if (this.goOutExeType_ != 3 && this.goOutExeType_ != 4)
						{
							AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), string.Empty + dispValue, 139, 139 + this.goOutAnimPos_[2] + 1, 1, 80, 8, 12, 0, 4);
						}
						GraphicsEx.ClearClipEx(g);
					}
					else
					{
						g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
						GraphicsEx.SetClipEx(g, 22, 138, 160, 15);
						if (this.winExeNum_ == 2 && this.goOutAnimStep_ == 2)
						{
							if (this.goOutAnimCount_.GetFlag())
							{
								GraphicsEx.DrawAnchorString(g, this.goOutExePoint_ + "万円", winWidth / 2, 152, 2);
							}
						}
						else
						{
							GraphicsEx.DrawAnchorString(g, "合计" + this.goOutExeAllMoney_ + "万円", winWidth / 2, 152 + this.goOutAnimPos_[2], 2);
						}
						GraphicsEx.ClearClipEx(g);
					}
				}
				GraphicsEx.AddOffSet(-7, -15);
				// Step 3 offers "了解" (OK) only once no outing time remains. Steps 1 and 2 show
				// "回家" (go home) while time remains, drawn grey during step 2.
				if (this.winExeNum_ == 3)
				{
					if (this.goOutTime_ <= 0)
					{
						DrawWindowBottom(g, winWidth, winHeight - 14, "了解", true, -1, -1, -1);
					}
				}
				else if (this.goOutTime_ > 0)
				{
					int color = (this.winExeNum_ == 2 || this.winExeNum_ == 3) ? GraphicsEx.DEFAULT_COLOR_GRAY : GraphicsEx.DEFAULT_COLOR_BLACK;
					DrawWindowBottom(g, winWidth, winHeight - 14, "回家", true, -1, color, -1);
				}
			}
		}
		/// <summary>
		/// Collects every human whose def type is 1 into growUpAssi_. Step 1 is chosen when at
		/// least one is found, and step 0 when none are, so ProGrowAssi reports the empty case.
		/// </summary>
		public static EventWindow CreateGrowAssi(int after)
		{
			EventWindow eventWindow = new EventWindow(EventWindow.TYPE_GROW_ASSI, after, 2);
			eventWindow.growUpAssi_ = new Vector();
			eventWindow.growUpAssiFlag_ = 1;
			int count = 0;
			for (int i = 0; i < eventWindow.ap_.human_.Size(); i++)
			{
				Human human = (Human)eventWindow.ap_.human_.ElementAt(i);
				if (human.GetDefType() == 1)
				{
					eventWindow.growUpAssi_.AddElement(human);
					count++;
				}
			}
			if (0 < count)
			{
				eventWindow.winExeNum_ = 1;
			}
			else
			{
				eventWindow.winExeNum_ = 0;
			}
			return eventWindow;
		}
		private bool ProGrowAssi()
		{
			// With no assistants, a "没有助手" (no assistants) dialog is put at the front of subEvent
			// and the window finishes at once.
			if (this.winExeNum_ == 0)
			{
				this.ap_.subEvent.InsertElementAt(CreateDialogWindow(-1, "没有助手", 0), 0);
				return true;
			}
			if (this.winExeNum_ == 1)
			{
				this.gc_.SetSoftLabel(string.Empty, "返回", null, null);
				if (CanvasEx.GetKeyD(this.gc_, Canvas.KEY_CANCEL))
				{
					// Cancelling leaves growUpAssiFlag_ at 1. Only a successful raise sets it to
					// 0.
					this.growUpAssiFlag_ = 1;
					return true;
				}
				this.winFocus_[0] = this.FocusPro(this.winFocus_[0], this.growUpAssi_.Size(), 1);
				if (CanvasEx.GetKeyD(this.gc_, Canvas.KEY_OK))
				{
					Human human = (Human)this.growUpAssi_.ElementAt(this.winFocus_[0]);
					AssistantData assistantData = this.ap_.assiData_[human.assistantID_];
					bool canRaise = false;
					// An assistant can still be raised if any parameter differs from its maximum.
					// A single mismatch is enough.
					for (int i = 0; i < assistantData.param_.Length; i++)
					{
						if (assistantData.maxParam[i] != assistantData.param_[i])
						{
							canRaise = true;
						}
					}
					if (canRaise)
					{
						this.refreshBackImgFlag_ = true;
						// The growth window is inserted at index 0 of subEvent so it runs before
						// anything already queued. The popup reports that this assistant's pay
						// went up.
						this.ap_.subEvent.InsertElementAt(CreateGrowUpWindow(-1, null, human.assistantID_, false), 0);
						this.growUpAssiFlag_ = 0;
						this.ap_.AddPopup(CreatePopUpMessage(-1, this.ap_.player.headID_, this.ap_.player.bodyID_, assistantData.name + "的工资\n上升了", 0, 1));
						return true;
					}
					this.refreshBackImgFlag_ = true;
					// When every parameter equals its maximum, a "无法继续提升" (cannot raise further)
					// dialog is queued and the window stays open.
					this.ap_.subEvent.InsertElementAt(CreateDialogWindow(-1, "无法继续提升", 0), 0);
				}
			}
			return false;
		}
		private void DrawGrowAssi(Graphics g)
		{
			if (this.winExeNum_ == 1)
			{
				// Draws the assistant under the cursor, so winFocus_[0] must stay below
				// growUpAssi_.Size(). FocusPro with that size keeps it there.
				Human human = (Human)this.growUpAssi_.ElementAt(this.winFocus_[0]);
				this.DrawAssistantPage(g, 2, human.assistantID_, this.growUpAssi_.Size(), this.winFocus_[0]);
			}
		}
		public static EventWindow CreateUseItem(int after, RoomObject obj, int mode)
		{
			return new EventWindow(EventWindow.TYPE_USE_ITEM, after, 2)
			{
				useItemObj_ = obj,
				useItemMode_ = mode
			};
		}
		/// <summary>
		/// Step 0 asks whether to use the item and step 1 asks whether to cancel the contract. A
		/// null item_ ends the window at once, which also covers an item consumed elsewhere.
		/// </summary>
		private bool ProUseItem()
		{
			if (this.useItemObj_.item_ == null)
			{
				return true;
			}
			if (this.winExeNum_ == 0)
			{
				if (this.useItemMode_ == 0)
				{
					this.gc_.SetSoftLabel("放弃", "返回", null, null);
				}
				if (this.useItemMode_ == 1 || this.useItemMode_ == 2)
				{
					this.gc_.SetSoftLabel(string.Empty, "返回", null, null);
				}
				if (CanvasEx.GetKeyD(this.gc_, Canvas.KEY_CANCEL))
				{
					return true;
				}
				// Only mode 0 offers the extra key, labelled "放弃". It moves to the step 1 prompt
				// with the cursor preset on "否" (no).
				if (this.useItemMode_ == 0 && CanvasEx.GetKeyD(this.gc_, 2097152))
				{
					this.winFocus_[1] = 1;
					this.winExeNum_ = 1;
					return false;
				}
				this.winFocus_[0] = this.FocusPro(this.winFocus_[0], 2, 1);
				if (CanvasEx.GetKeyD(this.gc_, Canvas.KEY_OK))
				{
					if (this.winFocus_[0] == 0)
					{
						// GetDataList is expected to fill growUpParam_ for this item's effectNum_.
						// Each entry is a pair of parameter index and amount, and the index must
						// be below 6 to fit upParam.
						this.ap_.GetDataList(this.useItemObj_.item_.effectNum_);
						if (this.ap_.growUpParam_ != null)
						{
							bool raised = false;
							int[] upParam = new int[6];
							for (int i = 0; i < this.ap_.growUpParam_.Length; i++)
							{
								if (this.ap_.growUpParam_[i] != null)
								{
									int[] param = this.ap_.growUpParam_[i];
									// The amount is added to the player's skillState and also
									// recorded for the popup. If two entries share an index,
									// skillState receives their sum but upParam keeps only the
									// last amount.
									upParam[param[0]] = param[1];
									this.ap_.player.skillState[param[0]] += param[1];
									if (upParam[param[0]] != 0)
									{
										raised = true;
									}
								}
							}
							if (raised)
							{
								this.ap_.subEvent.AddElement(CreateParamUp(-1, upParam, "能力上升了", "能力提升了", true, null, -1, -1));
							}
						}
						// Clearing item_ consumes the item, even when no parameter rose and no
						// popup was queued.
						this.useItemObj_.item_ = null;
						return true;
					}
					if (this.winFocus_[0] == 1)
					{
						// Declining in mode 1 sets actionState[3] to 0, queues a
						// hospital-admission dialog, and runs fixed event 49 when CheckExeEvent
						// allows it. In other modes, declining just closes the window.
						if (this.useItemMode_ == 1)
						{
							this.ap_.player.actionState[3] = 0;
							this.ap_.subEvent.AddElement(CreateDialogWindow(-1, "体力耗尽\n入院了", 0));
							if (this.ap_.CheckExeEvent(49))
							{
								this.ap_.ExeFixedEvent(49);
							}
						}
						return true;
					}
				}
			}
			else if (this.winExeNum_ == 1)
			{
				this.gc_.SetSoftLabel(string.Empty, "返回", null, null);
				if (CanvasEx.GetKeyD(this.gc_, Canvas.KEY_CANCEL))
				{
					// Cancel returns to step 0, but the rest of this frame still runs the focus
					// and OK handling of step 1.
					this.winExeNum_ = 0;
				}
				this.winFocus_[1] = this.FocusPro(this.winFocus_[1], 2, 1);
				if (CanvasEx.GetKeyD(this.gc_, Canvas.KEY_OK))
				{
					// "是" (yes) clears the item and finishes, and "否" (no) goes back to the use
					// prompt.
					if (this.winFocus_[1] == 0)
					{
						this.useItemObj_.item_ = null;
						return true;
					}
					this.winExeNum_ = 0;
				}
			}
			return false;
		}
		private void DrawUseItem(Graphics g)
		{
			// A null item draws nothing, because ProUseItem will finish the window on its next
			// call.
			if (this.useItemObj_.item_ == null)
			{
				if (AppData.DEBUG_INFO)
				{
					Log.Info("drawUseItem null item", null);
				}
				return;
			}
			int width = EventWindow.DISP_DIALOG_WIDTH;
			int height = EventWindow.DISP_DIALOG_HEIGHT;
			string title = "道具";
			if (this.winExeNum_ == 0)
			{
				title += "使用";
			}
			if (this.winExeNum_ == 1)
			{
				title += "毁约";
			}
			AppData.DrawWindow(g, 0, title, width, height, 1, null, true, true);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			string[] lines = null;
			if (this.winExeNum_ == 0)
			{
				lines = new string[]
				{
					this.useItemObj_.item_.name_ + " ",
					"要使用么"
				};
			}
			if (this.winExeNum_ == 1)
			{
				lines = new string[]
				{
					this.useItemObj_.item_.name_ + " ",
					"要毁约么"
				};
			}
			if (this.winExeNum_ == 0)
			{
				// The returned position places the item icon, taken from image 20 at the item's u_
				// and v_, 16 pixels to the left of the centred name.
				int[] pos = GraphicsEx.DrawAnchorString(g, this.useItemObj_.item_.name_, 0, 42, width, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
				GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(20), pos[0] - 16, pos[1] - 12 - 2, this.useItemObj_.item_.u_, this.useItemObj_.item_.v_, 16, 16);
				g.SetColor(192, 192, 192);
				GraphicsEx.DrawRectEx(g, 13, 52, 204, 40);
				// Lists one explanation line per effect entry of the item, 16 pixels apart, inside
				// the bordered box.
				int[][] effects = this.ap_.dataList_[this.useItemObj_.item_.effectNum_];
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLUE);
				for (int i = 0; i < effects.Length; i++)
				{
					int[] effect = effects[i];
					GraphicsEx.DrawAnchorString(g, this.GetItemExplainText(effect[0]), 118, 72 + i * 16, 2);
				}
			}
			else if (this.winExeNum_ == 1)
			{
				for (int j = 0; j < lines.Length; j++)
				{
					int[] pos = GraphicsEx.DrawAnchorString(g, lines[j], 0, 58 + j * 19, width, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
					if (j == 0)
					{
						GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(20), pos[0] - 16, pos[1] - 12 - 2, this.useItemObj_.item_.u_, this.useItemObj_.item_.v_, 16, 16);
					}
				}
			}
			string[] labels = new string[]
			{
				"是",
				"否"
			};
			// The highlight follows winFocus_[0] in step 0 and winFocus_[1] in step 1, matching
			// the cursor that ProUseItem moves in each step.
			int focus = 0;
			if (this.winExeNum_ == 0)
			{
				focus = this.winFocus_[0];
			}
			if (this.winExeNum_ == 1)
			{
				focus = this.winFocus_[1];
			}
			for (int k = 0; k < labels.Length; k++)
			{
				DrawGeneralBottom(g, 25 + k * 100, height - 17, labels[k], focus == k);
				if (this.winExeNum_ == 1)
				{
					// The two prompts register different touch id bases, combined with the button
					// index k, so the touch handler can tell which prompt was tapped.
					AddTouchListEx(3, 50 + k * 100 - 25, 96, 80, 24, 1048576 | k, null);
				}
				else
				{
					AddTouchListEx(3, 50 + k * 100 - 25, 96, 80, 24, 196608 | k, null);
				}
			}
		}
	}
}
