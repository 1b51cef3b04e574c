/*
 * Moves one person around the rooms of the house in field coordinates scaled by 4096.
 * MoveStateInit places them on a random walk point of a random room that has a floor and walk
 * points. Each frame, Process either counts down a rest or steps about one pixel toward the chosen
 * linked point, snapping on arrival and choosing the next point. Draw and the static DrawHuman
 * take a body-then-head sprite pair from animList. The frame comes from the person's own counter
 * or from the shared counter_ used for scenes.
 */
using System;
using bririlin.unity.ui;
using java.util;
using main;
using mySystem.lib.counter;
using mySystem.lib.geom;
using mySystem.lib.graphics;
using mySystem.ui;

namespace objects
{
	//*****************************************************
	//・仕事場を歩く人 (主人公と助手)
	//  部屋の歩行点 (AppData.roomWalkPos[部屋の種類]、部屋の左上から) の間を、
	//  つながった点 (AppData.roomWalkPosIndex) へ歩き、着いたら moveWait_ フレーム休む。
	//*****************************************************
	public class Human
	{
		public const int HEAD_W = 24;
		public const int HEAD_H = 24;
		public const int BODY_W = 24;
		public const int BODY_H = 20;
		public const int MOVE_SPEED = 4096;	// 1 フレームに 1 ドット
		public const int REST_MIN = 30;		// 着いてから休むフレーム数
		public const int REST_MAX = 90;

		// 頭 (imageID 0、headImg_ の 24x24 の升: 列 = 向き、段 = 0 目を開く 1 目を閉じる 2 うつむく 3 笑う) と
		// 体 (imageID 1、bodyImg_ の 24x20 の升: 列 = 向き、段 = 0 立つ 1 2 踏み出す 3 座る 4 喜ぶ 5 落ちこむ 6 お辞儀 7 寝る) の組
		private static MySprite[] Part(int dir, int headRow, int bodyRow, int hx, int hy, int by)
		{
			return new MySprite[] {
				new MySprite(1, 0, by, dir * BODY_W, bodyRow * BODY_H, BODY_W, BODY_H),
				new MySprite(0, hx, hy, dir * HEAD_W, headRow * HEAD_H, HEAD_W, HEAD_H),
			};
		}

		private static MySprite[][] Stand(int dir)
		{
			// The fourth frame uses head row 1, so a standing person blinks once every four
			// animation steps.
			return new MySprite[][] { Part(dir, 0, 0, 0, -18, 4), Part(dir, 0, 0, 0, -18, 4), Part(dir, 0, 0, 0, -18, 4), Part(dir, 1, 0, 0, -18, 4) };
		}

		private static MySprite[][] Walk(int dir)
		{
			// Step frames use body rows 1 and 2 drawn one pixel lower (5 instead of 4), with
			// standing frames between them.
			return new MySprite[][] { Part(dir, 0, 1, 0, -18, 5), Part(dir, 0, 0, 0, -18, 4), Part(dir, 0, 2, 0, -18, 5), Part(dir, 0, 0, 0, -18, 4) };
		}

		private static MySprite[][] Pose(int dir, int headRow, int bodyRow, int hx, int hy, int by, int hx2, int hy2, int by2)
		{
			return new MySprite[][] { Part(dir, headRow, bodyRow, hx, hy, by), Part(dir, headRow, bodyRow, hx2, hy2, by2) };
		}

