/*
 * Runs several event-window flows, each as a Create factory, a Pro step and a Draw step, with
 * winExeNum_ as the stage counter. The plan flow fades out, advances the clock until the plan time
 * runs out, fades back, applies the plan's move script and pages its result messages. The find
 * flow pages discovered items four at a time and then queues assistant and company sub-windows.
 * The serial-event and fan-letter flows drain a queue of child windows held in scrWindow_, drawing
 * and processing only its head. The assistant and award factories prepare the state their own
 * steps read later.
 */
using java.lang;
using java.util;
using bririlin.unity.ui;
using bririlin.unity.util;
using mySystem.lib.counter;
using mySystem.lib.graphics;
using mySystem.ui;
using objects;
using script;
using surface;
using main;

namespace resource
{
	public partial class EventWindow
	{
		/// <summary>
		/// Returns true once the plan window is finished. While any sub-event is queued it does
		/// nothing and returns false, so windows added during the plan (creation start, report) run
		/// first. When highSpeed is true only the clock stage 1 advances. The fade and message
		/// stages wait until a normal call.
		/// </summary>
		private bool ProExePlan(bool highSpeed)
		{
			if (0 < ap_.subEvent.Size())
			{
				return false;
			}
			// Stage 0 fades out. The counter keeps falling past 0 down to below -150, so the drawn
			// value stays clamped at 0 for several calls before the clock starts.
			if (winExeNum_ == 0 && !highSpeed)
			{
				gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
				exePlanBlackCount_ -= 25;
				if (exePlanBlackCount_ < -150)
				{
					exePlanOldMinute_ = ap_.player.stateList[6];
					winExeNum_ = 1;
				}
			}
			else if (winExeNum_ == 1)
			{
				// Stage 1 keeps the clock running one call at a time. exePlanNowMinute_ drives the
				// progress bar in DrawExePlan, and clearing forwardClockFlag when exePlanTime_
				// runs out stops the clock again.
				ap_.player.forwardClockFlag = true;
				exePlanTime_ -= ap_.player.GetForwardHour();
				if (ap_.player.forwardMinuteFlag2_)
				{
					exePlanNowMinute_--;
				}
				if (exePlanTime_ <= 0)
				{
					ap_.player.forwardClockFlag = false;
					winExeNum_ = 2;
				}
			}
			else if (winExeNum_ == 2 && !highSpeed)
			{
				// Stage 2 fades back. Once the counter passes 350, the move script is applied in
				// one pass and each move writes the message at its own index in exePlanStr_.
				exePlanBlackCount_ += 25;
				if (350 < exePlanBlackCount_)
				{
					// 255 is the value at which DrawExePlan stops drawing the overlay.
					exePlanBlackCount_ = 255;
					exePlanStr_ = new string[exePlan_.GetMoveScript().Length];
					for (int k = 0; k < exePlan_.GetMoveScript().Length; k++)
					{
						var move = exePlan_.GetMoveScript()[k];
						switch (move[0])
						{
						case 0:
						{
							int[] totalParam = ap_.player.GetTotalParam();
							// Integer percentage of the total first parameter. For example, 80
							// with move[1] = 25 gives 20. The point value is stored ten times
							// larger (200) and added only when the last message is dismissed.
							int recovered = totalParam[0] * move[1] / 100;
							exePlanAddPoint_[0] = recovered * 10;
							exePlanStr_[k] = "体力 \n" + recovered + "回复了！";
							break;
						}
						case 1:
						{
							int knowledge = CanvasEx.GetRand(gc_, move[1], move[2]);
							exePlanAddPoint_[1] = knowledge;
							exePlanStr_[k] = "知识 \n" + knowledge + "得到了！";
							break;
						}
						case 2:
							// Sub-code 5 raises all four comic parameters. Any other sub-code
							// raises only the parameter it indexes. Each raise is scaled by 100 in
							// param_.
							if (move[1] == 5)
							{
								int rand = CanvasEx.GetRand(gc_, move[2], move[3]);
								for (int l = 0; l < 4; l++)
								{
									exePlanComic_.param_[l] += rand * 100;
								}
								exePlanStr_[k] = "现在的原稿的「能力」\n" + rand + "上升了";
							}
							else
							{
								int randParam = CanvasEx.GetRand(gc_, move[2], move[3]);
								exePlanComic_.param_[move[1]] += randParam * 100;
								exePlanStr_[k] = "现在的原稿「" + Comic.paramNameStr[move[1]] + "」\n" + randParam + "上升了";
							}
							break;
						default:
							if (move[0] == 3)
							{
								// Queues a creation start for the plan's comic and ends the plan
								// at once. Later moves are not applied, no message stage runs, and
								// the points in exePlanAddPoint_ are never added.
								ap_.subEvent.AddElement(CreateCreateStart(-1, exePlanComic_, 2));
								return true;
							}
							if (move[0] != 5)
							{
								if (move[0] == 7)
								{
									ap_.player.serialEventUp_[0] += CanvasEx.GetRand(gc_, move[1], move[2]);
									if (AppData.DEBUG_INFO)
									{
										Log.Info("商品化上升=" + ap_.player.serialEventUp_[0]);
									}
									exePlanStr_[k] = "商品化的可能性\n或许会上升";
								}
								else if (move[0] == 8)
								{
									ap_.player.serialEventUp_[1] += CanvasEx.GetRand(gc_, move[1], move[2]);
									if (AppData.DEBUG_INFO)
									{
										Log.Info("动画化上升=" + ap_.player.serialEventUp_[1]);
									}
									exePlanStr_[k] = "动画化的可能性\n上升了！";
								}
								else if (move[0] == 9)
								{
									ap_.player.serialEventUp_[2] += CanvasEx.GetRand(gc_, move[1], move[2]);
									if (AppData.DEBUG_INFO)
									{
										Log.Info("电影化上升=" + ap_.player.serialEventUp_[2]);
									}
									exePlanStr_[k] = "电影化的可能性\n上升了！";
								}
								else if (move[0] == 10)
								{
									ap_.player.serialEventUp_[3] += CanvasEx.GetRand(gc_, move[1], move[2]);
									if (AppData.DEBUG_INFO)
									{
										Log.Info("好事件发生=" + ap_.player.serialEventUp_[3]);
									}
									exePlanStr_[k] = "我感觉可能会被\n媒体注意到";
								}
								else if (move[0] == 11)
								{
									ap_.player.serialEventUp_[4] += CanvasEx.GetRand(gc_, move[1], move[2]);
									if (AppData.DEBUG_INFO)
									{
										Log.Info("好莱坞上升=" + ap_.player.serialEventUp_[4]);
									}
									exePlanStr_[k] = "在海外的知名度\n也上升了！";
								}
								else if (move[0] == 12)
								{
									// Stores both boost values as given, without randomness.
									ap_.player.createSpeedBoost_[0] = move[1];
									ap_.player.createSpeedBoost_[1] = move[2];
									exePlanStr_[k] = "原稿的创作\n变快了！";
								}
								else if (move[0] == 13 && ap_.player.requestIndex_ != int.MinValue && ap_.player.requestState_[ap_.player.requestIndex_] != 0)
								{
									Publisher publisher = ap_.publishData_[ap_.player.myRoad_][ap_.player.requestIndex_];
									int colSaleRate = ap_.GetColSaleRate(exePlanComic_, publisher);
									int saleRateUp = CanvasEx.GetRand(gc_, move[1], move[2]);
									// A random result of zero or less falls back to move[2], so
									// this move never lowers the sale rate.
									if (saleRateUp <= 0)
									{
										saleRateUp = move[2];
									}
									if (AppData.DEBUG_INFO)
									{
										Log.Info("plan add sale rate=" + saleRateUp);
									}
									exePlanComic_.comicSaleRate_ += saleRateUp;
									exePlanStr_[k] = "杂志的销量\n上升了！";
								}
							}
							break;
						}
					}
					// Prefixes the plan name only to the first message, so the opening page names
					// the plan.
					exePlanStr_[0] = "计划「" + exePlan_.name + "」\n实行…" + exePlanStr_[0];
					exePlanWord_ = new MyString[exePlanStr_.Length];
					for (int m = 0; m < exePlanWord_.Length; m++)
					{
						string[] lines = CanvasEx.Split(exePlanStr_[m], "\n");
						// Each message is split on newlines and turned into a paged MyString, one
						// per move, and stage 3 steps through them in order.
						exePlanWord_[m] = new MyString(CanvasEx.ToStrCustomArray(lines, 4, 12), 16, 4, 0);
					}
					ap_.sndMana_.PlaySe(7);
					winExeNum_ = 3;
				}
			}
			else if (winExeNum_ == 3 && !highSpeed && exePlanTalkFocus_ < exePlanWord_.Length)
			{
				// Stage 3 moves to the next message when the current one reports state 2 after the
				// OK key.
				int talkState = exePlanWord_[exePlanTalkFocus_].Process(false, false, CanvasEx.GetKeyD(gc_, Canvas.KEY_OK));
				if (talkState == 2)
				{
					exePlanTalkFocus_++;
					if (exePlanWord_.Length - 1 < exePlanTalkFocus_)
					{
						// Focus is clamped back to the last message so DrawExePlan can still index
						// exePlanWord_ on the closing call.
						exePlanTalkFocus_ = exePlanWord_.Length - 1;
						int[] totalParam = ap_.player.GetTotalParam();
						// Physical points are capped at ten times the total first parameter. For
						// example, with a total of 80 the cap is 800, whatever exePlanAddPoint_[0]
						// holds.
						ap_.player.physicalPoint_ += exePlanAddPoint_[0];
						if (totalParam[0] * 10 < ap_.player.physicalPoint_)
						{
							ap_.player.physicalPoint_ = totalParam[0] * 10;
						}
						ap_.AddKnowPoint(exePlanAddPoint_[1]);
						// A true result from AddUseNum queues a report naming this plan's ID,
						// which runs before the window's parent continues.
						if (exePlan_.AddUseNum(1))
						{
							ap_.subEvent.AddElement(CreateGeneralReport(-1, 3, new int[]
							{
								exePlan_.ID
							}));
						}
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Draws nothing while sub-events are queued, matching ProExePlan's pause.
		/// </summary>
		private void DrawExePlan(Graphics g)
		{
			if (0 < ap_.subEvent.Size())
			{
				return;
			}
			if (winExeNum_ == 0 || winExeNum_ == 1 || winExeNum_ == 2)
			{
				// The fade counter overshoots in both directions, so it is clamped to 0..255. The
				// overlay and progress box are drawn only while the value is below 255.
				int alpha = exePlanBlackCount_;
				if (alpha < 0)
				{
					alpha = 0;
				}
				if (255 < alpha)
				{
					alpha = 255;
				}
				if (alpha < 255)
				{
					g.SetColor(0, 0, 0);
					g.SetRenderMode(1, 255, alpha);
					int originX = g.GetOriginX();
					int originY = g.GetOriginY();
					// The origin is moved to 0,0 so the fill covers the whole game view, one pixel
					// past each edge. It is restored before the box and text are drawn.
					g.SetOrigin(0, 0);
					GraphicsEx.FillRectEx(g, 0, 0, GameView.GetInstance().GetGameWidth() + 1, GameView.GetInstance().GetGameHeight() + 1);
					GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(152), 0, 0);
					g.SetOrigin(originX, originY);
					GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(14), 111, 122, 130, 114, 15, 17);
					g.SetColor(218, 218, 218);
					GraphicsEx.DrawStringEx(g, "计划实行中", 85, 117);
					int[] anchorPos = GraphicsEx.GetAnchorPos(46, 0, 0, 144, 240, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
					GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(2), anchorPos[0], anchorPos[1], 106, 17, 46, 7);
					// Elapsed share as a percentage, scaled to a 42-pixel bar. For example, 30 of
					// 60 minutes gives 50, then 21 pixels.
					int barWidth = exePlanNowMinute_ * 100 / exePlanAllMinute_;
					barWidth = barWidth * 42 / 100;
					if (barWidth <= 0)
					{
						barWidth = 0;
					}
					// After the plan time runs out the bar is drawn empty.
					if (exePlanTime_ <= 0)
					{
						barWidth = 0;
					}
					GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(2), anchorPos[0] + 2, anchorPos[1] + 2, 106, 24, barWidth, 3);
					g.SetRenderMode(0, 255, 0);
				}
			}
			if (winExeNum_ == 3)
			{
				int width = 230;
				int height = 132;
				AppData.DrawWindow(g, 0, "计划发动", width, height, 1, null, true, true);
				GraphicsEx.DrawImageEx(g, ap_.GetFloorSetImg().GetImg(5), 26, 40, 0, 0, 18, 33);
				Human.DrawHuman(g, 8, 0, ap_.player.headID_, ap_.player.bodyID_, 6, 54);
				GraphicsEx.DrawImageEx(g, ap_.GetFloorSetImg().GetImg(13), 21, 50, 1, 7, 51, 38);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				exePlanWord_[exePlanTalkFocus_].DrawString(g, 80, 56, 1);
				// The bottom control gets true only on the last message once that message's state_
				// is 1.
				DrawWindowBottom(g, width, height - 14, "了解", exePlanTalkFocus_ == exePlanWord_.Length - 1 && exePlanWord_[exePlanTalkFocus_].state_ == 1);
			}
		}

		/// <summary>
		/// Each v entry is an int[] whose first value indexes findData_. Negative indexes are
		/// skipped. The finds from every script are then sorted into three lists.
		/// </summary>
		public static EventWindow CreateNewFind(int after, Vector v)
		{
			EventWindow eventWindow = new EventWindow(TYPE_NEW_FIND, after, 1);
			eventWindow.newFindList_ = new Vector();
			Vector findLists = new Vector();
			for (int i = 0; i < v.Size(); i++)
			{
				int[] entry = (int[])v.ElementAt(i);
				if (0 <= entry[0])
				{
					findLists.AddElement(eventWindow.ap_.findData_[entry[0]].ExeScript());
				}
			}
			eventWindow.newFindAssi_ = new Vector();
			eventWindow.newFindCompany_ = new Vector();
			for (int j = 0; j < findLists.Size(); j++)
			{
				Vector findList = (Vector)findLists.ElementAt(j);
				for (int k = 0; k < findList.Size(); k++)
				{
					var find = (int[])findList.ElementAt(k);
					// Kind 9 goes to the assistant list and kind 5 to the company list, each
					// stored as a one-element array. These two kinds never enter newFindList_
					// here.
					if (find[0] == 9)
					{
						eventWindow.newFindAssi_.AddElement(new[]
						{
							find[1]
						});
					}
					else if (find[0] == 5)
					{
						eventWindow.newFindCompany_.AddElement(new[]
						{
							find[1]
						});
					}
					else
					{
						// Inserting at the front reverses the order. ProNewFind and DrawNewFind
						// read from the end, so items still appear in script order.
						eventWindow.newFindList_.InsertElementAt(find, 0);
					}
				}
			}
			// With nothing to list, stage 0 skips the find page and only queues the assistant and
			// company windows.
			if (eventWindow.newFindList_.Size() <= 0)
			{
				eventWindow.winExeNum_ = 0;
			}
			else
			{
				eventWindow.winExeNum_ = 1;
			}
			return eventWindow;
		}

		private bool ProNewFind()
		{
			if (winExeNum_ == 0)
			{
				// The assistant window is queued before the company window, so it runs first.
				if (0 < newFindAssi_.Size())
				{
					ap_.subEvent.AddElement(CreateFindAssi(-1, newFindAssi_));
				}
				if (0 < newFindCompany_.Size())
				{
					ap_.subEvent.AddElement(CreateFindCompany(-1, newFindCompany_));
				}
				return true;
			}
			if (winExeNum_ == 1)
			{
				gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
				if (newFindAnimCount_ == 0)
				{
					ap_.sndMana_.PlaySe(7);
				}
				// The reveal grows 4 per call up to 87, the clip height DrawNewFind uses. The
				// sound plays when each page starts from 0.
				newFindAnimCount_ += 4;
				if (87 <= newFindAnimCount_)
				{
					newFindAnimCount_ = 87;
					if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK))
					{
						// OK removes the page just shown, up to four items from the end. For
						// example, 6 finds give a page of 4 and then a page of 2.
						for (int i = 0; i < 4; i++)
						{
							if (0 < newFindList_.Size())
							{
								newFindList_.RemoveElementAt(newFindList_.Size() - 1);
							}
						}
						if (0 < newFindList_.Size())
						{
							// Resetting the count restarts the reveal and the sound for the next
							// page.
							newFindAnimCount_ = 0;
						}
						else
						{
							if (0 < newFindAssi_.Size())
							{
								ap_.subEvent.AddElement(CreateFindAssi(-1, newFindAssi_));
							}
							if (0 < newFindCompany_.Size())
							{
								ap_.subEvent.AddElement(CreateFindCompany(-1, newFindCompany_));
							}
							return true;
						}
					}
				}
			}
			return false;
		}

