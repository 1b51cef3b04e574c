/*
 * Builds, updates and draws several event dialogs for the EventWindow class: a visit animation, a
 * publisher's verdict on a comic, the auto-refusal setting, a closeness change, receipt of a
 * serial episode, the first use of a stage or theme, and a general report. Each dialog has a
 * static Create method that sets the fields it needs. A Pro method, called once per frame,
 * advances that dialog's counters and returns true once it has finished. A Draw method renders
 * from the same fields. Several Pro methods accept the OK key only after their counter passes a
 * threshold, so a held key cannot skip an animation.
 */
using mySystem.ui;
using mySystem.lib.graphics;
using java.util;
using bririlin.unity.ui;
using mySystem.lib.counter;
using script;
using main;
using objects;

namespace resource
{
	/// <summary>
	/// 主にゲーム内のイベントで使用するウィンドウ用クラス
	/// </summary>
	public partial class EventWindow
	{
		/// <summary>
		/// Draws the visit scene in stages chosen by bringingStep_, using bringingCount_ as the
		/// frame counter. Step 0 walks the player to the right over background 162 and fades to
		/// black. Steps 1 to 4 use background 161. Step 1 fades back in while the player walks.
		/// Steps 2 to 4 show the player standing at x=110 beside the publisher at x=146. Each
		/// figure is drawn inside a 166x68 clip so it cannot leave the picture frame.
		/// </summary>
		private void DrawBringing(Graphics g)
		{
			int w = DISP_DIALOG_WIDTH;
			int h = DISP_DIALOG_HEIGHT;
			AppData.DrawWindow(g, 0, "登门", w, h, 1, null, true, false);
			int targetX = 30;
			int targetY = 28;
			if (bringingStep_ == 0) {
				// The player moves 2 pixels per frame from x=30, so at count 20 the player is at
				// x=70.
				int xx = bringingCount_ * 2 + targetX;
				GraphicsEx.DrawImageEx(g, AppData.GetInstance().commonImg.GetImg(162), targetX, targetY);
				GraphicsEx.SetClipEx(g, targetX + 1, targetY + 1, 166, 68);
				if (bringingCount_ < 30) {
					DrawFukidashi(g, xx, targetY + 54, bringingComment_[0]);
				}
				Human.DrawHuman(g, 1, ap_.player.headID_, ap_.player.bodyID_, xx, targetY + 50);
				int[] pos = GetEnvelopePos(1, Human.counter_.GetPassCount(), xx, targetY + 50);
				if (pos != null) {
					GraphicsEx.DrawImageEx(g, AppData.GetInstance().commonImg.GetImg(163), pos[0], pos[1]);
				}
				// The fade starts after frame 40 and adds 12 alpha per frame. At count 50 alpha is
				// 120, and from count 62 onward it is clamped to 255.
				if (40 < bringingCount_) {
					int alpha = (bringingCount_ - 40) * 12;
					alpha = AppData.Clamp(alpha, 0, 255);
					ap_.FillScreen2(g, GraphicsEx.DEFAULT_COLOR_BLACK, alpha);
				}
				GraphicsEx.ClearClipEx(g);
			}
			if (1 <= bringingStep_) {
				GraphicsEx.DrawImageEx(g, AppData.GetInstance().commonImg.GetImg(161), targetX, targetY);
				GraphicsEx.SetClipEx(g, targetX + 1, targetY + 1, 166, 68);
				int xx = bringingCount_ * 2 + targetX;
				if (bringingStep_ == 1) {
					Human.DrawHuman(g, 1, ap_.player.headID_, ap_.player.bodyID_, xx, targetY + 50);
					int[] pos = GetEnvelopePos(1, Human.counter_.GetPassCount(), xx, targetY + 50);
					if (pos != null) {
						GraphicsEx.DrawImageEx(g, AppData.GetInstance().commonImg.GetImg(163), pos[0], pos[1]);
					}
				}
				// Steps 2 and 4 draw the player in animation state 0, while step 3 uses state 15,
				// shifted 2 pixels right and drawn 8 pixels lower.
				if (bringingStep_ == 2) {
					xx = 80 + targetX;
					Human.DrawHuman(g, 0, ap_.player.headID_, ap_.player.bodyID_, xx, targetY + 50);
					int[] pos = GetEnvelopePos(0, Human.counter_.GetPassCount(), xx, targetY + 50);
					if (pos != null) {
						GraphicsEx.DrawImageEx(g, AppData.GetInstance().commonImg.GetImg(163), pos[0], pos[1]);
					}
				}
				if (bringingStep_ == 3) {
					xx = 80 + targetX + 2;
					if (bringingCount_ < 30) {
						DrawFukidashi(g, xx, targetY + 50, bringingComment_[1]);
					}
					Human.DrawHuman(g, 15, ap_.player.headID_, ap_.player.bodyID_, xx, targetY + 50 + 8);
					int[] pos = GetEnvelopePos(15, Human.counter_.GetPassCount(), xx, targetY + 50);
					if (pos != null) {
						GraphicsEx.DrawImageEx(g, AppData.GetInstance().commonImg.GetImg(163), pos[0], pos[1]);
					}
				}
				if (bringingStep_ == 4) {
					xx = 80 + targetX;
					Human.DrawHuman(g, 0, ap_.player.headID_, ap_.player.bodyID_, xx, targetY + 50);
				}
				if (bringingStep_ == 4) {
					xx = bringingCount_ * 2 + targetX;
					if (bringingCount_ < 30) {
						DrawFukidashi(g, 148, targetY + 50, bringingComment_[2]);
					}
				}
				// Cycles the publisher's animation-2 frames, changing every 6 counts and wrapping
				// at the list length. With 4 frames, count 30 gives (30/6)%4 = 1.
				int eyePattern = (bringingCount_ / 6) % Human.animList[2].Length;
				Human.DrawHuman(g, 2, eyePattern, winPub_.headID_, winPub_.bodyID_, 146, targetY + 50);
				// Fades in from black during the first 20 frames of step 1. For example, count 10
				// gives 255-120 = 135.
				if (bringingStep_ == 1 && bringingCount_ < 20) {
					int alpha = 255 - (bringingCount_ * 12);
					alpha = AppData.Clamp(alpha, 0, 255);
					ap_.FillScreen2(g, GraphicsEx.DEFAULT_COLOR_BLACK, alpha);
				}
				GraphicsEx.ClearClipEx(g);
			}
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawAnchorString(g, winPub_.name + "登门投稿", 120, targetY + 86, 2);
			AddTouchListEx(2, 0, 0, 0, 0, 0, null);
		}
		
