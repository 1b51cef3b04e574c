/*
 * Draws and runs three EventWindow screens that share this instance's state: the two-page
 * training/shopping list (its steps are driven by ProProblem), the room-extension flow, and the
 * setup of the assistant-hiring list. Each screen is a small state machine keyed on winExeNum_.
 * The Pro method moves it forward once per frame, and the Draw method renders the current step and
 * registers touch areas. SetTouchValue turns the ids of those areas back into focus changes or key
 * clicks. The extension flow runs through choosing, confirming, a builder talk, a fade out, the
 * room swap in ap_.room_, a fade in and a closing talk. addRoomBlackCount_ carries the fade
 * between ProAddRoomSelect and DrawAddRoomSelect.
 */
using mySystem.ui;
using mySystem.lib.geom;
using mySystem.resource;
using java.util;
using bririlin.unity.ui;
using bririlin.unity.surface;
using bririlin.unity.graph;

namespace resource
{
	public partial class EventWindow
	{
		/// <summary>
		/// Steps 0 and 1 draw the list for the page in winFocus_[0], showing three rows from
		/// problemWorkFocus_. Step 1 also floats the experience just spent and blocks taps. Steps 3
		/// to 5 draw only the pending dialog_.
		/// </summary>
		private void DrawProblem(Graphics g)
		{
			if (this.winExeNum_ == 0 || this.winExeNum_ == 1)
			{
				int width = 236;
				int height = 218;
				main.AppData.DrawWindow(g, -1, "行动" + (this.winFocus_[0] + 1) + "/" + 2, width, height, 0, null, true, false);
				main.AppData.DrawBox(g, 8, 43, height, 130);
				string[] tabNames = new string[]
				{
					"修行",
					"购物"
				};
				// The selected tab takes the left 72 px of sprite 136 with white text, and the
				// other tab takes the right half with black text; the else branch swaps the two.
				if (this.winFocus_[0] == 1)
				{
					GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(136), 8, 24, 0, 0, 72, 22);
					g.SetColor(GraphicsEx.DEFAULT_COLOR_WHITE);
					GraphicsEx.DrawStringEx(g, tabNames[0], 21, 40);
					GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(136), 80, 24, 72, 0, 72, 22);
					g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
					GraphicsEx.DrawStringEx(g, tabNames[1], 98, 40);
				}
				else
				{
					GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(136), 8, 24, 72, 0, 72, 22);
					g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
					GraphicsEx.DrawStringEx(g, tabNames[0], 21, 40);
					GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(136), 80, 24, 0, 0, 72, 22);
					g.SetColor(GraphicsEx.DEFAULT_COLOR_WHITE);
					GraphicsEx.DrawStringEx(g, tabNames[1], 98, 40);
				}
				GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(137), 152, 24);
				GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(68), 160, 25, 0, 0, 19, 20);
				// Current experience, stateList[13], which is the value GetProblemLack tests
				// experience terms against; step 1 draws the spent amount at the same x.
				main.AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), "" + this.ap_.player.stateList[13], 218, 29, 1, 80, 8, 12, 0, 4);
				main.AppData.DrawMoveArrow(g, 1, 2, 10, 32, 130);
				// Header arrow zones: ids 65552 and 65554 reach SetTouchValue as type 0x010000
				// with values 16 and 18. They click keys 1<<16 and 1<<18, the keys FocusPro dir 1
				// reads to flip pages.
				AddTouchListEx(1, 10, 16, 72, 32, 65552, TouchOption.Create().Margin(0, 0, 0, 0));
				AddTouchListEx(1, 82, 16, 72, 32, 65554, TouchOption.Create().Margin(0, 0, 0, 0));
				int problemCount = this.problemList_[this.winFocus_[0]].Size();
				int listCount = problemCount;
				int dispCount = 3;
				// With two or fewer entries the scrollbar gets total 0, for which AddTouchListEx
				// registers no bands. Five entries give total 5 and view 3, so three bands
				// 0x110000+0..2 are registered, and they set problemWorkFocus_.
				if (listCount - 2 <= 0)
				{
					listCount = 0;
					dispCount = 1;
				}
				AddTouchListEx(12, 226, 46, 3, 160, 1114112, TouchOption.Create(listCount, dispCount));
				if (0 < this.problemList_[this.winFocus_[0]].Size())
				{
					int listRow = 0;
					int focusedDefType = -1;
					int focusedItemType = -1;
					script.ProblemData focusedProblem = null;
					// At most three rows from the scroll top; i is the list index and listRow is
					// the row on screen.
					for (int i = this.problemWorkFocus_[this.winFocus_[0]]; i < this.problemWorkFocus_[this.winFocus_[0]] + 3; i++)
					{
						if (i < this.problemList_[this.winFocus_[0]].Size())
						{
							// A row is highlighted when the scroll top plus the screen row equals
							// problemFocus_, e.g. top 2 and row 1 match focus 3.
							int focused = (this.problemWorkFocus_[this.winFocus_[0]] + listRow == this.problemFocus_[this.winFocus_[0]]) ? 1 : 0;
							GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(131), 30, 47 + listRow * 40, 0, 40 * focused, 180, 40);
							script.ProblemData problem = (script.ProblemData)this.problemList_[this.winFocus_[0]].ElementAt(i);
							GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(28), 41, 54 + listRow * 40, problem.u_ * 24, problem.v_ * 24, 24, 24);
							// Marker for entries never paid for; PayProblem sets problemFirstFlag_
							// to 1, which removes it.
							if (this.ap_.problemFirstFlag_[problem.ID] == 0)
							{
								GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(40), 23, 53 + listRow * 40);
							}
							// The row tap id is 0x160000|i, so SetTouchValue hands i to TouchRow:
							// the first tap selects the row and a second tap on the same row
							// confirms it.
							AddTouchListEx(3, 30, 47 + listRow * 40, 180, 40, 1441792 | i, TouchOption.Create(16).Margin(0, 0, 0, 0));
							if (focused == 1)
							{
								focusedProblem = problem;
							}
							for (int j = 0; j < problem.GetMoveScript().Length; j++)
							{
								int[] move = problem.GetMoveScript()[j];
								// Move codes 5 and 6 show how many of the bought object the player
								// has. Code 5 maps to def type 2 and code 6 to def type 4, the
								// same def types BuyProblem stocks in itemList.
								if (move[0] == 5 || move[0] == 6)
								{
									int itemDefType = -1;
									if (move[0] == 5)
									{
										itemDefType = 2;
									}
									if (move[0] == 6)
									{
										itemDefType = 4;
									}
									// The owned count is the stock in itemList plus every object
									// of the same def and type already placed in any room.
									int ownedCount = this.ap_.player.itemList[itemDefType][move[1]][0];
									Vector roomAllObj = this.ap_.GetRoomAllObj();
									for (int k = 0; k < roomAllObj.Size(); k++)
									{
										objects.RoomObject roomObject = (objects.RoomObject)roomAllObj.ElementAt(k);
										if (roomObject.defType == itemDefType && roomObject.objType_ == move[1])
										{
											ownedCount++;
										}
									}
									g.SetColor(137, 150, 130);
									if (ownedCount <= 0)
									{
										GraphicsEx.DrawStringEx(g, "未拥有", 77, 78 + listRow * 40);
									}
									else
									{
										GraphicsEx.DrawStringEx(g, ownedCount + "个拥有", 77, 78 + listRow * 40);
									}
									// Remembers the focused entry's object so the stat grid below
									// can show its parameters.
									if (focused == 1)
									{
										focusedDefType = itemDefType;
										focusedItemType = move[1];
									}
								}
							}
							// Any cost the player can't cover is drawn red or with number strip
							// 67, and it also turns the entry name red.
							bool affordable = true;
							for (int l = 0; l < problem.GetTermScript().Length; l++)
							{
								int[] term = problem.GetTermScript()[l];
								// Code 1 is checked against haveMoney and shown in 万円. Code 3 is
								// compared with physicalPoint_/10 and code 2 with stateList[8],
								// the same scales GetProblemLack uses.
								if (term[0] == 1)
								{
									if (term[1] <= this.ap_.player.haveMoney)
									{
										g.SetColor(71, 109, 236);
									}
									else
									{
										g.SetColor(GraphicsEx.DEFAULT_COLOR_RED);
										affordable = false;
									}
									GraphicsEx.DrawAnchorString(g, mySystem.ui.CanvasEx.CommaSeparate(term[1]) + "万円", 200, 78 + listRow * 40, 4);
								}
								if (term[0] == 3)
								{
									int numV = 80;
									if (term[1] > this.ap_.player.physicalPoint_ / 10)
									{
										numV = 67;
										affordable = false;
									}
									GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(2), 160, 48 + listRow * 40, 194, 163, 15, 16);
									main.AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), "" + term[1], 200, 51 + listRow * 40, 1, numV, 8, 12, 0, 4);
								}
								if (term[0] == 2)
								{
									int numV = 80;
									if (term[1] > this.ap_.player.stateList[8])
									{
										numV = 67;
										affordable = false;
									}
									GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(2), 160, 48 + listRow * 40, 194, 179, 15, 16);
									main.AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), "" + term[1], 200, 51 + listRow * 40, 1, numV, 8, 12, 0, 4);
								}
								// Code 4 is an experience cost checked against stateList[13]. A
								// short balance switches both badge sprites to their second row
								// and the number to strip 93.
								if (term[0] == 4)
								{
									if (this.ap_.player.stateList[13] < term[1])
									{
										GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(68), 150, 64 + listRow * 40, 0, 20, 19, 20);
										GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(68), 186, 64 + listRow * 40, 19, 20, 31, 20);
										main.AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), "" + term[1], 184, 67 + listRow * 40, 1, 93, 8, 12, 0, 4);
										g.SetColor(GraphicsEx.DEFAULT_COLOR_GRAY);
										affordable = false;
									}
									else
									{
										GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(68), 150, 64 + listRow * 40, 0, 0, 19, 20);
										GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(68), 186, 64 + listRow * 40, 19, 0, 31, 20);
										main.AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), "" + term[1], 184, 67 + listRow * 40, 1, 80, 8, 12, 0, 4);
									}
								}
							}
							if (affordable)
							{
								g.SetColor(15, 55, 4);
							}
							else
							{
								g.SetColor(GraphicsEx.DEFAULT_COLOR_RED);
							}
							GraphicsEx.DrawStringEx(g, problem.name, 76, 62 + listRow * 40 + 1);
							listRow++;
						}
					}
					// Stat grid of three columns by two rows: cell (m, n) shows
					// skillStrList[m*2+n], so index 3 lands in column 1, row 1.
					GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(138), 9, 170);
					for (int m = 0; m < 3; m++)
					{
						for (int n = 0; n < 2; n++)
						{
							int skillIndex = m * 2 + n;
							g.SetColor(59, 112, 112);
							GraphicsEx.DrawStringEx(g, Player.skillStrList[skillIndex], 16 + m * 71, 170 + n * 19 + 15);
						}
					}
					// On the shopping page the focused object's six parameters fill the same grid
					// at index col*2+row. Positive values carry the ':' prefix used for them, as
					// in DrawGrowUp, and negatives use strip 67.
					if (this.winFocus_[0] == 1 && focusedDefType != -1 && focusedItemType != -1)
					{
						int[] param = this.ap_.objData_[focusedDefType][focusedItemType].GetParam();
						for (int col = 0; col < 3; col++)
						{
							for (int row = 0; row < 2; row++)
							{
								int paramIndex = col * 2 + row;
								if (param[paramIndex] >= 0)
								{
									main.AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), ((param[paramIndex] > 0) ? ":" : "") + param[paramIndex], 78 + col * 71, 170 + row * 19 + 4, 1, 80, 8, 12, 0, 4);
								}
								else
								{
									main.AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), ":" + param[paramIndex], 78 + col * 71, 170 + row * 19 + 4, 1, 67, 8, 12, 0, 4);
								}
							}
						}
					}
					// On the training page every skill the focused entry raises gets a '::' mark
					// in its grid cell. Move code 4 uses a fixed list for skills 1 and 2; other
					// moves read ap_.growUpParam_ after GetDataList has been called with the
					// move's id.
					if (this.winFocus_[0] == 0 && focusedProblem != null)
					{
						int[][] moveScript = focusedProblem.GetMoveScript();
						for (int moveIndex = 0; moveIndex < moveScript.Length; moveIndex++)
						{
							int[][] growUpParams;
							if (moveScript[moveIndex][0] == 4)
							{
								growUpParams = new int[][]
								{
									new int[]
									{
										1,
										1
									},
									new int[]
									{
										2,
										1
									}
								};
							}
							else
							{
								this.ap_.GetDataList(moveScript[moveIndex][1]);
								growUpParams = this.ap_.growUpParam_;
							}
							for (int growIndex = 0; growIndex < growUpParams.Length; growIndex++)
							{
								if (growUpParams[growIndex] != null)
								{
									int[] growParam = growUpParams[growIndex];
									// Rows are {skill index, amount} and only positive amounts are
									// marked; for example {5, 2} marks column 2, row 1.
									if (growParam.Length > 1 && growParam[1] > 0)
									{
										int col = growParam[0] / 2;
										int row = growParam[0] % 2;
										main.AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), "::", 78 + col * 71, 170 + row * 19 + 4, 1, 80, 8, 12, 0, 4);
									}
								}
							}
						}
					}
				}
				else
				{
					g.SetColor(121, 121, 121);
					GraphicsEx.DrawAnchorString(g, "没有能买的", width / 2, 70, 2);
				}
			}
			if (this.winExeNum_ == 1)
			{
				// Touches registered this frame are dropped during the transfer step. The spent
				// experience rises from the header, with the offset eased 0 to -8 and alpha eased
				// 0 to 255 by problemTransCount_.
				this.ResetTouchList();
				if (this.problemTransPoint_ > 0)
				{
					int offsetY = Graph.Easing(0, -8, 6, this.problemTransCount_, 100);
					int alpha = Graph.Easing(0, 255, 6, this.problemTransCount_, 100);
					g.SetRenderMode(1, alpha, 255 - alpha);
					main.AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), "" + -this.problemTransPoint_, 218, 25 + offsetY, 1, 67, 8, 12, 0, 4);
					int length = this.problemTransPoint_.ToString().Length;
					// The sprite's x shifts 8 px left per digit of the amount; for example 120
					// gives 208-24 = 184.
					GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(1), 208 - length * 8, 29 + offsetY, 81, 71, 8, 4);
					g.SetRenderMode();
				}
			}
			if ((this.winExeNum_ == 3 || this.winExeNum_ == 4 || this.winExeNum_ == 5) && this.dialog_ != null)
			{
				this.dialog_.Draw(g);
			}
		}
		/// <summary>
		/// y picks the row of roomLists and so must be 0 or 1. defPrice is added to every price
		/// before the per-build doubling.
		/// </summary>
		public static EventWindow CreateAddRoomSelect(int after, int x, int y, int defPrice)
		{
			EventWindow eventWindow = new EventWindow(19, after, 2);
			int clearedCount = 0;
			// Counts the systemGameModeClearFlag_ entries equal to 0, capped at 2, to pick how
			// many room types are offered: 0 gives two, 1 gives three, 2 gives four.
			for (int i = 0; i < eventWindow.ap_.systemGameModeClearFlag_.Length; i++)
			{
				if (eventWindow.ap_.systemGameModeClearFlag_[i] == 0)
				{
					clearedCount++;
					if (2 <= clearedCount)
					{
						clearedCount = 2;
					}
				}
			}
			eventWindow.addRoomPos_ = new Vector2D(x, y);
			int[][][] roomLists = new int[][][]
			{
				new int[][]
				{
					new int[]
					{
						9,
						7
					},
					new int[]
					{
						10,
						8
					}
				},
				new int[][]
				{
					new int[]
					{
						9,
						12,
						7
					},
					new int[]
					{
						10,
						12,
						8
					}
				},
				new int[][]
				{
					new int[]
					{
						9,
						12,
						13,
						7
					},
					new int[]
					{
						10,
						12,
						13,
						8
					}
				}
			};
			// Each row's list ends in 7 (row 0) or 8 (row 1); ProAddRoomSelect treats those two
			// ids specially, both for the first-build talk and for skipping the fixed event.
			eventWindow.addRoomList_ = roomLists[clearedCount][y];
			int[][] prices = new int[][]
			{
				new int[]
				{
					3000,
					2000
				},
				new int[]
				{
					3000,
					5000,
					2000
				},
				new int[]
				{
					3000,
					5000,
					10000,
					2000
				}
			};
			eventWindow.addRoomPrice_ = new int[prices[clearedCount].Length];
			for (int j = 0; j < eventWindow.addRoomPrice_.Length; j++)
			{
				eventWindow.addRoomPrice_[j] = prices[clearedCount][j];
			}
			for (int k = 0; k < eventWindow.addRoomPrice_.Length; k++)
			{
				eventWindow.addRoomPrice_[k] += defPrice;
			}
			// Prices double once per completed build, and stateList[18] is raised after each
			// build. With count 1 and defPrice 500 the prices are 3500, 5500 and 2500; after two
			// builds they are 14000, 22000 and 10000.
			for (int l = 0; l < eventWindow.ap_.player.stateList[18]; l++)
			{
				for (int m = 0; m < eventWindow.addRoomPrice_.Length; m++)
				{
					eventWindow.addRoomPrice_[m] += eventWindow.addRoomPrice_[m];
				}
			}
			// Preview of the first choice; ProAddRoomSelect rebuilds it whenever the choice
			// changes.
			eventWindow.addTmpRoom_ = new objects.Room(eventWindow.addRoomList_[0], 0, 0);
			// The fade starts from 255 in step 3 and returns to 255 in step 4.
			eventWindow.addRoomBlackCount_ = 255;
			// Builds 0 to 2 open the chooser. From the fourth build the window starts at the
			// builder talk, and step 3 then fills the last column instead of addRoomPos_.
			if (eventWindow.ap_.player.stateList[18] < 3)
			{
				eventWindow.winExeNum_ = 0;
			}
			else
			{
				eventWindow.winExeNum_ = 2;
				string[] mess = new string[]
				{
					"您好\n\n我们是森野工务店。",
					"感谢您对本社的厚爱\n终于是最后一次增筑工作了。",
					"那么，马上开始工作吧\n请稍等"
				};
				eventWindow.dialog_ = EventWindow.CreateTalkWindow(-1, -2147483648, -2147483648, "森野建设", mess, "");
			}
			return eventWindow;
		}
		/// <summary>
		/// Returns true only on cancel in step 0, which leaves addRoomFlag_ at 1, or when the
		/// closing talk of step 5 ends.
		/// </summary>
		private bool ProAddRoomSelect()
		{
			if (this.winExeNum_ == 0)
			{
				this.gc_.SetSoftLabel("", "返回", null, null);
				if (mySystem.ui.CanvasEx.GetKeyD(this.gc_, Canvas.KEY_CANCEL))
				{
					this.addRoomFlag_ = 1;
					return true;
				}
				// winFocus_[1] selects the row: 0 is the room chooser, where left/right changes
				// the room, and 1 is the bottom button, where OK starts the purchase.
				this.winFocus_[1] = this.FocusPro(this.winFocus_[1], 2, 0);
				if (this.winFocus_[1] == 0)
				{
					int prevFocus = this.winFocus_[0];
					this.winFocus_[0] = this.FocusPro(this.winFocus_[0], this.addRoomList_.Length, 1);
					if (prevFocus != this.winFocus_[0])
					{
						this.addTmpRoom_ = new objects.Room(this.addRoomList_[this.winFocus_[0]], 0, 0);
					}
					if (mySystem.ui.CanvasEx.GetKeyD(this.gc_, Canvas.KEY_OK))
					{
					}
				}
				else if (this.winFocus_[1] == 1 && mySystem.ui.CanvasEx.GetKeyD(this.gc_, Canvas.KEY_OK))
				{
					// Affordability is checked before the confirmation, but the price is taken
					// only when the dialog answers 0 (yes) in step 1.
					if (0L <= this.ap_.player.haveMoney - this.addRoomPrice_[this.winFocus_[0]])
					{
						// Only on the first build, picking id 7 or 8 queues a warning talk at the
						// front of subEvent; firstAddRoomFlag_ keeps it from repeating.
						if (this.ap_.player.stateList[18] == 0 && !this.ap_.firstAddRoomFlag_ && (this.addRoomList_[this.winFocus_[0]] == 7 || this.addRoomList_[this.winFocus_[0]] == 8))
						{
							this.ap_.firstAddRoomFlag_ = true;
							string[] mess = new string[]
							{
								"增筑仓库的话就没法雇佣住手了,可以么"
							};
							this.ap_.subEvent.InsertElementAt(EventWindow.CreateTalkWindow(-1, 8, 5, "落合川山羊", mess, ""), 0);
						}
						this.dialog_ = EventWindow.CreateDialogWindow(-1, main.AppData.roomName[this.addTmpRoom_.roomNameIndex_] + "\n要设置么", 1);
						this.refreshBackImgFlag_ = true;
						this.winExeNum_ = 1;
					}
					else
					{
						this.refreshBackImgFlag_ = true;
						this.ap_.subEvent.InsertElementAt(EventWindow.CreateDialogWindow(-1, "未拥有", 0), 0);
					}
				}
			}
			else if (this.winExeNum_ == 1)
			{
				if (this.dialog_.Process())
				{
					if (this.dialog_.dialogPushState == 0)
					{
						this.ap_.player.haveMoney -= this.addRoomPrice_[this.winFocus_[0]];
						this.winExeNum_ = 2;
						string[] mess = new string[]
						{
							"您好\n\n我们是森野工务店。",
							"这一次能够选择我们为你服务十分高兴",
							"那么，赶紧开始工作吧。\n请稍等"
						};
						this.dialog_ = EventWindow.CreateTalkWindow(-1, -2147483648, -2147483648, "森野建设", mess, "");
						this.refreshBackImgFlag_ = true;
					}
					else
					{
						this.winExeNum_ = 0;
						this.dialog_ = null;
					}
				}
			}
			else if (this.winExeNum_ == 2)
			{
				this.refreshBackImgFlag_ = true;
				if (this.dialog_.Process())
				{
					// BGM drops to half the setting for the construction fade and is restored in
					// step 4.
					this.ap_.sndMana_.SetVolBgm(SoundManager.ToVol(this.ap_.systemSettingInfo_[1] / 2));
					this.winExeNum_ = 3;
					this.dialog_ = null;
				}
			}
			else if (this.winExeNum_ == 3)
			{
				this.refreshBackImgFlag_ = true;
				// The count falls by 25 per frame, so from 255 it takes 17 frames to pass -150.
				// DrawAddRoomSelect clamps negatives to 0, so the last six of those frames draw
				// the same shade.
				this.addRoomBlackCount_ -= 25;
				if (this.addRoomBlackCount_ < -150)
				{
					this.addRoomBlackCount_ = 0;
					this.winExeNum_ = 4;
					// The swap happens while the shade sits at 0. stateList[18] counts builds, and
					// UpdateWall runs after each change.
					if (this.ap_.player.stateList[18] < 3)
					{
						this.ap_.room_[this.addRoomPos_.y][this.addRoomPos_.x] = new objects.Room(this.addRoomList_[this.winFocus_[0]], this.addRoomPos_.x, this.addRoomPos_.y);
					}
					else
					{
						// From the fourth build on, the rightmost column of both rows becomes room
						// 17.
						int lastX = this.ap_.room_[0].Length - 1;
						this.ap_.room_[0][lastX] = new objects.Room(17, lastX, 0);
						this.ap_.room_[1][lastX] = new objects.Room(17, lastX, 1);
					}
					this.ap_.player.stateList[18]++;
					this.ap_.UpdateWall();
					this.addRoomFlag_ = 0;
					this.winExeNum_ = 4;
				}
			}
			else if (this.winExeNum_ == 4)
			{
				this.refreshBackImgFlag_ = true;
				// Fade back up by 25 per frame: from 0 it passes 255 after 11 frames, and then the
				// closing talk opens.
				this.addRoomBlackCount_ += 25;
				if (255 < this.addRoomBlackCount_)
				{
					this.addRoomBlackCount_ = 255;
					this.winExeNum_ = 5;
					string[] mess = new string[]
					{
						"看到了吧，我们干活干得很好。\n\n报酬还请您像往常一样汇款。"
					};
					this.ap_.sndMana_.SetVolBgm(SoundManager.ToVol(this.ap_.systemSettingInfo_[1]));
					this.dialog_ = EventWindow.CreateTalkWindow(-1, -2147483648, -2147483648, "森野建设", mess, "");
					// Fixed event 1 runs only when the room built is not 7 or 8 and
					// CheckExeEvent(1) allows it.
					if (this.addRoomList_[this.winFocus_[0]] != 7 && this.addRoomList_[this.winFocus_[0]] != 8 && this.ap_.CheckExeEvent(1))
					{
						this.ap_.ExeFixedEvent(this.ap_.popUpMessage, 1);
					}
				}
			}
			else if (this.winExeNum_ == 5)
			{
				return this.dialog_.Process();
			}
			return false;
		}
		private void DrawAddRoomSelect(Graphics g)
		{
			if (this.winExeNum_ == 0)
			{
				int width = 236;
				int height = 218;
				main.AppData.DrawWindow(g, -1, string.Concat(new object[]
				{
					"增筑",
					this.winFocus_[0] + 1,
					"/",
					this.addRoomList_.Length
				}), width, height, 1, null, true, true);
				main.AppData.DrawBox(g, 8, 43, height, 129);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.FillString(g, main.AppData.roomName[this.addTmpRoom_.roomNameIndex_], width / 2, 38, GraphicsEx.DEFAULT_COLOR_BLACK, this.winFocus_[1] == 0, GraphicsEx.DEFAULT_CURSOR_COLOR, 2, 4, 1);
				main.AppData.DrawMoveArrow(g, 1, 2, 20, 5, 186);
				if (this.winFocus_[1] != 0)
				{
					// When focus is on the button, a tap on the title band sends 0x100000 with
					// value 0. For type 19 that only moves focus back to the chooser without
					// clicking OK.
					AddTouchListEx(3, 0, 0, 240, 48, 1048576, TouchOption.Create(5).Margin(0, 0, 0, 0));
				}
				AddTouchListEx(1, 0, 0, 120, 48, 65552, TouchOption.Create().Margin(0, 0, 0, 0));
				AddTouchListEx(1, 120, 0, 120, 48, 65554, TouchOption.Create().Margin(0, 0, 0, 0));
				g.SetColor(96, 164, 131);
				GraphicsEx.DrawRectEx(g, 30, 44, 160, 96);
				GraphicsEx.SetClipEx(g, 31, 45, 159, 95);
				// The preview is drawn clipped inside the 160x96 frame, with the offset moved to
				// an anchor inside the window; the old offset is put back afterwards.
				int[] anchorPos = GraphicsEx.GetAnchorPos(220, 109, 0, 0, width, height, 2);
				int[] offSetPos = GraphicsEx.GetOffSetPos();
				GraphicsEx.SetOffsetPos(offSetPos[0] + anchorPos[0], offSetPos[1] + anchorPos[1] - 10);
				this.addTmpRoom_.Draw(g, 0, 0);
				GraphicsEx.DrawImageEx(g, this.ap_.GetFloorSetImg().GetImg(3), 94, 47, 94, 0, 126, 81);
				GraphicsEx.DrawImageEx(g, this.ap_.GetFloorSetImg().GetImg(3), 0, 63, 0, 16, 94, 65);
				this.ap_.DrawOneRoom(g, this.addTmpRoom_, true);
				GraphicsEx.ClearClipEx(g);
				GraphicsEx.SetOffsetPos(offSetPos[0], offSetPos[1]);
				GraphicsEx.AddOffSet(0, -9);
				g.SetColor(16, 95, 255);
				GraphicsEx.DrawStringEx(g, "助手人数", 39, 163);
				GraphicsEx.DrawStringEx(g, "器材场", 117, 163);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				int assistantCount = 0;
				int itemCount = 0;
				int i = 0;
				// Counts the preview room's def-0 and def-2 objects for the two labels.
				while (i < this.addTmpRoom_.obj_.Length)
				{
					if (this.addTmpRoom_.obj_[i].defType == 0)
					{
						assistantCount++;
					}
					if (this.addTmpRoom_.obj_[i].defType == 2)
					{
						itemCount++;
					}
					i++;
				}
				GraphicsEx.DrawAnchorString(g, "" + assistantCount, 102, 163, 4);
				GraphicsEx.DrawAnchorString(g, "" + itemCount, 180, 163, 4);
				GraphicsEx.SetOffsetPos(offSetPos[0], offSetPos[1]);
				g.SetColor(16, 95, 255);
				GraphicsEx.DrawStringEx(g, "费用", 68, 169);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawAnchorString(g, mySystem.ui.CanvasEx.CommaSeparate(this.addRoomPrice_[this.winFocus_[0]]) + "万円", 154, 169, 4);
				// Bottom button id 0x100001 sets winFocus_[1] to 1 and clicks OK in SetTouchValue,
				// so one tap starts the purchase.
				EventWindow.DrawWindowBottom(g, width, height - 14, "增筑", this.winFocus_[1] == 1, 1048577, -1, -1);
			}
			else if (this.winExeNum_ == 1)
			{
				this.dialog_.Draw(g);
			}
			if (this.winExeNum_ == 2 || this.winExeNum_ == 5)
			{
				this.dialog_.Draw(g);
			}
			if (this.winExeNum_ == 3 || this.winExeNum_ == 4)
			{
				// The counter overshoots both ends, so it is clamped to 0..255. The black fill
				// covers the whole game view plus one pixel from origin 0,0, and the origin is
				// restored afterwards.
				int shade = this.addRoomBlackCount_;
				if (shade < 0)
				{
					shade = 0;
				}
				if (255 < shade)
				{
					shade = 255;
				}
				int originX = g.GetOriginX();
				int originY = g.GetOriginY();
				g.SetOrigin(0, 0);
				g.SetColor(0, 0, 0);
				g.SetRenderMode(1, 255, shade);
				GraphicsEx.FillRectEx(g, 0, 0, surface.GameView.GetInstance().GetGameWidth() + 1, surface.GameView.GetInstance().GetGameHeight() + 1);
				g.SetRenderMode(0, 255, 0);
				g.SetOrigin(originX, originY);
			}
		}
		/// <summary>
		/// Lists the assistants not on staff (staff being each Human of def type 1) whose openAssi_
		/// flag is 0, each as a one-element int array. If none are left the window goes to step 3:
		/// ProAddAssistant posts a notice and closes, and DrawAddAssistant draws nothing.
		/// </summary>
		public static EventWindow CreateAddAssistant(int after)
		{
			EventWindow eventWindow = new EventWindow(20, after, 1);
			int[] notHired = new int[eventWindow.ap_.assiData_.Length];
			for (int i = 0; i < notHired.Length; i++)
			{
				notHired[i] = 1;
			}
			for (int j = 0; j < eventWindow.ap_.human_.Size(); j++)
			{
				objects.Human human = (objects.Human)eventWindow.ap_.human_.ElementAt(j);
				if (human.GetDefType() == 1)
				{
					notHired[human.assistantID_] = 0;
				}
			}
			eventWindow.addAssiList_ = new Vector();
			for (int k = 0; k < notHired.Length; k++)
			{
				if (notHired[k] == 1 && eventWindow.ap_.player.openAssi_[k] == 0)
				{
					eventWindow.addAssiList_.AddElement(new int[]
					{
						k
					});
				}
			}
			if (eventWindow.addAssiList_.Size() <= 0)
			{
				eventWindow.winExeNum_ = 3;
			}
			return eventWindow;
		}
	}
}