		// 動き [anim][frame][部品]
		// 0 立つ右下 1 歩く右下 2 立つ左下 3 歩く左下 4 立つ右上 5 歩く右上 6 立つ左上 7 歩く左上
		// 8 机で描く右 9 机で描く左 10 寝る 11 喜ぶ右 12 喜ぶ左 13 落ちこむ右 14 落ちこむ左 15 お辞儀して渡す
		public static MySprite[][][] animList = new MySprite[][][] {
			Stand(0), Walk(0), Stand(1), Walk(1), Stand(2), Walk(2), Stand(3), Walk(3),
			Pose(0, 2, 3, 0, -16, 4, 0, -15, 4),
			Pose(1, 2, 3, 0, -16, 4, 0, -15, 4),
			Pose(0, 1, 7, -18, 2, 4, -18, 2, 4),
			Pose(0, 3, 4, 0, -18, 4, 0, -22, 0),
			Pose(1, 3, 4, 0, -18, 4, 0, -22, 0),
			Pose(0, 2, 5, 0, -16, 4, 0, -15, 4),
			Pose(1, 2, 5, 0, -16, 4, 0, -15, 4),
			Pose(0, 2, 6, 6, -12, 4, 8, -10, 4),
		};

		// 窓や場面で描く人の動きのコマ (主人公の Process が数える、0 と 1 を繰り返す)
		public static Counter counter_ = new Counter(8);

		public int headID_;
		public int bodyID_;
		public int assistantID_;	// -1 = 主人公
		public int moveWait_;		// 次に歩き出すまでのフレーム数
		public Vector2D pos_;		// フィールドでの足元 (x4096)
		public int angle_;			// 向き 0 右下 1 左下 2 右上 3 左上

		private Room room_;			// 歩いている部屋
		private int walkIndex_;		// 今いる (最後に着いた) 歩行点
		private int nextIndex_;		// 向かっている歩行点
		/// <summary>
		/// Moves to the next animation frame every 6 game frames and loops over the frames of the
		/// current animation.
		/// </summary>
		private Counter animCount_;

		public Human(int headID, int bodyID, int assistantID)
		{
			headID_ = headID;
			bodyID_ = bodyID;
			assistantID_ = assistantID;
			pos_ = new Vector2D();
			animCount_ = new Counter(6);
		}

		// 0 = 主人公 1 = 助手
		public int GetDefType()
		{
			return assistantID_ < 0 ? 0 : 1;
		}

		// 歩き直し: 歩ける部屋の歩行点に立たせ、つながった点へ歩き出す
		public void MoveStateInit()
		{
			AppData ap = AppData.GetInstance();
			Vector rooms = new Vector();
			for (int j = 0; j < ap.room_.Length; j++) {
				for (int i = 0; i < ap.room_[j].Length; i++) {
					Room room = ap.room_[j][i];
					// Cells without a floor (type 20) or rooms with no walk points are never
					// chosen.
					if (room.floorType_ != -1 && 0 < AppData.roomWalkPos[room.roomType_].Length) {
						rooms.AddElement(room);
					}
				}
			}
			room_ = (Room)rooms.ElementAt(CanvasEx.GetRandInt(Canvas.GetInstance(), rooms.Size()));
			walkIndex_ = CanvasEx.GetRandInt(Canvas.GetInstance(), AppData.roomWalkPos[room_.roomType_].Length);
			Vector2D p = GetWalkPos(walkIndex_);
			pos_.SetPos(p.x, p.y);
			// A zero wait makes the next Process start walking at once.
			moveWait_ = 0;
			SetNext();
		}

		// 1 フレーム歩く
		public void Process()
		{
			if (assistantID_ < 0) {
				// Only the main character's instance advances the shared counter, so scene
				// animation moves once per frame however many assistants walk.
				counter_.CountTypePassCountLoop(false, 1);
			}
			if (room_ == null) {
				MoveStateInit();
			}
			if (0 < moveWait_) {
				moveWait_--;
				animCount_.CountTypePassCountLoop(false, animList[GetAnim()].Length - 1);
				return;
			}
			Vector2D target = GetWalkPos(nextIndex_);
			int dx = target.x - pos_.x;
			int dy = target.y - pos_.y;
			long dist2 = (long)dx * dx + (long)dy * dy;
			// Squared distances are compared in long, since coordinates scaled by 4096 overflow
			// int when squared; arrival means being within one step of 4096.
			if (dist2 <= (long)MOVE_SPEED * MOVE_SPEED) {
				// 着いた: 休んでから次の点へ
				pos_.SetPos(target.x, target.y);
				walkIndex_ = nextIndex_;
				moveWait_ = CanvasEx.GetRand(Canvas.GetInstance(), REST_MIN, REST_MAX);
				SetNext();
				animCount_.Reset();
				return;
			}
			int dist = (int)Math.Sqrt(dist2);
			// Dividing by the length gives a step of about 4096 units; e.g. dx 12288 and dy 16384
			// give dist 20480 and a step of (2457, 3276).
			pos_.x += (int)((long)dx * MOVE_SPEED / dist);
			pos_.y += (int)((long)dy * MOVE_SPEED / dist);
			animCount_.CountTypePassCountLoop(false, animList[GetAnim()].Length - 1);
		}