		private void DrawNewFind(Graphics g)
		{
			if (winExeNum_ == 0)
			{
				return;
			}
			int width = 230;
			int height = 132;
			AppData.DrawWindow(g, 0, "新发现", width, height, 1, null, true, false);
			blinkCount_.BlinkCount();
			// The clip height follows the reveal count, so rows are uncovered from the top as the
			// count grows.
			GraphicsEx.SetClipEx(g, 43, 29, 152, newFindAnimCount_);
			int row = 0;
			int[] offSetPos = GraphicsEx.GetOffSetPos();
			for (int i = 0; i < 4; i++)
			{
				if (i < newFindList_.Size())
				{
					// Rows are read from the end of the list, which holds the earliest items
					// because of the front insertion in CreateNewFind.
					int[] find = (int[])newFindList_.ElementAt(newFindList_.Size() - 1 - i);
					string name = string.Empty;
					if (find[0] == 3)
					{
						name = ap_.problemData_[find[1]].name;
					}
					if (find[0] == 4)
					{
						name = ap_.planData_[find[1]].name;
					}
					if (find[0] == 5)
					{
						name = ap_.publishData_[ap_.player.myRoad_][find[1]].name;
					}
					if (find[0] == 6)
					{
						name = ap_.comSetting_[ap_.player.myRoad_].settingName[find[1]];
					}
					if (find[0] == 7)
					{
						name = ap_.comTheme_[find[1]].name;
					}
					if (find[0] == 8)
					{
						name = ap_.comStage_[find[1]].name;
					}
					if (find[0] == 9)
					{
						name = ap_.assiData_[find[1]].name;
					}
					if (find[0] == 10)
					{
						name = ap_.goOutData_[find[1]].name_;
					}
					// A short page is centred vertically. The offset is 46 - 11n for n items, so 2
					// items shift down by 24. It is reset after each row from the saved offset.
					if (newFindList_.Size() < 4)
					{
						int offsetY = height / 2 - newFindList_.Size() * 12 - 12 - 6 - 2 + newFindList_.Size() * 1;
						GraphicsEx.AddOffSet(0, offsetY);
					}
					g.SetColor(26, 121, 236);
					string str = string.Empty;
					// Kind 3 picks its label from the problem's attribute, "购物" for 1 and "修行"
					// otherwise. Other kinds take the label indexed by kind in
					// FindData.commandListStr.
					if (find[0] == 3)
					{
						if (ap_.problemData_[find[1]].attribute == 1)
						{
							str = "购物";
						}
						else
						{
							str = "修行";
						}
					}
					else
					{
						str = FindData.commandListStr[find[0]];
					}
					GraphicsEx.DrawStringEx(g, str + "「", 49, 33 + row * 16);
					int labelWidth = g.GetFont(null).StringWidth(str + "「");
					g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
					// Each row is the coloured label with an opening bracket, then the black name
					// 5 pixels later, then the closing bracket another 5 pixels past the name.
					GraphicsEx.DrawStringEx(g, name, 49 + labelWidth + 5, 33 + row * 16);
					int nameWidth = g.GetFont(null).StringWidth(name);
					g.SetColor(26, 121, 236);
					GraphicsEx.DrawStringEx(g, "」", 49 + labelWidth + nameWidth + 5 + 5, 33 + row * 16);
					row++;
					GraphicsEx.SetOffsetPos(offSetPos[0], offSetPos[1]);
				}
			}
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawStringEx(g, "发现了", 55, 110);
			if (blinkCount_.GetFlag())
			{
				GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(1), 186, 109, 86, 21, 7, 5);
			}
			GraphicsEx.ClearClipEx(g);
			// The player figure is drawn under its own clip, set after the list clip is cleared.
			GraphicsEx.SetClipEx(g, 12, 86, 26, 29);
			Human.DrawHuman(g, 0, ap_.player.headID_, ap_.player.bodyID_, 12, 104);
			GraphicsEx.ClearClipEx(g);
			if (blinkCount_.GetFlag())
			{
				DrawMark(g, 19, 76, 3);
			}
			AddTouchListEx(2, 0, 0, 0, 0, 0, null);
		}

		public static EventWindow CreateSerialEvent(int after, SerialEvent ev, Comic com, Publisher pub)
		{
			EventWindow eventWindow = new EventWindow(TYPE_SERIAL_EVENT, after, 1);
			eventWindow.seEvent_ = ev;
			eventWindow.seCom_ = com;
			eventWindow.sePub_ = pub;
			// With an evasion condition the window runs the script windows first (stage 0), or
			// goes straight to the evasion moves (stage 1) when there are none. Otherwise it
			// applies the normal moves (stage 2).
			if (SerialEvent.TermAnalysis(ev.scrWindow_, ev.evasionTermScr_, ev.evasionRepParam_, com, pub))
			{
				eventWindow.evasionFlag_ = true;
				if (0 < ev.scrWindow_.Size())
				{
					eventWindow.winExeNum_ = 0;
				}
				else
				{
					eventWindow.winExeNum_ = 1;
				}
			}
			else
			{
				eventWindow.winExeNum_ = 2;
			}
			// The flag leaves the factory false in every case. Within stage 0 it becomes true only
			// when a dialog is answered with a nonzero push state.
			eventWindow.evasionFlag_ = false;
			return eventWindow;
		}

		private bool ProSerialEvent()
		{
			if (winExeNum_ == 0)
			{
				if (0 < seEvent_.scrWindow_.Size())
				{
					// Only the head window is processed. It is removed once its Process returns
					// true, and a dialog's answer chooses between the evasion and normal branches.
					EventWindow eventWindow = (EventWindow)seEvent_.scrWindow_.ElementAt(0);
					if (eventWindow.Process())
					{
						if (eventWindow.GetWindowType() == TYPE_DIALOG)
						{
							if (eventWindow.dialogPushState == 0)
							{
								evasionFlag_ = false;
							}
							else
							{
								evasionFlag_ = true;
							}
						}
						refreshBackImgFlag_ = true;
						seEvent_.scrWindow_.RemoveElement(eventWindow);
					}
				}
				else if (evasionFlag_)
				{
					winExeNum_ = 1;
				}
				else
				{
					winExeNum_ = 2;
				}
			}
			else if (winExeNum_ == 1)
			{
				SerialEvent.MoveAnalysis(seEvent_.scrWindow_, seEvent_.evasionMoveScr_, seEvent_.evasionMoveRepParam_, seCom_, sePub_, true);
				winExeNum_ = 3;
			}
			else if (winExeNum_ == 2)
			{
				SerialEvent.MoveAnalysis(seEvent_.scrWindow_, seEvent_.moveScr_, seEvent_.moveRepParam_, seCom_, sePub_, false);
				// For attribute_ 0 the comic's flag for this event is cleared after the normal
				// moves are applied.
				if (seEvent_.attribute_ == 0)
				{
					seCom_.serialEventFlag_[seEvent_.ID_] = 0;
				}
				winExeNum_ = 3;
			}
			else if (winExeNum_ == 3)
			{
				// Stage 3 drains whatever windows remain in scrWindow_ and finishes once it is
				// empty.
				if (0 < seEvent_.scrWindow_.Size())
				{
					EventWindow eventWindow = (EventWindow)seEvent_.scrWindow_.ElementAt(0);
					if (eventWindow.Process())
					{
						refreshBackImgFlag_ = true;
						seEvent_.scrWindow_.RemoveElement(eventWindow);
					}
				}
				else
				{
					return true;
				}
			}
			return false;
		}

		private void DrawSerialEvent(Graphics g)
		{
			// Only the head window is drawn, and only in the two stages that process windows.
			if (winExeNum_ == 0 || winExeNum_ == 3)
			{
				if (0 < seEvent_.scrWindow_.Size())
				{
					EventWindow eventWindow = (EventWindow)seEvent_.scrWindow_.ElementAt(0);
					eventWindow.Draw(g);
				}
			}
		}

		public static EventWindow CreateFanLetterEvent(int after, FanLetterEvent ev, Comic com, Publisher pub)
		{
			// The window starts at stage 1, so the bonus runs on the first step and the windows
			// are drained afterwards.
			return new EventWindow(TYPE_FANLETTER_EVENT, after, 1)
			{
				fanletterEvent_ = ev,
				seCom_ = com,
				sePub_ = pub,
				winExeNum_ = 1
			};
		}

		private bool ProFanLetterEvent()
		{
			if (winExeNum_ == 0)
			{
				if (0 < fanletterEvent_.scrWindow_.Size())
				{
					EventWindow eventWindow = (EventWindow)fanletterEvent_.scrWindow_.ElementAt(0);
					if (eventWindow.Process())
					{
						refreshBackImgFlag_ = true;
						fanletterEvent_.scrWindow_.RemoveElement(eventWindow);
					}
				}
				else
				{
					winExeNum_ = 1;
				}
			}
			else if (winExeNum_ == 1)
			{
				// The bonus runs exactly once, because the stage advances straight after it.
				fanletterEvent_.ExecuteBonus();
				winExeNum_ = 2;
			}
			else if (winExeNum_ == 2)
			{
				if (0 < fanletterEvent_.scrWindow_.Size())
				{
					EventWindow eventWindow = (EventWindow)fanletterEvent_.scrWindow_.ElementAt(0);
					if (eventWindow.Process())
					{
						refreshBackImgFlag_ = true;
						fanletterEvent_.scrWindow_.RemoveElement(eventWindow);
					}
				}
				else
				{
					return true;
				}
			}
			return false;
		}

		private void DrawFanLetterEvent(Graphics g)
		{
			if (winExeNum_ == 0 || winExeNum_ == 2)
			{
				if (0 < fanletterEvent_.scrWindow_.Size())
				{
					EventWindow eventWindow = (EventWindow)fanletterEvent_.scrWindow_.ElementAt(0);
					eventWindow.Draw(g);
				}
			}
		}

		public static EventWindow CreateFindAssi(int after, Vector v)
		{
			EventWindow eventWindow = new EventWindow(TYPE_FIND_ASSI, after, 1);
			// The dialog reports how many entries v holds, and the same vector becomes the list
			// browsed in stage 1.
			eventWindow.dialog_ = CreateTalkWindow(-1, eventWindow.ap_.player.headID_, eventWindow.ap_.player.bodyID_, eventWindow.ap_.player.GetFullName(), new[]
			{
				"候补助手\n" + v.Size() + "人认识了"
			}, "\t");
			eventWindow.findAssiList_ = v;
			return eventWindow;
		}

		private bool ProFindAssi()
		{
			if (winExeNum_ == 0)
			{
				if (dialog_.Process())
				{
					ap_.sndMana_.PlaySe(7);
					refreshBackImgFlag_ = true;
					winExeNum_ = 1;
					// The dialog is dropped after it finishes, and stage 1 no longer uses it.
					dialog_ = null;
				}
			}
			else if (winExeNum_ == 1)
			{
				winFocus_[0] = FocusPro(winFocus_[0], findAssiList_.Size(), 1);
				gc_.SetSoftLabel(string.Empty, "返回了", null, null);
				if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK) || CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL))
				{
					// When no room has attribute_ 4 and fixed event 43 may run, that event runs as
					// the list closes.
					bool hasAssistantRoom = false;
					for (int i = 0; i < ap_.room_.Length; i++)
					{
						for (int j = 0; j < ap_.room_[i].Length; j++)
						{
							if (ap_.room_[i][j].attribute_ == 4)
							{
								hasAssistantRoom = true;
							}
						}
					}
					if (!hasAssistantRoom && ap_.CheckExeEvent(43))
					{
						ap_.ExeFixedEvent(43);
					}
					return true;
				}
			}
			return false;
		}

		private void DrawFindAssi(Graphics g)
		{
			if (winExeNum_ == 0)
			{
				dialog_.Draw(g);
			}
			else if (winExeNum_ == 1)
			{
				// Each list entry is an int[] whose first value is the assistant ID shown for the
				// focused entry.
				int assistantId = ((int[])findAssiList_.ElementAt(winFocus_[0]))[0];
				DrawAssistantPage(g, 3, assistantId, findAssiList_.Size(), winFocus_[0]);
			}
		}

		public static EventWindow CreateWinning(int after, bool type, Comic com, Publisher pub)
		{
			EventWindow eventWindow = new EventWindow(TYPE_WINNING, after, 1);
			eventWindow.winningList_ = new Vector();
			eventWindow.winCom_ = com;
			eventWindow.winPub_ = pub;
			// Fixed candidates come first, each paired with its age, and the player is appended
			// last with stateList[15]. That order makes the last index the player.
			for (int i = 0; i < Publisher.winningManStrList_.Length; i++)
			{
				eventWindow.winningList_.AddElement(new object[]
				{
					JString.New(Publisher.winningManStrList_[i]),
					new JInteger(Publisher.winningManAgeList_[i])
				});
			}
			eventWindow.winningList_.AddElement(new object[]
			{
				JString.New(eventWindow.ap_.player.GetFullName()),
				new JInteger(eventWindow.ap_.player.stateList[15])
			});
			eventWindow.winBlinkCount_.SetInterval(4);
			eventWindow.winningStr_ = "这次的获奖者……………";
			eventWindow.winningStrCount_ = new Counter(0);
			eventWindow.winningBlackCount_ = 255;
			string winnerName = string.Empty;
			if (type)
			{
				// When type is true the player wins. Otherwise GetRandInt is given the count of
				// fixed candidates, and the winner's name is read from winningManStrList_ at the
				// drawn index.
				eventWindow.winningIndex_ = eventWindow.winningList_.Size() - 1;
				winnerName = eventWindow.ap_.player.GetFullName();
			}
			else
			{
				eventWindow.winningIndex_ = CanvasEx.GetRandInt(eventWindow.gc_, eventWindow.winningList_.Size() - 1);
				winnerName = Publisher.winningManStrList_[eventWindow.winningIndex_];
			}
			string[] msg = new[]
			{
				winnerName + "得奖了！\n恭喜！"
			};
			// The win message is split on newlines and paged the same way as the plan messages.
			eventWindow.winningWord_ = new MyString(CanvasEx.ToStrCustomArray(CanvasEx.Split(msg[0], "\n"), 4, 14), 16, 4, 0);
			eventWindow.winningWordEndCnt_ = new Counter(6);
			eventWindow.winningBgmFlag_ = false;
			eventWindow.winningRollFlag_ = false;
			return eventWindow;
		}
	}
}
