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
		private void DrawProblem(Graphics g)
		{
			if (this.winExeNum_ == 0 || this.winExeNum_ == 1)
			{
				int num = 236;
				int num2 = 218;
				main.AppData.DrawWindow(g, -1, "行动" + (this.winFocus_[0] + 1) + "/" + 2, num, num2, 0, null, true, false);
				main.AppData.DrawBox(g, 8, 43, num2, 130);
				string[] array = new string[]
				{
					"修行",
					"购物"
				};
				if (this.winFocus_[0] == 1)
				{
					GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(136), 8, 24, 0, 0, 72, 22);
					g.SetColor(GraphicsEx.DEFAULT_COLOR_WHITE);
					GraphicsEx.DrawStringEx(g, array[0], 21, 40);
					GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(136), 80, 24, 72, 0, 72, 22);
					g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
					GraphicsEx.DrawStringEx(g, array[1], 98, 40);
				}
				else
				{
					GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(136), 8, 24, 72, 0, 72, 22);
					g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
					GraphicsEx.DrawStringEx(g, array[0], 21, 40);
					GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(136), 80, 24, 0, 0, 72, 22);
					g.SetColor(GraphicsEx.DEFAULT_COLOR_WHITE);
					GraphicsEx.DrawStringEx(g, array[1], 98, 40);
				}
				GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(137), 152, 24);
				GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(68), 160, 25, 0, 0, 19, 20);
				main.AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), "" + this.ap_.player.stateList[13], 218, 29, 1, 80, 8, 12, 0, 4);
				main.AppData.DrawMoveArrow(g, 1, 2, 10, 32, 130);
				AddTouchListEx(1, 10, 16, 72, 32, 65552, TouchOption.Create().Margin(0, 0, 0, 0));
				AddTouchListEx(1, 82, 16, 72, 32, 65554, TouchOption.Create().Margin(0, 0, 0, 0));
				int num3 = this.problemList_[this.winFocus_[0]].Size();
				int num5 = num3;
				int num6 = 3;
				if (num5 - 2 <= 0)
				{
					num5 = 0;
					num6 = 1;
				}
				AddTouchListEx(12, 226, 46, 3, 160, 1114112, TouchOption.Create(num5, num6));
				if (0 < this.problemList_[this.winFocus_[0]].Size())
				{
					int num7 = 0;
					int num8 = -1;
					int num9 = -1;
					script.ProblemData problemData = null;
					for (int i = this.problemWorkFocus_[this.winFocus_[0]]; i < this.problemWorkFocus_[this.winFocus_[0]] + 3; i++)
					{
						if (i < this.problemList_[this.winFocus_[0]].Size())
						{
							int num10 = (this.problemWorkFocus_[this.winFocus_[0]] + num7 == this.problemFocus_[this.winFocus_[0]]) ? 1 : 0;
							GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(131), 30, 47 + num7 * 40, 0, 40 * num10, 180, 40);
							script.ProblemData problemData2 = (script.ProblemData)this.problemList_[this.winFocus_[0]].ElementAt(i);
							GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(28), 41, 54 + num7 * 40, problemData2.u_ * 24, problemData2.v_ * 24, 24, 24);
							if (this.ap_.problemFirstFlag_[problemData2.ID] == 0)
							{
								GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(40), 23, 53 + num7 * 40);
							}
							AddTouchListEx(3, 30, 47 + num7 * 40, 180, 40, 1441792 | i, TouchOption.Create(16).Margin(0, 0, 0, 0));
							if (num10 == 1)
							{
								problemData = problemData2;
							}
							for (int j = 0; j < problemData2.GetMoveScript().Length; j++)
							{
								int[] array2 = problemData2.GetMoveScript()[j];
								if (array2[0] == 5 || array2[0] == 6)
								{
									int num11 = -1;
									if (array2[0] == 5)
									{
										num11 = 2;
									}
									if (array2[0] == 6)
									{
										num11 = 4;
									}
									int num12 = this.ap_.player.itemList[num11][array2[1]][0];
									Vector roomAllObj = this.ap_.GetRoomAllObj();
									for (int k = 0; k < roomAllObj.Size(); k++)
									{
										objects.RoomObject roomObject = (objects.RoomObject)roomAllObj.ElementAt(k);
										if (roomObject.defType == num11 && roomObject.objType_ == array2[1])
										{
											num12++;
										}
									}
									g.SetColor(137, 150, 130);
									if (num12 <= 0)
									{
										GraphicsEx.DrawStringEx(g, "未拥有", 77, 78 + num7 * 40);
									}
									else
									{
										GraphicsEx.DrawStringEx(g, num12 + "个拥有", 77, 78 + num7 * 40);
									}
									if (num10 == 1)
									{
										num8 = num11;
										num9 = array2[1];
									}
								}
							}
							bool flag = true;
							for (int l = 0; l < problemData2.GetTermScript().Length; l++)
							{
								int[] array3 = problemData2.GetTermScript()[l];
								if (array3[0] == 1)
								{
									if (array3[1] <= this.ap_.player.haveMoney)
									{
										g.SetColor(71, 109, 236);
									}
									else
									{
										g.SetColor(GraphicsEx.DEFAULT_COLOR_RED);
										flag = false;
									}
									GraphicsEx.DrawAnchorString(g, mySystem.ui.CanvasEx.CommaSeparate(array3[1]) + "万円", 200, 78 + num7 * 40, 4);
								}
								if (array3[0] == 3)
								{
									int num13 = 80;
									if (array3[1] > this.ap_.player.physicalPoint_ / 10)
									{
										num13 = 67;
										flag = false;
									}
									GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(2), 160, 48 + num7 * 40, 194, 163, 15, 16);
									main.AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), "" + array3[1], 200, 51 + num7 * 40, 1, num13, 8, 12, 0, 4);
								}
								if (array3[0] == 2)
								{
									int num14 = 80;
									if (array3[1] > this.ap_.player.stateList[8])
									{
										num14 = 67;
										flag = false;
									}
									GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(2), 160, 48 + num7 * 40, 194, 179, 15, 16);
									main.AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), "" + array3[1], 200, 51 + num7 * 40, 1, num14, 8, 12, 0, 4);
								}
								if (array3[0] == 4)
								{
									if (this.ap_.player.stateList[13] < array3[1])
									{
										GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(68), 150, 64 + num7 * 40, 0, 20, 19, 20);
										GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(68), 186, 64 + num7 * 40, 19, 20, 31, 20);
										main.AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), "" + array3[1], 184, 67 + num7 * 40, 1, 93, 8, 12, 0, 4);
										g.SetColor(GraphicsEx.DEFAULT_COLOR_GRAY);
										flag = false;
									}
									else
									{
										GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(68), 150, 64 + num7 * 40, 0, 0, 19, 20);
										GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(68), 186, 64 + num7 * 40, 19, 0, 31, 20);
										main.AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), "" + array3[1], 184, 67 + num7 * 40, 1, 80, 8, 12, 0, 4);
									}
								}
							}
							if (flag)
							{
								g.SetColor(15, 55, 4);
							}
							else
							{
								g.SetColor(GraphicsEx.DEFAULT_COLOR_RED);
							}
							GraphicsEx.DrawStringEx(g, problemData2.name, 76, 62 + num7 * 40 + 1);
							num7++;
						}
					}
					GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(138), 9, 170);
					for (int m = 0; m < 3; m++)
					{
						for (int n = 0; n < 2; n++)
						{
							int num15 = m * 2 + n;
							g.SetColor(59, 112, 112);
							GraphicsEx.DrawStringEx(g, Player.skillStrList[num15], 16 + m * 71, 170 + n * 19 + 15);
						}
					}
					if (this.winFocus_[0] == 1 && num8 != -1 && num9 != -1)
					{
						int[] param = this.ap_.objData_[num8][num9].GetParam();
						for (int num16 = 0; num16 < 3; num16++)
						{
							for (int num17 = 0; num17 < 2; num17++)
							{
								int num18 = num16 * 2 + num17;
								if (param[num18] >= 0)
								{
									main.AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), ((param[num18] > 0) ? ":" : "") + param[num18], 78 + num16 * 71, 170 + num17 * 19 + 4, 1, 80, 8, 12, 0, 4);
								}
								else
								{
									main.AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), ":" + param[num18], 78 + num16 * 71, 170 + num17 * 19 + 4, 1, 67, 8, 12, 0, 4);
								}
							}
						}
					}
					if (this.winFocus_[0] == 0 && problemData != null)
					{
						int[][] moveScript = problemData.GetMoveScript();
						for (int num19 = 0; num19 < moveScript.Length; num19++)
						{
							int[][] array4;
							if (moveScript[num19][0] == 4)
							{
								array4 = new int[][]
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
								this.ap_.GetDataList(moveScript[num19][1]);
								array4 = this.ap_.growUpParam_;
							}
							for (int num20 = 0; num20 < array4.Length; num20++)
							{
								if (array4[num20] != null)
								{
									int[] array5 = array4[num20];
									if (array5.Length > 1 && array5[1] > 0)
									{
										int num21 = array5[0] / 2;
										int num22 = array5[0] % 2;
										main.AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), "::", 78 + num21 * 71, 170 + num22 * 19 + 4, 1, 80, 8, 12, 0, 4);
									}
								}
							}
						}
					}
				}
				else
				{
					g.SetColor(121, 121, 121);
					GraphicsEx.DrawAnchorString(g, "没有能买的", num / 2, 70, 2);
				}
			}
			if (this.winExeNum_ == 1)
			{
				this.ResetTouchList();
				if (this.problemTransPoint_ > 0)
				{
					int num23 = Graph.Easing(0, -8, 6, this.problemTransCount_, 100);
					int num24 = Graph.Easing(0, 255, 6, this.problemTransCount_, 100);
					g.SetRenderMode(1, num24, 255 - num24);
					main.AppData.DrawNumImage(g, this.ap_.commonImg.GetImg(1), "" + -this.problemTransPoint_, 218, 25 + num23, 1, 67, 8, 12, 0, 4);
					int length = this.problemTransPoint_.ToString().Length;
					GraphicsEx.DrawImageEx(g, this.ap_.commonImg.GetImg(1), 208 - length * 8, 29 + num23, 81, 71, 8, 4);
					g.SetRenderMode();
				}
			}
			if ((this.winExeNum_ == 3 || this.winExeNum_ == 4 || this.winExeNum_ == 5) && this.dialog_ != null)
			{
				this.dialog_.Draw(g);
			}
		}
		public static EventWindow CreateAddRoomSelect(int after, int x, int y, int defPrice)
		{
			EventWindow eventWindow = new EventWindow(19, after, 2);
			int num = 0;
			for (int i = 0; i < eventWindow.ap_.systemGameModeClearFlag_.Length; i++)
			{
				if (eventWindow.ap_.systemGameModeClearFlag_[i] == 0)
				{
					num++;
					if (2 <= num)
					{
						num = 2;
					}
				}
			}
			eventWindow.addRoomPos_ = new Vector2D(x, y);
			int[][][] array = new int[][][]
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
			eventWindow.addRoomList_ = array[num][y];
			int[][] array2 = new int[][]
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
			eventWindow.addRoomPrice_ = new int[array2[num].Length];
			for (int j = 0; j < eventWindow.addRoomPrice_.Length; j++)
			{
				eventWindow.addRoomPrice_[j] = array2[num][j];
			}
			for (int k = 0; k < eventWindow.addRoomPrice_.Length; k++)
			{
				eventWindow.addRoomPrice_[k] += defPrice;
			}
			for (int l = 0; l < eventWindow.ap_.player.stateList[18]; l++)
			{
				for (int m = 0; m < eventWindow.addRoomPrice_.Length; m++)
				{
					eventWindow.addRoomPrice_[m] += eventWindow.addRoomPrice_[m];
				}
			}
			eventWindow.addTmpRoom_ = new objects.Room(eventWindow.addRoomList_[0], 0, 0);
			eventWindow.addRoomBlackCount_ = 255;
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
		private bool ProAddRoomSelect()
		{
			if (this.winExeNum_ == 0)
			{
				this.gc_.SetSoftLabel("", "返回", null, null);
				if (mySystem.ui.CanvasEx.GetKeyD(this.gc_, 4194304))
				{
					this.addRoomFlag_ = 1;
					return true;
				}
				this.winFocus_[1] = this.FocusPro(this.winFocus_[1], 2, 0);
				if (this.winFocus_[1] == 0)
				{
					int num = this.winFocus_[0];
					this.winFocus_[0] = this.FocusPro(this.winFocus_[0], this.addRoomList_.Length, 1);
					if (num != this.winFocus_[0])
					{
						this.addTmpRoom_ = new objects.Room(this.addRoomList_[this.winFocus_[0]], 0, 0);
					}
					if (mySystem.ui.CanvasEx.GetKeyD(this.gc_, 1048576))
					{
					}
				}
				else if (this.winFocus_[1] == 1 && mySystem.ui.CanvasEx.GetKeyD(this.gc_, 1048576))
				{
					if (0L <= this.ap_.player.haveMoney - (long)this.addRoomPrice_[this.winFocus_[0]])
					{
						if (this.ap_.player.stateList[18] == 0 && !this.ap_.firstAddRoomFlag_ && (this.addRoomList_[this.winFocus_[0]] == 7 || this.addRoomList_[this.winFocus_[0]] == 8))
						{
							this.ap_.firstAddRoomFlag_ = true;
							string[] array = new string[]
							{
								"增筑仓库的话就没法雇佣住手了,可以么"
							};
							this.ap_.subEvent.InsertElementAt(EventWindow.CreateTalkWindow(-1, 8, 5, "落合川山羊", array, ""), 0);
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
						this.ap_.player.haveMoney -= (long)this.addRoomPrice_[this.winFocus_[0]];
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
					this.ap_.sndMana_.SetVolBgm(SoundManager.ToVol(this.ap_.systemSettingInfo_[1] / 2));
					this.winExeNum_ = 3;
					this.dialog_ = null;
				}
			}
			else if (this.winExeNum_ == 3)
			{
				this.refreshBackImgFlag_ = true;
				this.addRoomBlackCount_ -= 25;
				if (this.addRoomBlackCount_ < -150)
				{
					this.addRoomBlackCount_ = 0;
					this.winExeNum_ = 4;
					if (this.ap_.player.stateList[18] < 3)
					{
						this.ap_.room_[this.addRoomPos_.y][this.addRoomPos_.x] = new objects.Room(this.addRoomList_[this.winFocus_[0]], this.addRoomPos_.x, this.addRoomPos_.y);
					}
					else
					{
						int num2 = this.ap_.room_[0].Length - 1;
						this.ap_.room_[0][num2] = new objects.Room(17, num2, 0);
						this.ap_.room_[1][num2] = new objects.Room(17, num2, 1);
					}
					this.ap_.player.stateList[18]++;
					this.ap_.UpdataWall();
					this.addRoomFlag_ = 0;
					this.winExeNum_ = 4;
				}
			}
			else if (this.winExeNum_ == 4)
			{
				this.refreshBackImgFlag_ = true;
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
					if (this.addRoomList_[this.winFocus_[0]] != 7 && this.addRoomList_[this.winFocus_[0]] != 8 && this.ap_.CheckExeEvent(1))
					{
						this.ap_.ExeFixedEvent(this.ap_.popUpMessasge, 1);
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
				int num = 236;
				int num2 = 218;
				main.AppData.DrawWindow(g, -1, string.Concat(new object[]
				{
					"增筑",
					this.winFocus_[0] + 1,
					"/",
					this.addRoomList_.Length
				}), num, num2, 1, null, true, true);
				main.AppData.DrawBox(g, 8, 43, num2, 129);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.FillString(g, main.AppData.roomName[this.addTmpRoom_.roomNameIndex_], num / 2, 38, GraphicsEx.DEFAULT_COLOR_BLACK, this.winFocus_[1] == 0, GraphicsEx.DEFAULT_CURSOR_COLOR, 2, 4, 1);
				main.AppData.DrawMoveArrow(g, 1, 2, 20, 5, 186);
				if (this.winFocus_[1] != 0)
				{
					AddTouchListEx(3, 0, 0, 240, 48, 1048576, TouchOption.Create(5).Margin(0, 0, 0, 0));
				}
				AddTouchListEx(1, 0, 0, 120, 48, 65552, TouchOption.Create().Margin(0, 0, 0, 0));
				AddTouchListEx(1, 120, 0, 120, 48, 65554, TouchOption.Create().Margin(0, 0, 0, 0));
				g.SetColor(96, 164, 131);
				GraphicsEx.DrawRectEx(g, 30, 44, 160, 96);
				GraphicsEx.SetClipEx(g, 31, 45, 159, 95);
				int[] anchorPos = GraphicsEx.GetAnchorPos(220, 109, 0, 0, num, num2, 2);
				int[] offSetPos = GraphicsEx.GetOffSetPos();
				GraphicsEx.SetOffsetPos(offSetPos[0] + anchorPos[0], offSetPos[1] + anchorPos[1] - 10);
				this.addTmpRoom_.Draw(g, 0, 0);
				GraphicsEx.DrawImageEx(g, this.ap_.getFloorSetImg().GetImg(3), 94, 47, 94, 0, 126, 81);
				GraphicsEx.DrawImageEx(g, this.ap_.getFloorSetImg().GetImg(3), 0, 63, 0, 16, 94, 65);
				this.ap_.DrawOneRoom(g, this.addTmpRoom_, true);
				GraphicsEx.ClearClipEx(g);
				GraphicsEx.SetOffsetPos(offSetPos[0], offSetPos[1]);
				GraphicsEx.AddOffSet(0, -9);
				g.SetColor(16, 95, 255);
				GraphicsEx.DrawStringEx(g, "助手人数", 39, 163);
				GraphicsEx.DrawStringEx(g, "器材场", 117, 163);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				int num3 = 0;
				int num4 = 0;
				int i = 0;
				while (i < this.addTmpRoom_.obj_.Length)
				{
					if (this.addTmpRoom_.obj_[i].defType == 0)
					{
						num3++;
					}
					if (this.addTmpRoom_.obj_[i].defType == 2)
					{
						num4++;
					}
					i++;
				}
				GraphicsEx.DrawAnchorString(g, "" + num3, 102, 163, 4);
				GraphicsEx.DrawAnchorString(g, "" + num4, 180, 163, 4);
				GraphicsEx.SetOffsetPos(offSetPos[0], offSetPos[1]);
				g.SetColor(16, 95, 255);
				GraphicsEx.DrawStringEx(g, "费用", 68, 169);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawAnchorString(g, mySystem.ui.CanvasEx.CommaSeparate(this.addRoomPrice_[this.winFocus_[0]]) + "万円", 154, 169, 4);
				EventWindow.DrawWindowBottom(g, num, num2 - 14, "增筑", this.winFocus_[1] == 1, 1048577, -1, -1);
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
				int num5 = this.addRoomBlackCount_;
				if (num5 < 0)
				{
					num5 = 0;
				}
				if (255 < num5)
				{
					num5 = 255;
				}
				int originX = g.GetOriginX();
				int originY = g.GetOriginY();
				g.SetOrigin(0, 0);
				g.SetColor(0, 0, 0);
				g.SetRenderMode(1, 255, num5);
				GraphicsEx.FillRectEx(g, 0, 0, surface.GameView.GetInstance().GetGameWidth() + 1, surface.GameView.GetInstance().GetGameHeight() + 1);
				g.SetRenderMode(0, 255, 0);
				g.SetOrigin(originX, originY);
			}
		}
		public static EventWindow CreateAddAssistant(int after)
		{
			EventWindow eventWindow = new EventWindow(20, after, 1);
			int[] array = new int[eventWindow.ap_.assiData_.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = 1;
			}
			for (int j = 0; j < eventWindow.ap_.human_.Size(); j++)
			{
				objects.Human human = (objects.Human)eventWindow.ap_.human_.ElementAt(j);
				if (human.GetDefType() == 1)
				{
					array[human.assistantID_] = 0;
				}
			}
			eventWindow.addAssiList_ = new Vector();
			for (int k = 0; k < array.Length; k++)
			{
				if (array[k] == 1 && eventWindow.ap_.player.openAssi_[k] == 0)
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