		// 足元に描く
		public void Draw(Graphics g)
		{
			// Converts to pixels. Subtracting half the body width centers the sprites, and
			// subtracting 24 puts the neck 24 pixels above the foot, where a standing body (4 +
			// 20) ends.
			DrawHuman(g, GetAnim(), animCount_.GetPassCount() % animList[GetAnim()].Length, headID_, bodyID_, pos_.x / 4096 - BODY_W / 2, pos_.y / 4096 - 24);
		}

		// counter_ のコマで描く
		public static void DrawHuman(Graphics g, int anim, int headID, int bodyID, int x, int y)
		{
			DrawHuman(g, anim, counter_.GetPassCount() % animList[anim].Length, headID, bodyID, x, y);
		}

		// (x, y) を首の位置にして頭と体を描く
		public static void DrawHuman(Graphics g, int anim, int frame, int headID, int bodyID, int x, int y)
		{
			AppData ap = AppData.GetInstance();
			MySprite[] sp = animList[anim][frame];
			for (int i = 0; i < sp.Length; i++) {
				if (sp[i].imageID == 0) {
					GraphicsEx.DrawImageEx(g, ap.headImg_.GetImg(headID), sp[i], x, GetExHumanHead(headID, anim, frame, y));
				}
				if (sp[i].imageID == 1) {
					GraphicsEx.DrawImageEx(g, ap.bodyImg_.GetImg(bodyID), sp[i], x, y);
				}
			}
		}

		// 頭を描く y: 歩きの踏み出し (体が 1 ドット下がるコマ) では頭も下がる
		public static int GetExHumanHead(int headID, int anim, int frame, int y)
		{
			// Walking animations are the odd numbers below 8, and their frames 0 and 2 are the
			// step frames.
			if (anim < 8 && anim % 2 == 1 && frame % 2 == 0) {
				return y + 1;
			}
			return y;
		}

		// 今の動き: 向きと、歩いているか
		private int GetAnim()
		{
			// walkIndex_ equals nextIndex_ only when a point lists itself as a link; then the
			// standing animation is shown.
			if (0 < moveWait_ || walkIndex_ == nextIndex_) {
				return angle_ * 2;
			}
			return angle_ * 2 + 1;
		}

		// 歩行点のフィールドでの場所 (x4096)
		private Vector2D GetWalkPos(int index)
		{
			Vector2D p = AppData.roomWalkPos[room_.roomType_][index];
			return new Vector2D((room_.pos_.x + p.x) * 4096, (room_.pos_.y + p.y) * 4096);
		}

		// 今の点につながった点から次を選び、そちらを向く
		private void SetNext()
		{
			int[] link = AppData.roomWalkPosIndex[room_.roomType_][walkIndex_];
			nextIndex_ = link[CanvasEx.GetRandInt(Canvas.GetInstance(), link.Length)];
			Vector2D target = GetWalkPos(nextIndex_);
			int dx = target.x - pos_.x;
			int dy = target.y - pos_.y;
			// e.g. dx -5 and dy 3 give 1, facing lower left.
			angle_ = (dx < 0 ? 1 : 0) + (dy < 0 ? 2 : 0);
		}

	}
}