		/// <summary>
		/// Draws a speech balloon whose 72x18 box sits up and to the left of (x, y), at x-26 and
		/// y-40. For example, x=60 and y=82 put the box at (34, 42). A 5x5 tail from the same sheet
		/// is drawn at +32,+16. The icon chosen by type from ObjectBase.balloonList is then
		/// centered in the box with anchor 2.
		/// </summary>
		public void DrawFukidashi(Graphics g, int x, int y, int type)
		{
			int xx = x - 10 - 20 + 10 - 6;
			int yy = y - 20 - 20;
			GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(7), xx, yy, 2, 130, 72, 18);
			GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(7), xx + 32, yy + 16, 74, 130, 5, 5);
			MySprite sprite = ObjectBase.balloonList[type];
			int[] pos = GraphicsEx.GetAnchorPos(sprite.w, sprite.h, xx, yy, 72, 18, 2);
			GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(8), sprite, pos[0], pos[1]);
		}
		
		/// <summary>
		/// Finds where the envelope should be drawn for frame count of animation state. It looks in
		/// that frame for a sprite with imageID 1, but only if the frame has more than one sprite.
		/// It returns null when there is no such sprite, and callers then skip drawing the
		/// envelope.
		/// </summary>
		public int[] GetEnvelopePos(int state, int count, int x, int y)
		{
			MySprite keep = null;
			for (int ii = 0; ii < Human.animList[state].Length; ++ii) {
				MySprite[] anim = Human.animList[state][count];
				if (1 < anim.Length) {
					for (int i = 0; i < anim.Length; ++i) {
						if (anim[i].imageID == 1) {
							keep = anim[i];
							break;
						}
					}
				}
				if (keep != null) {
					break;
				}
			}
			// The per-frame offsets depend on the state: states 0 and 15 have two entries, and
			// every other state has four. count must fall within that table. For example, state 1,
			// count 1, a sprite at (5,-20) and x=50, y=78 give (59, 67).
			if (keep != null) {
				int[][] offset;
				if (state == 0) {
					offset = new int[][]{new int[]{-3, 10}, new int[]{-3, 10}};
				} else if (state == 15) {
					offset = new int[][]{new int[]{21, 0}, new int[]{21, 0}};
				} else {
					offset = new int[][]{new int[]{-3, 10}, new int[]{4, 9}, new int[]{-3, 10}, new int[]{-6, 8}};
				}
				return new int[]{x + keep.x + offset[count][0], y + keep.y + offset[count][1]};
			}
			return null;
		}
		
		
		/// <summary>
		/// 作品の評価イベントウィンドウを生成
		/// </summary>
		/// <returns>EventWindowインスタンス</returns>
		public static EventWindow CreateEvaluation(int after, Comic com, Publisher pub, int judg)
		{
			// The judgment value is stored in winExeNum_, which DrawEvaluation maps to a message.
			return new EventWindow(TYPE_EVALUATION, after, 0) {winPub_ = pub, winCom_ = com, winExeNum_ = judg};
		}
		
		/// <summary>
		/// 作品の評価イベントウィンドウの処理
		/// </summary>
		private bool ProEvaluation()
		{
			// Returns true on the frame the OK key is detected and false otherwise. There is no
			// counter gate, so the dialog can be closed immediately.
			if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// 作品の評価イベントウィンドウの描画
		/// </summary>
		private void DrawEvaluation(Graphics g)
		{
			int w = DISP_DIALOG_WIDTH;
			int h = DISP_DIALOG_HEIGHT;
			AppData.DrawWindow(g, 0, winCom_.name_ + "的名家", w, h, 1, null, true, false);
			GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(165), 14, 24);
			// Judgments 1 to 4 replace this default text; any other value keeps it.
			string judgMes = "还可以吧";
			if (winExeNum_ == 1) {
				judgMes = "刊载在我们的杂志上\n有些困难";
			} else if (winExeNum_ == 2) {
				judgMes = "还算有趣吧。";
			} else if (winExeNum_ == 3) {
				judgMes = "估计这作品读者没什么\n兴趣";
			} else if (winExeNum_ == 4) {
				judgMes = "实在是太酷炫了！";
			}
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawStringEx(g, judgMes, 20, 39);
			// Clips the publisher figure to a 30x34 portrait box in the upper right.
			GraphicsEx.SetClipEx(g, 196, 24, 30, 34);
			Human.DrawHuman(g, 2, winPub_.headID_, winPub_.bodyID_, 196, 46);
			GraphicsEx.ClearClipEx(g);
			int baseX = 29;
			int baseY = 61;
			GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(148), baseX - 15, baseY);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawStringEx(g, "综合评价", baseX + 5 + 2, baseY + 15);
			GraphicsEx.DrawStringEx(g, "画力", baseX + 5 + 16, baseY + 15 + 16 + 1);
			GraphicsEx.DrawStringEx(g, "故事", baseX + 5 + 16, baseY + 15 + 16 + 16 + 2 + 1);
			GraphicsEx.DrawStringEx(g, "角色", baseX + 104 + 16 - 4 - 4, baseY + 15 + 16 + 1);
			GraphicsEx.DrawStringEx(g, "個性", baseX + 92 + 16 - 4 - 1 + 10, baseY + 15 + 16 + 16 + 2 + 1);
			// Holds the draw positions of the grade marks: index 0 is the overall grade, then art,
			// story, character and individuality in the order of the labels above. gradePoint_
			// must therefore have at most five entries.
			int[][] itemPosition = new int[][]{new int[]{baseX + 118, baseY + 4 - 1}, new int[]{baseX + 57 + 8, baseY + 20}, new int[]{baseX + 57 + 8, baseY + 37 + 1}, new int[]{baseX + 40 + 125, baseY + 20}, new int[]{baseX + 40 + 125, baseY + 37 + 1}};
			int[][] iconOffset = new int[][]{new int[]{0, 0}, new int[]{0, 15}, new int[]{0, 30}, new int[]{0, 30 + 15}};
			for (int jj = 0; jj < 2; ++jj) {
				for (int ii = 0; ii < 2; ++ii) {
					// Draws the four category icons in a 2x2 grid. The icon index ii+jj*2 selects
					// source rows 0, 15, 30 and 45 of image 39.
					GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(39), baseX - 3 + ii * 94 + 2, baseY + 19 + jj * 18, iconOffset[ii + jj * 2][0], iconOffset[ii + jj * 2][1], 15, 15);
				}
			}
			for (int i = 0; i < winCom_.gradePoint_.Length; ++i) {
				// Grade marks are 14x14 cells in row y=28 of image 23. A negative grade uses cell
				// 0, and grade n uses cell n+1, so grade 3 is read from x=56.
				if (winCom_.gradePoint_[i] < 0) {
					GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(23), itemPosition[i][0] + 1, itemPosition[i][1] - 1 + 1, 0, 28, 14, 14);
				} else {
					GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(23), itemPosition[i][0] + 1, itemPosition[i][1] - 1 + 1, (winCom_.gradePoint_[i] + 1) * 14, 28, 14, 14);
				}
			}
			AddTouchListEx(2, 0, 0, 0, 0, 0, null);
		}
		
		/// <summary>
		/// 自動判断の設定ウィンドウを生成
		/// </summary>
		/// <returns>EventWindowインスタンス</returns>
		public static EventWindow CreateAutoDenial(int after, Publisher pub, int type)
		{
			// denialType 0 refers to one-shot works and 1 to serials; DrawAutoDenial titles the
			// window to match.
			return new EventWindow(TYPE_AUTO_DENIAL, after, 1) {winPub_ = pub, denialType = type};
		}
		
		/// <summary>
		/// 自動判断の設定ウィンドウの処理
		/// </summary>
		private bool ProAutoDenial()
		{
			// Cancel closes the dialog without changing either auto-refusal field.
			gc_.SetSoftLabel("", "返回", null, null);
			if (CanvasEx.GetKeyD(gc_, Canvas.KEY_CANCEL)) {
				return true;
			}
			winFocus_[0] = FocusPro(winFocus_[0], 2, 1);
			// On OK, focus 1 (the "always refuse" button) stores 0 in the selected field, and any
			// other focus stores 1. A denialType other than 0 or 1 changes nothing but still
			// closes.
			if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
				if (denialType == 0) {
					if (winFocus_[0] == 1) {
						winPub_.readOneAutoDenial_ = 0;
					} else {
						winPub_.readOneAutoDenial_ = 1;
					}
				} else if (denialType == 1) {
					if (winFocus_[0] == 1) {
						winPub_.serialAutoDenial_ = 0;
					} else {
						winPub_.serialAutoDenial_ = 1;
					}
				}
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// 自動判断の設定ウィンドウの描画
		/// </summary>
		private void DrawAutoDenial(Graphics g)
		{
			int w = DISP_DIALOG_WIDTH;
			int h = DISP_DIALOG_HEIGHT;
			string typeStr = denialType == 0 ? "短篇" : "连载";
			AppData.DrawWindow(g, 0, typeStr + "对应约稿", w, h, 1, null, true, true);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawAnchorString(g, winPub_.name + "的", 120, 47, 2);
			GraphicsEx.DrawAnchorString(g, typeStr + "总是拒绝约稿么", 120, 63, 2);
			// The "manual" button at x=132 is highlighted for focus 0, and the "always refuse"
			// button at x=24 for focus 1. This matches the values stored in ProAutoDenial.
			DrawGeneralBottom(g, 132, h - 17, "手动判断", winFocus_[0] == 0);
			AddTouchListEx(3, 132, 90, 80, 24, 196608, null);
			DrawGeneralBottom(g, 24, h - 17, "总是拒绝", winFocus_[0] == 1);
			AddTouchListEx(3, 24, 90, 80, 24, 196609, null);
		}
		
		/// <summary>
		/// 亲密度变化ウィンドウを生成
		/// </summary>
		/// <returns>EventWindowインスタンス</returns>
		public static EventWindow CreateConfidenceChange(int after, Publisher pub, int type)
		{
			// Creates six growing stars placed around the publisher portrait at (14,28). Each
			// moves outward in its own direction at 1 pixel per step. Only the "rise" type (1)
			// later updates and draws them.
			EventWindow win = new EventWindow(TYPE_CONFIDENCE_CHANGE, after, 1);
			win.winPub_ = pub;
			win.confidenceChangeType = type;
			win.confidenceChangeCount_ = 0;
			ObjectBase[] obj = new ObjectBase[6];
			int speed = 1;
			obj[0] = ObjectBase.CreateGrowStar(28, 43, -speed, -speed, 3);
			obj[1] = ObjectBase.CreateGrowStar(52, 44, speed, -speed, 3);
			obj[2] = ObjectBase.CreateGrowStar(58, 54, speed, 0, 3);
			obj[3] = ObjectBase.CreateGrowStar(53, 71, speed, speed, 3);
			obj[4] = ObjectBase.CreateGrowStar(33, 76, -speed, speed, 3);
			obj[5] = ObjectBase.CreateGrowStar(25, 57, -speed, 0, 3);
			win.growUpStar_ = new Vector();
			for (int i = 0; i < obj.Length; ++i) {
				(win.growUpStar_).AddElement(obj[i]);
			}
			return win;
		}
		
		/// <summary>
		/// 亲密度变化ウィンドウの処理
		/// </summary>
		private bool ProConfidenceChange()
		{
			// Counts frames from 0. The rise or fall sound plays once, on the fifth frame, and
			// only for types 1 and 2.
			++confidenceChangeCount_;
			if (confidenceChangeCount_ == 5) {
				if (confidenceChangeType == 1) {
					ap_.sndMana_.PlaySe(7);
				}
				if (confidenceChangeType == 2) {
					ap_.sndMana_.PlaySe(8);
				}
			}
			if (confidenceChangeType == 1) {
				// Walks the star list backwards so that removing a star whose Process returns true
				// does not skip the next element.
				for (int i = growUpStar_.Size() - 1; 0 <= i; i += -1) {
					ObjectBase os = (ObjectBase) (growUpStar_.ElementAt(i));
					if (os.Process()) {
						(growUpStar_).RemoveElementAt(i);
					}
				}
			}
			// OK is ignored until more than 20 frames have passed.
			if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK) && 20 < confidenceChangeCount_) {
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// 亲密度变化ウィンドウの描画
		/// </summary>
		private void DrawConfidenceChange(Graphics g)
		{
			int w = DISP_DIALOG_WIDTH;
			int h = DISP_DIALOG_HEIGHT;
			string title = "亲密度" + (confidenceChangeType == 1 ? "上升" : "下降");
			AppData.DrawWindow(g, 0, title, w, h, 1, null, true, false);
			GraphicsEx.DrawStringBoldEx(g, winPub_.name, 140, 43, GraphicsEx.DEFAULT_COLOR_WHITE, GraphicsEx.DEFAULT_COLOR_BLACK, 2);
			// Reveals the message block from the top by 2 pixels per frame, up to 50. For example,
			// count 10 shows 20 rows.
			int clipHeight = confidenceChangeCount_ * 2;
			if (50 < clipHeight) {
				clipHeight = 50;
			}
			GraphicsEx.SetClipEx(g, 74, 44, 144, clipHeight);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			string message = confidenceChangeType == 1 ? "关系变好了" : "注意到了么";
			GraphicsEx.DrawAnchorString(g, message, 140, 61, 2);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLUE);
			GraphicsEx.DrawAnchorString(g, "亲密度", 92, 79, 1);
			// A nonzero closeness draws five empty pips and then fills the first confidence_ of
			// them. The pips are filled only when noRequestModeFlag_ is 1. Zero closeness shows a
			// text label instead of pips.
			if (winPub_.confidence_ != 0) {
				for (int i = 0; i < 5; i += 1) {
					GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(7), 130 + i * 14, 63, 18, 150, 13, 13);
				}
				if (winPub_.noRequestModeFlag_ == 1) {
					for (int i = 0; i < winPub_.confidence_; i += 1) {
						GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(7), 130 + i * 14, 63, 4, 150, 13, 13);
					}
				}
			} else {
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawStringEx(g, "没有", 150, 79);
			}
			GraphicsEx.ClearClipEx(g);
			winPub_.Draw(g, 14, 28);
			if (confidenceChangeType == 1) {
				for (int i = growUpStar_.Size() - 1; 0 <= i; i += -1) {
					ObjectBase os = (ObjectBase) (growUpStar_.ElementAt(i));
					os.Draw(g);
				}
			} else {
				// For a fall, a black layer over the portrait darkens by 2 per frame. The value is
				// capped at 96 and passed to SetRenderMode with its complement, and the
				// parameterless SetRenderMode call then resets the mode.
				int blackCount = confidenceChangeCount_ * 2;
				if (96 < blackCount) {
					blackCount = 96;
				}
				g.SetRenderMode(1, blackCount, 255 - blackCount);
				g.SetColor(0, 0, 0);
				GraphicsEx.FillRectEx(g, 14, 28, 58, 58);
				g.SetRenderMode();
			}
			string exMessage;
			// Picks the closing line from closeness 0 to 4; any other value uses the last message.
			if (winPub_.confidence_ == 0) {
				exMessage = "已经不想再拜托您了";
			} else if (winPub_.confidence_ == 1) {
				exMessage = "短篇…或许会拜托您";
			} else if (winPub_.confidence_ == 2) {
				exMessage = "已经不想让您写短篇了";
			} else if (winPub_.confidence_ == 3) {
				exMessage = "会拜托您创作短篇或连载";
			} else if (winPub_.confidence_ == 4) {
				exMessage = "请务必进行连载";
			} else {
				exMessage = "今后也请多多指教";
			}
			g.SetColor(222, 222, 222);
			GraphicsEx.FillRectEx(g, 12, h - 40, 206, 24);
			GraphicsEx.SetClipEx(g, 10, h - 40, 34, 24);
			Human.DrawHuman(g, 0, winPub_.headID_, winPub_.bodyID_, 15, h - 48 + 25);
			GraphicsEx.ClearClipEx(g);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawAnchorString(g, exMessage, 38, h - 40 + 11 + 6, 1);
			AddTouchListEx(2, 0, 0, 0, 0, 0, null);
		}
		
		/// <summary>
		/// 连载取得ウィンドウを生成
		/// </summary>
		/// <returns>EventWindowインスタンス</returns>
		public static EventWindow CreateReceiveSerial(int after, Publisher pub, Comic com)
		{
			EventWindow win = new EventWindow(TYPE_RECEIVE_SERIAL, after, 0);
			win.winPub_ = pub;
			win.winCom_ = com;
			// Stores a random message selector. Only values 1 and 2 add a second line in
			// DrawReceiveSerial, and a final episode overrides it.
			win.winExeNum_ = AppData.Random(3);
			// Copies the comic's parameters element by element. Later changes to com.param_ then
			// leave the snapshot used for display and record checks unchanged.
			win.oldSerialParam_ = new int[com.param_.Length];
			for (int i = 0; i < com.param_.Length; i += 1) {
				win.oldSerialParam_[i] = com.param_[i];
			}
			win.winBlinkCount_ = new Counter(6);
			return win;
		}
		
		/// <summary>
		/// 连载取得ウィンドウの処理
		/// </summary>
		private bool ProReceiveSerial()
		{
			// Advances the blink counter every frame, and DrawReceiveSerial reads its flag.
			winBlinkCount_.BlinkCount();
			if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)) {
				// On OK, raises each of the player's record parameters to the snapshot value. This
				// ends the "new record" condition that DrawReceiveSerial checks, so it must run
				// only when the dialog is closing.
				for (int i =0; i < oldSerialParam_.Length; ++i) {
					if (ap_.player.comicMaxParam_[i] < oldSerialParam_[i]) {
						ap_.player.comicMaxParam_[i] = oldSerialParam_[i];
					}
				}
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// 连载取得ウィンドウの描画
		/// </summary>
		private void DrawReceiveSerial(Graphics g)
		{
			int w = DISP_DIALOG_WIDTH;
			int h = DISP_DIALOG_HEIGHT;
			string title = winCom_.name_;
			if (winCom_.serialState_ == 2) {
				title += " 最终话";
			} else {
				title = title + " 连载" + winCom_.serialNum_ + "话目";
			}
			AppData.DrawWindow(g, 0, title, w, h, 1, null, true, false);
			int infoY = 59;
			GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(146), 17, infoY);
			string[] lbl = Comic.paramNameStr;
			// Lays out all parameters except the last in two columns 99 pixels apart, with rows 29
			// pixels apart. Values are shown divided by 100, so 1234 is drawn as 12.
			for (int i = 0; i < winCom_.param_.Length - 1; ++i) {
				int offX = 112 + (i % 2) * 99;
				int offY = infoY + 6 + (i / 2) * 29;
				if (oldSerialParam_ != null) {
					AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), "" + (oldSerialParam_[i] / 100), offX, offY + 10, 1, 54, 10, 12, 0, 4);
				} else if (winCom_.param_ != null) {
					AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), "" + (winCom_.param_[i] / 100), offX, offY + 10, 1, 54, 10, 12, 0, 4);
				}
				// The record badge blinks only for comics whose createID_ is not 1 and whose
				// snapshot value exceeds the player's stored maximum.
				if (winCom_.createID_ != 1 && ap_.player.comicMaxParam_[i] < oldSerialParam_[i] && winBlinkCount_.GetFlag()) {
					GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(14), offX - 38, offY - 5, 111, 147, 38, 14);
				}
			}
			GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(165), 14, 23);
			string message = "的确拿到了原稿";
			string exMessage = string.Empty;
			if (winExeNum_ == 1) {
				exMessage = "期待下一回！";
			}
			if (winExeNum_ == 2) {
				exMessage = "不错的展开呢。";
			}
			// For a final episode, this line replaces any message chosen by winExeNum_.
			if (winCom_.serialState_ == 2) {
				exMessage = "连载辛苦您了！！";
			}
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawStringEx(g, message, 22, 38);
			if (0 < exMessage.Length) {
				GraphicsEx.DrawStringEx(g, exMessage, 22, 54);
			}
			GraphicsEx.SetClipEx(g, 196, 24, 30, 34);
			Human.DrawHuman(g, 2, winPub_.headID_, winPub_.bodyID_, 196, 46);
			GraphicsEx.ClearClipEx(g);
			AddTouchListEx(2, 0, 0, 0, 0, 0, null);
		}
		
		/// <summary>
		/// 第一次的舞台/主题ウィンドウを生成
		/// </summary>
		/// <returns>EventWindowインスタンス</returns>
		public static EventWindow CreateFirstStageTheme(int after, int type, int index)
		{
			EventWindow win = new EventWindow(TYPE_FIRST_STAGE_THEME, after, 0);
			win.stageThemeType = type;
			win.stageThemeIndex = index;
			int staPoint = 0;
			if (type == 1) {
				// Points are volume/10*3+1 using integer division, clamped to 3..25. Volume 45
				// gives 13, volume 5 gives 1 and is raised to 3, and volume 90 gives 28 and is
				// capped at 25. Types other than 1 and 2 give 0.
				staPoint = AppData.GetInstance().comStage_[index].volume / 10 * 3 + 1;
				staPoint = AppData.Clamp(staPoint, 3, 25);
			} else if (type == 2) {
				staPoint = AppData.GetInstance().comTheme_[index].volume / 10 * 3 + 1;
				staPoint = AppData.Clamp(staPoint, 3, 25);
			}
			win.stageThemePoint = staPoint;
			return win;
		}
		
		/// <summary>
		/// 第一次的舞台/主题ウィンドウの処理
		/// </summary>
		private bool ProFirstStageTheme()
		{
			++stageThemeCount_;
			// The sound plays once, on the second frame.
			if (stageThemeCount_ == 2) {
				ap_.sndMana_.PlaySe(7);
			}
			// After more than 30 frames, OK adds the points to the player's stateList[13]. This
			// happens only on the closing frame, so it is added once per dialog.
			if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK) && 30 < stageThemeCount_) {
				AppData.GetInstance().player.stateList[13] += stageThemePoint;
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// 第一次的舞台/主题ウィンドウの描画
		/// </summary>
		private void DrawFirstStageTheme(Graphics g)
		{
			int w = DISP_DIALOG_WIDTH;
			int h = DISP_DIALOG_HEIGHT;
			AppData.DrawWindow(g, 0, "经验值得到了！", w, h, 1, null, true, false);
			GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(165), 14, 24);
			string message = string.Empty;
			if (stageThemeType == 1) {
				// The name is wrapped in a <co=...> color tag. goodFan_ indexes
				// Publisher.fanListStr to name the audience.
				message = "初挑战的舞台「<co=2020ff>" + ap_.comStage_[stageThemeIndex].name + "</co>」 \n这是" + Publisher.fanListStr[ap_.comStage_[stageThemeIndex].goodFan_] + "向的作品呢";
			} else if (stageThemeType == 2) {
				message = "初次挑战的主题「<co=2020ff>" + ap_.comTheme_[stageThemeIndex].name + "</co>」 \n这是" + Publisher.fanListStr[ap_.comTheme_[stageThemeIndex].goodFan_] + "向的作品呢";
			}
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			// DrawString2 is called directly, so the draw and font offsets that the Ex helpers
			// normally apply are added by hand.
			g.DrawString2(message, 22 + GraphicsEx.GetDrawOffsetPosX(), 42 + GraphicsEx.GetDrawOffsetPosY() + GraphicsEx.GetFontOffset(g));
			GraphicsEx.SetClipEx(g, 196, 24, 30, 34);
			Human.DrawHuman(g, 2, ap_.player.headID_, ap_.player.bodyID_, 196, 46);
			GraphicsEx.ClearClipEx(g);
			AddTouchListEx(2, 0, 0, 0, 0, 0, null);
			// Reveals the points row from the top by 2 pixels per frame, up to 60.
			int btmClipY = stageThemeCount_ * 2;
			if (60 < btmClipY) {
				btmClipY = 60;
			}
			GraphicsEx.SetClipEx(g, 20, 60, 200, btmClipY);
			GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(68), 37, 76, 0, 0, 19, 20);
			AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), "" + stageThemePoint, 67, 79, 1, 54, 10, 12, 0, 2);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawStringEx(g, "入手了啊", 83, 91);
			GraphicsEx.ClearClipEx(g);
			// Once OK is accepted, a blinking prompt arrow is drawn. BlinkCount is advanced here,
			// in the draw path, and its return value controls the arrow's visibility.
			if (30 < stageThemeCount_ && blinkCount_.BlinkCount()) {
				GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(1), 185, 110, 86, 21, 7, 5);
			}
		}
		
		/// <summary>
		/// 综合的な报告ウィンドウを生成
		/// </summary>
		/// <returns>EventWindowインスタンス</returns>
		public static EventWindow CreateGeneralReport(int after, int type, int[] value = null)
		{
			EventWindow win = new EventWindow(TYPE_GENERAL_REPORT, after, 0);
			win.generalReportType = type;
			// value is optional and may be null; it is stored unchanged.
			win.generalReportVal_ = value;
			win.generalReportCount_ = 0;
			return win;
		}
		
		/// <summary>
		/// 综合的な报告ウィンドウの処理
		/// </summary>
		private bool ProGeneralReport()
		{
			// Works like the first stage/theme dialog: the sound plays on the second frame and OK
			// is accepted after more than 30 frames.
			++generalReportCount_;
			if (generalReportCount_ == 2) {
				ap_.sndMana_.PlaySe(7);
			}
			if (CanvasEx.GetKeyD(gc_, Canvas.KEY_OK) && 30 < generalReportCount_) {
				return true;
			}
			return false;
		}
	
	}
}
