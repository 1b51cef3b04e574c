/*
 * Builds and runs three kinds of EventWindow: a debug viewer for human animations, the big
 * comic-release and movie event, and a window for picking which object fills a room slot. Each
 * kind has a static Create method that fills the window's fields, a Pro method that reads keys
 * through CanvasEx each frame and returns true when the window should close, and a Draw method
 * that renders from the same fields. In the big event, Pro adds mini humans to the bigEventHumans_
 * Vector, steps them and removes them when their Process returns true, while Draw depth-sorts and
 * paints them. winExeNum_ holds the current phase for the big event and object-selection windows.
 */
using bririlin.unity.ui;
using mySystem.ui;
using java.util;
using java.lang;

namespace resource {

	/// <summary>
	/// イベント表示
	/// </summary>
	public partial class EventWindow {

		/// <summary>
		/// 人動作デバッグイベント
		/// </summary>
		/// <returns>The debug human animation.</returns>
		public static EventWindow CreateDebugHumanAnime () {
			// When DEBUG_INFO is off, nothing is built and the caller receives null.
			EventWindow res = null;
			if (main.AppData.DEBUG_INFO) {
				res = new EventWindow (TYPE_DEBUG_HUMAN_ANIME, -1, 0);
				// One Counter per animation in Human.animList, so Draw can index both arrays with
				// the same j; the entries at 1, 3, 5 and 7 are built with 3 and the rest with 2.
				res.debugHumanAnime_ = new mySystem.lib.counter.Counter[objects.Human.animList.Length];
				for (int j = 0; j < res.debugHumanAnime_.Length; j++) {
					if (j == 1 || j == 3 || j == 5 || j == 7) {
						res.debugHumanAnime_[j] = new mySystem.lib.counter.Counter (3);
					} else {
						res.debugHumanAnime_[j] = new mySystem.lib.counter.Counter (2);
					}
				}
				// The scroll offset starts at a default Vector2D and is passed to
				// GraphicsEx.SetOffsetPos in Draw.
				res.debugHumanAnimeScroll_ = new mySystem.lib.geom.Vector2D ();
			}// if debug
			return res;
		}// CreateDebugHumanAnime()
		/// <summary>
		/// 再実行の必要があるならばtrueで返す
		/// </summary>
		/// <returns><c>true</c>, if debug human animation was pro, <c>false</c> otherwise.</returns>
		private bool ProDebugHumanAnime () {
			if(main.AppData.DEBUG_INFO){
				// Returning true ends the viewer; every other path returns false, so the window
				// stays open.
				if (CanvasEx.GetKeyD (gc_, 2048)) {
					return true;
				}// 閉じる

				if (CanvasEx.GetKeyDtoA (gc_, Canvas.KEY_UP)) {
					// The focus alternates between 0 for the head row and 1 for the body row;
					// adding 2 before the modulo keeps the result non-negative, e.g. (0 - 1 + 2) %
					// 2 = 1.
					debugHumanAnimeFocus_ = (debugHumanAnimeFocus_ - 1 + 2) % 2;
				}
				if (CanvasEx.GetKeyDtoA (gc_, Canvas.KEY_DOWN)) {
					debugHumanAnimeFocus_ = (debugHumanAnimeFocus_ + 1) % 2;
				}

				if (debugHumanAnimeFocus_ == 0) {
					if (CanvasEx.GetKeyDtoA (gc_, 65536)) {
						// Wraps around the head image count, e.g. with 4 images moving left from 0
						// gives (0 - 1 + 4) % 4 = 3.
						debugHumanAnimeHeadID_ = (debugHumanAnimeHeadID_ - 1 + ap_.headImg_.GetImg ().Length) % ap_.headImg_.GetImg ().Length;
					}
					if (CanvasEx.GetKeyDtoA (gc_, 262144)) {
						debugHumanAnimeHeadID_ = (debugHumanAnimeHeadID_ + 1) % ap_.headImg_.GetImg ().Length;
					}
				}// if 
				if (debugHumanAnimeFocus_ == 1) {
					if (CanvasEx.GetKeyDtoA (gc_, 65536)) {
						debugHumanAnimeBodyID_ = (debugHumanAnimeBodyID_ - 1 + ap_.bodyImg_.GetImg ().Length) % ap_.bodyImg_.GetImg ().Length;
					}
					if (CanvasEx.GetKeyDtoA (gc_, 262144)) {
						debugHumanAnimeBodyID_ = (debugHumanAnimeBodyID_ + 1) % ap_.bodyImg_.GetImg ().Length;
					}
				}// if 
			
				gc_.SetSoftLabel ("←", "→", null, null);
				// These checks use GetKeyA, unlike the checks above, and each one moves the view
				// by 4 units on every frame it passes.
				if (CanvasEx.GetKeyA (gc_, 64)) {
					debugHumanAnimeScroll_.y -= 4;
				}// if
				if (CanvasEx.GetKeyA (gc_, 512)) {
					debugHumanAnimeScroll_.y += 4;
				}// if
				if (CanvasEx.GetKeyA (gc_, 2097152)) {
					debugHumanAnimeScroll_.x += 4;
				}// if
				if (CanvasEx.GetKeyA (gc_, Canvas.KEY_CANCEL)) {
					debugHumanAnimeScroll_.x -= 4;
				}// if

				// Each counter is given the last frame index of its animation as the limit, and
				// Draw uses its GetPassCount as the frame index.
				for (int i = 0; i < debugHumanAnime_.Length; i++) {
					debugHumanAnime_[i].CountTypePassCountLoop (false, objects.Human.animList[i].Length - 1);
				}// for
			}// if debug
			return false;
		}// ProDebugHumanAnime()
		/// <summary>
		/// 人動作デバッグイベントの描画
		/// </summary>
		/// <param name="g">グラフィックス</param>
		private void DrawDebugHumanAnime (Graphics g) {
			if(main.AppData.DEBUG_INFO){
				g.SetColor (255, 0, 255);
				// The whole 240 by 240 area is filled before the labels and sprites are drawn.
				GraphicsEx.FillRectEx (g, 0, 0, 240, 240);
				g.SetColor (GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawStringEx (g, "头=" + debugHumanAnimeHeadID_, 10, 20);
				GraphicsEx.DrawStringEx (g, "体=" + debugHumanAnimeBodyID_, 10, 34);
				GraphicsEx.DrawStringEx (g, "#键返回", 10, 48);
				// The fifth argument moves by 14 per focus step, the same spacing as the head and
				// body lines at 20 and 34.
				main.AppData.DrawMoveArrow (g, 1, 2, 2, 10 + debugHumanAnimeFocus_ * 14, 34);

				// The offset set from the scroll vector applies to the drawing calls that follow.
				GraphicsEx.SetOffsetPos (debugHumanAnimeScroll_.x, debugHumanAnimeScroll_.y);
				// useImage is assigned only for sprites with imageID 0 or 1, so any other sprite
				// reuses the set chosen for the previous sprite.
				mySystem.resource.ImageManager useImage = null;

				// The first pass draws the current frame of each animation at x 50, with one row
				// every 47 pixels.
				for (int j = 0; j < objects.Human.animList.Length; j++) {
					mySystem.lib.graphics.MySprite[] animList = objects.Human.animList[j][debugHumanAnime_[j].GetPassCount ()];
					GraphicsEx.DrawStringEx (g, "i=" + debugHumanAnime_[j].GetPassCount (), 10, 20 + j * 47);
					// Frames made of a single sprite are left out of this pass.
					if (1 < animList.Length) {
						for (int i = 0; i < animList.Length; i++) {
							int useID = 0;
							int exY = 20 + j * 47;
							if (animList[i].imageID == 0) {
								useID = debugHumanAnimeHeadID_;
								useImage = ap_.headImg_;
								// The head's y is adjusted by GetExHumanHead from the head id, the
								// animation and the frame.
								exY = objects.Human.GetExHumanHead (useID, j, debugHumanAnime_[j].GetPassCount (), exY);
							}
							if (animList[i].imageID == 1) {
								useID = debugHumanAnimeBodyID_;
								useImage = ap_.bodyImg_;
							}
							GraphicsEx.DrawImageEx (g, useImage.GetImg (useID), animList[i], 50, exY);
						}// for
					}// if 
				}// for
				// The second pass lays out every frame of every animation side by side, 34 pixels
				// apart starting at x 100, in the same 47-pixel rows.
				for (int j = 0; j < objects.Human.animList.Length; j++) {
					for (int k = 0; k < objects.Human.animList[j].Length; k++) {
						for (int l = 0; l < objects.Human.animList[j][k].Length; l++) {
							mySystem.lib.graphics.MySprite[] animList = objects.Human.animList[j][k];
							if (1 < animList.Length) {
								for (int i = 0; i < animList.Length; i++) {
									int useID = 0;
									int useX = 100 + k * 34;
									int useY = 20 + j * 47;
									if (animList[i].imageID == 0) {
										useID = debugHumanAnimeHeadID_;
										useImage = ap_.headImg_;
										useY = objects.Human.GetExHumanHead (useID, j, k, useY);
									}
									if (animList[i].imageID == 1) {
										useID = debugHumanAnimeBodyID_;
										useImage = ap_.bodyImg_;
									}
									GraphicsEx.DrawImageEx (g, useImage.GetImg (useID), animList[i], useX, useY);
								}// for
							} else {
								GraphicsEx.DrawImageEx (g, ap_.headImg_.GetImg (debugHumanAnimeHeadID_), animList[l], k, 20 + j * 47);
							}// if 
						}// for
					}// for
				}// for
			}// if debug
		}// DrawDebugHumanAnime()

		// ***************************************************************
		// 漫画発売大型イベント
		// ***************************************************************
		/// <summary>
		/// 漫画発売大型イベント
		/// </summary>
		/// <param name="type">
		/// SalesBoostType_HITS=0
		/// SalesBoostType_MOVIE=1
		/// </param>
		public static EventWindow CreateBigEvent (int after, int type, Comic com, script.Publisher pub) {
			// 状態の確認と設定
			EventWindow res = new EventWindow (TYPE_BIG_EVENT, -1, 0);
			res.winCom_ = com;
			res.winPub_ = pub;
			res.bigEventHumans_ = new Vector();
			res.bigEventWindowType_ = type;
			// Sales phase time limit in frames; ProBigEvent counts it down, and the sales stop
			// once it reaches zero.
			res.bigEventEndWait_ = 300;
			int serNum = com.serialNum_;
			// A serial count of zero or less is treated as 1, so the division below always has a
			// positive divisor.
			if (serNum <= 0) {
				serNum = 1;
			}
			// Average sales per serial issue, scaled by a random percentage; e.g. 60000 sold over
			// 3 issues with a roll of 130 gives 60000 / 3 * 130 / 100 = 26000.
			res.bigEventMovieCount_ = com.comicSaleAllNum_ / serNum * CanvasEx.GetRand (res.gc_, 120, 150) / 100L;
			// The starting count is kept unchanged here and sets both the step size and the
			// halfway threshold of the movie phase.
			res.bigEventMovieSubRate_ = res.bigEventMovieCount_;
			return res;
		}// CreateBigEvent()
		/// <summary>
		/// 漫画発売大型イベントの処理
		/// </summary>
		/// <returns><c>true</c>, if big event was pro, <c>false</c> otherwise.</returns>
		private bool ProBigEvent () {
			// The flag limits the music change to the first call, instead of restarting the track
			// every frame.
			if (!bigEventBgmFlag_) {
				bigEventBgmFlag_ = true;
				ap_.sndMana_.StopBgm ();
				ap_.sndMana_.PlayBgm (3, true);
			}// if

			// ***************************************************************
			// ***************************************************************
			if (bigEventWindowType_ == 0) {
				// Phase 0 runs the sales animation, and phase 1 hands control to dialog_.
				if (winExeNum_ == 0) {
					// 終了処理を行うかどうかの判定を呼び出す
					bigEventEndWait_--;
					// Sales continue while the sale rate is non-negative and the 300-frame limit
					// has not run out.
					if (0 <= winCom_.comicSaleRate_ && 0 < bigEventEndWait_) {
						// ***************************************************************
						// 漫画の値段表示
						// ***************************************************************
						gc_.SetSoftLabel (string.Empty, string.Empty, null, null);
						// On every fifth frame, five sales steps are applied at once.
						bigEventSaleAddWait_++;
						if (bigEventSaleAddWait_ % 5 == 0) {
							for (int i = 0; i < 5; i++) {
								// 冊数を増やす
								winCom_.comicSaleAllNum_ += winCom_.comicSaleRate_;
								// 前回の平均値
								int pastKakaku = 0;
								// The first values of all rankHistory entries except the newest
								// are averaged; e.g. [10], [20], [60] give (10 + 20) / 2 = 15 as
								// the past value and 60 as the newest. The divisor is Size() - 1,
								// so the history needs at least two entries.
								for (int j = 0;j < winCom_.rankHistory.Size () - 1; j++) {
									pastKakaku += ((int[])winCom_.rankHistory.ElementAt (j))[0];
								}// for
								pastKakaku /= winCom_.rankHistory.Size () - 1;
								// 最新
								int newKakaku = ((int[])winCom_.rankHistory.LastElement ())[0];
								// 引き算する
								bigEventSubRate_ = CanvasEx.GetRand (gc_, newKakaku, pastKakaku);
								winCom_.comicSaleRate_ -= bigEventSubRate_;
								// 入手金額 マイナスになる値は切り捨てて扱う
								if (0 < winCom_.comicSaleRate_ / 160) {
									ap_.player.haveMoney += winCom_.comicSaleRate_ / 160;
								} else {
									if (CanvasEx.GetRandInt (gc_, 4) == 0) {
										ap_.player.haveMoney += CanvasEx.GetRand (gc_, 1, 2);
									}// if
								}// if
							}// for
						}// if
						// The sale rate builds up in bigEventNextWait_, and each 1000 of it pays
						// for one spawned human.
						bigEventNextWait_ += winCom_.comicSaleRate_;
						// bigEventHumanWait_ drops once per loop pass; while it stays non-negative
						// the loop breaks, so spawns are spaced by the random 5 to 20 reset even
						// when plenty of rate has built up.
						while (1000 < bigEventNextWait_) {
							// 生成周期ずらし
							bigEventHumanWait_--;
							if (bigEventHumanWait_ < 0) {
								bigEventHumanWait_ = CanvasEx.GetRand (gc_, 5, 20);
								if (0 < bigEventNextWait_ - 1000) {
									bigEventNextWait_ -= 1000;
								}// if
								int[] useList = new int[]{2, 3};
								script.ComicData theme = ap_.comTheme_[winCom_.setting_[1]];
								script.ComicData stage = ap_.comStage_[winCom_.setting_[2]];
								int useHumanNum = 0;
								// ファン出現率 高
								if (CanvasEx.GetRandInt (gc_, 100) <= 50) {
									if (CanvasEx.GetRandInt (gc_, 2) == 0) {
										useHumanNum = script.Publisher.miniCharList_[theme.goodFan_][CanvasEx.GetRandInt (gc_, script.Publisher.miniCharList_[theme.goodFan_].Length)];
									} else {
										useHumanNum = script.Publisher.miniCharList_[stage.goodFan_][CanvasEx.GetRandInt (gc_, script.Publisher.miniCharList_[stage.goodFan_].Length)];
									}// if
								} else {
									useHumanNum = CanvasEx.GetRandInt (gc_, ap_.guestImage.GetImg ().Length);
								}// if
								// The kind is picked at random from 2 or 3, and the last argument
								// is 0 here and 1 in the movie phase.
								objects.ObjectBase human = objects.ObjectBase.CreateMiniHuman (useHumanNum, useList[CanvasEx.GetRandInt (gc_, useList.Length)], 0);
								bigEventHumans_.AddElement (human);
							} else {
								break;
							}// if
						}// while
					} else {
						// 終了処理
						if(bigEventHumans_.Size() <= 0){
							if(CanvasEx.GetKeyD(gc_, Canvas.KEY_OK)){
								ap_.ExeFixedEvent (ap_.subEvent, 36, true, string.Empty, winCom_, winPub_);
								return true;
							}// if 次へボタンを押したら終了
						}// if
					}// if
					
					// ***************************************************************
					// 人動作
					// ***************************************************************
					for (int i = bigEventHumans_.Size () - 1; 0 <= i; i--) {
						objects.ObjectBase human = (objects.ObjectBase)bigEventHumans_.ElementAt (i);
						if (human.Process ()) {
							bigEventHumans_.RemoveElement (human);
						}// if
					}// for
				} else if (winExeNum_ == 1) {
					return dialog_.Process ();
				}// if 
			}// if

			// ***************************************************************
			// ***************************************************************
			if (bigEventWindowType_ == 1) {
				// The step size is the starting count divided by a random 45 to 50, e.g. 26000 /
				// 50 = 520.
				long useRate = bigEventMovieSubRate_ / CanvasEx.GetRand (gc_, 45, 50);
				bigEventMovieColWait_++;
				if (0L < bigEventMovieCount_) {
					// Every fifth frame, one step moves from the remaining count to the viewer
					// total. The last step can take the count below zero, which still ends the
					// phase.
					if (bigEventMovieColWait_ % 5 == 0) {
						bigEventSubRate_ = (int)useRate;
						bigEventMovieColWait_ = 0;
						bigEventMovieCount_ -= useRate;
						bigEventMovieHumanNum_ += useRate;
					}// if
				}// if
				// New humans arrive every 4 to 6 frames while at least half of the starting count
				// remains.
				if (bigEventMovieSubRate_ * 50L / 100L <= bigEventMovieCount_) {
					bigEventNextWait_--;
					if (bigEventNextWait_ < 0) {
						bigEventNextWait_ = CanvasEx.GetRand (gc_, 4, 6);
						int[] useList = new int[]{2, 3};
						script.ComicData theme = ap_.comTheme_[winCom_.setting_[1]];
						script.ComicData stage = ap_.comStage_[winCom_.setting_[2]];
						int useHumanNum = 0;
						// ファン出現率 高
						if (CanvasEx.GetRandInt (gc_, 100) <= 50) {
							if (CanvasEx.GetRandInt (gc_, 2) == 0) {
								useHumanNum = script.Publisher.miniCharList_[theme.goodFan_][CanvasEx.GetRandInt (gc_, script.Publisher.miniCharList_[theme.goodFan_].Length)];
							} else {
								useHumanNum = script.Publisher.miniCharList_[stage.goodFan_][CanvasEx.GetRandInt (gc_, script.Publisher.miniCharList_[stage.goodFan_].Length)];
							}// if
						} else {
							useHumanNum = CanvasEx.GetRandInt (gc_, ap_.guestImage.GetImg ().Length);
						}// if
						objects.ObjectBase human = objects.ObjectBase.CreateMiniHuman (useHumanNum, useList[CanvasEx.GetRandInt (gc_, useList.Length)], 1);
						// Each new human's go-home wait is 5 frames for every human already in the
						// list, which staggers their departures.
						human.miniHumanGoHomeWait_ = bigEventHumans_.Size () * 5;
						bigEventHumans_.AddElement (human);
					}// if
				} else {
					// Once the count falls below half, the window waits 80 more frames and then
					// clears miniHumanGoHomeFlag_ on every human.
					bigEventMovieWaitCount_++;
					if (80 < bigEventMovieWaitCount_) {
						for (int i = bigEventHumans_.Size () - 1; 0 <= i; i--) {
							objects.ObjectBase human = (objects.ObjectBase)bigEventHumans_.ElementAt (i);
							human.miniHumanGoHomeFlag_ = 0;
						}// for
					}// if
				}// if

				// 人動作
				for (int i = bigEventHumans_.Size () - 1; 0 <= i; i--) {
					objects.ObjectBase human = (objects.ObjectBase)bigEventHumans_.ElementAt (i);
					if (human.Process ()) {
						bigEventHumans_.RemoveElement (human);
					}// if
				}// for

				// The phase ends when the count is used up, every human has left and OK is
				// pressed. The viewers are then stored on the comic; a new record also updates
				// netRank_, adds 20000 to eventAfterAddMoney_ and runs event 60, and any other
				// result runs event 61.
				if (bigEventHumans_.Size () <= 0 && bigEventMovieCount_ <= 0L) {
					if (CanvasEx.GetKeyD (gc_, Canvas.KEY_OK)) {
						winCom_.movieGuestNum_ = bigEventMovieHumanNum_;
						if (ap_.player.netRank_.movieGuest_ < bigEventMovieHumanNum_) {
							ap_.player.netRank_.movieGuest_ = bigEventMovieHumanNum_;
							ap_.eventAfterAddMoney_ += 20000L;
							ap_.ExeFixedEvent (60);
						} else {
							ap_.ExeFixedEvent (61);
						}// if 
						return true;
					}// if 次へボタンを押したら終了
				}// if
			}// if
			return false;
		}// ProBigEvent()
		/// <summary>
		/// 漫画発売大型イベントの描画
		/// </summary>
		/// <param name="g">グラフィックス</param>
		private void DrawBigEvent (Graphics g) {
			// 窓背景
			g.SetColor (18, 71, 106);
			// This first fill covers the whole window; the second, lighter fill leaves a band at
			// the top and bottom.
			GraphicsEx.FillRectEx (g, 0, 0, 240, 240);
			g.SetColor (36, 138, 194);
			GraphicsEx.FillRectEx (g, 0, 23, 240, 196);
			
			// 窓と文字列が送られてきて表示
			GraphicsEx.DrawImageEx (g, ap_.commonImg.GetImg (10), 0, 0);
			if (bigEventWindowType_ == 0) {
				g.SetColor (255, 255, 255);
				GraphicsEx.DrawAnchorString (g, winCom_.name_, 120, 43, 2);
				GraphicsEx.DrawAnchorString (g, "杂志发卖开始", 120, 60, 2);
				GraphicsEx.DrawStringEx (g, "销量", 56, 202);
				GraphicsEx.DrawAnchorString (g, CanvasEx.CommaSeparate (winCom_.comicSaleAllNum_) + "册", 183, 202, 4);
				// The debug values are shown only when DEBUG_INFO is on and debug flag 36 is set.
				if (main.AppData.DEBUG_INFO) {
					if (main.AppData.GetDebugFlag (36)) {
						GraphicsEx.DrawStringEx (g, "rate=" + winCom_.comicSaleRate_ + "sub=" + bigEventSubRate_, 56, 218);
						GraphicsEx.DrawStringEx (g, "human num=" + bigEventHumans_.Size (), 56, 234);
					}// if
				}// if
			}// if
			if (bigEventWindowType_ == 1) {
				g.SetColor (255, 255, 255);
				GraphicsEx.DrawAnchorString (g, winCom_.name_, 120, 43, 2);
				GraphicsEx.DrawAnchorString (g, "电影化", 120, 60, 2);
				GraphicsEx.DrawStringEx (g, "观影人数", 56, 202);
				GraphicsEx.DrawAnchorString (g, CanvasEx.CommaSeparate (bigEventMovieHumanNum_) + "人", 203, 202, 4);
				if (main.AppData.DEBUG_INFO) {
					if (main.AppData.GetDebugFlag (36)) {
						GraphicsEx.DrawStringEx (g, "org=" + CanvasEx.CommaSeparate (winCom_.comicSaleAllNum_) + "rate=" + bigEventMovieCount_ + "sub=" + bigEventSubRate_, 6, 218);
						GraphicsEx.DrawStringEx (g, "human num=" + bigEventHumans_.Size (), 56, 234);
					}// if
				}// if
				// bestImage
				blinkCount_.BlinkCount ();
				if (ap_.player.netRank_.movieGuest_ < bigEventMovieHumanNum_ && blinkCount_.GetFlag ()) {
					GraphicsEx.DrawImageEx (g, ap_.commonImg.GetImg (14), 143, 174, 111, 147, 38, 14);
				}// if
				if (bigEventHumans_.Size () <= 0 && bigEventMovieCount_ <= 0L && blinkCount_.GetFlag ()) {
					GraphicsEx.DrawImageEx (g, ap_.commonImg.GetImg (1), 175, 207, 102, 21, 7, 6);
				}// if
			}// if

			if (bigEventWindowType_ == 0) {
				// The back image is centred across the 240-pixel width; image 26 is used for sales
				// and 27 for the movie.
				int useImageWidth = ap_.commonImg.GetImg (26).GetWidth ();
				int[] useImagePos = GraphicsEx.GetAnchorPos (useImageWidth, 0, 0, 0, 240, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
				GraphicsEx.DrawImageEx (g, ap_.commonImg.GetImg (26), useImagePos[0], 94);
			}// if
			if (bigEventWindowType_ == 1) {
				int useImageWidth = ap_.commonImg.GetImg (27).GetWidth ();
				int[] useImagePos = GraphicsEx.GetAnchorPos (useImageWidth, 0, 0, 0, 240, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
				GraphicsEx.DrawImageEx (g, ap_.commonImg.GetImg (27), useImagePos[0], 80);
			}// if
			
			// Each human goes into the z-sort list as type 7 with its list index, keyed by its
			// position with y shifted by 86016. The sorted list then sets the order in which
			// humans are drawn.
			ap_.ZSortListClear ();
			if (0 < bigEventHumans_.Size ()) {
				for (int i = 0; i < bigEventHumans_.Size (); i++) {
					objects.ObjectBase human = (objects.ObjectBase)bigEventHumans_.ElementAt (i);
					ap_.InsertGameObject (7, i, human.pos_.x, human.pos_.y + 86016);
				}// for
				ap_.Zsort ();
				for (int i = 0; i < ap_.ZSortList.Length; i++) {
					int useType = ap_.ZSortList[i][0];
					if (useType == 7) {
						objects.ObjectBase human = (objects.ObjectBase)bigEventHumans_.ElementAt (ap_.ZSortList[i][1]);
						human.Draw (g);
					}// if
				}// for
			}// if

			// Images 153 and 154 are placed at the x computed from the widths of 26 and 27 and
			// drawn after the humans, so they cover them.
			if (bigEventWindowType_ == 0) {
				int useImageWidth = ap_.commonImg.GetImg (26).GetWidth ();
				int[] useImagePos = GraphicsEx.GetAnchorPos (useImageWidth, 0, 0, 0, 240, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
				GraphicsEx.DrawImageEx (g, ap_.commonImg.GetImg (153), useImagePos[0], 94);
			}// if
			if (bigEventWindowType_ == 1) {
				int useImageWidth = ap_.commonImg.GetImg (27).GetWidth ();
				int[] useImagePos = GraphicsEx.GetAnchorPos (useImageWidth, 0, 0, 0, 240, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);
				GraphicsEx.DrawImageEx (g, ap_.commonImg.GetImg (154), useImagePos[0], 80);
			}// if


			// The prompt appears when the sales-phase continue condition no longer holds and no
			// humans remain, matching the point where ProBigEvent starts accepting OK.
			if (0 <= winCom_.comicSaleRate_ && 0 < bigEventEndWait_) {
			} else {
				if (bigEventHumans_.Size () <= 0 && blinkCount_.BlinkCount ()) {
					GraphicsEx.DrawImageEx (g, ap_.commonImg.GetImg (1), 175, 207, 102, 21, 7, 6);
				}// if
			}// if
			if (dialog_ != null) {
				dialog_.Draw (g);
			}// if

			AddTouchListEx (2, 0, 0, 0, 0, 0, null);
		}// DrawBigEvent()
		
		// ***************************************************************
		// オブジェクト選択
		// ***************************************************************
		/// <summary>
		/// オブジェクト選択
		/// </summary>
		/// <param name="after">終了判定順</param>
		/// <param name="obj">Object.</param>
		public static EventWindow CreateObjSelectWindow (int after, objects.RoomObject obj) {
			// winFocus_[0] holds the object type now installed, and winFocus_[1] holds the cursor
			// within selectObjList_.
			EventWindow res = new EventWindow (12, after, 2);
			res.roomObj_ = obj;
			// The object's starting name is copied into orgObjName_.
			res.orgObjName_ = JString.New (res.ap_.objData_[obj.defType][obj.objType_].name);
			res.winFocus_[0] = obj.objType_;
			res.selectObjDefType_ = obj.defType;
			// Unused slots are marked with int.MinValue, and the indices of items whose second
			// value is 0 are packed at the front; e.g. values [0, 1, 0] give [0, 2, MinValue].
			res.selectObjList_ = new int[res.ap_.player.itemList[res.selectObjDefType_].Length];
			for (int i = 0; i < res.selectObjList_.Length; i++) {
				res.selectObjList_[i] = int.MinValue;
			}// for
			int useCount = 0;
			for (int i = 0; i < res.ap_.player.itemList[res.selectObjDefType_].Length; i++) {
				if (res.ap_.player.itemList[res.selectObjDefType_][i][1] == 0) {
					res.selectObjList_[useCount] = i;
					useCount++;
				}// if
			}// for
			// Six slots each hold the parameter change and its sliding offset, one for each of the
			// six parameter totals compared in ProObjSelect.
			res.selectObjPointPos_ = new int[6];
			res.selectObjTmpPoint_ = new int[6];
			return res;
		}// CreateObjSelectWindow()
		/// <summary>
		/// オブジェクト選択の処理
		/// </summary>
		/// <returns>is check</returns>
		private bool ProObjSelect () {
			// 動かしていい所
			if (winExeNum_ == 0) {
				// At cursor 0 there is no detail label. Elsewhere the detail key pushes a
				// CreateParamUp window to the front of subEvent and leaves this window open.
				if (winFocus_[1] == 0) {
					gc_.SetSoftLabel (string.Empty, "返回", null, null);
					if (CanvasEx.GetKeyD (gc_, Canvas.KEY_CANCEL)) {
						return true;
					}// if
				} else {
					gc_.SetSoftLabel ("详细", "返回", null, null);
					if (CanvasEx.GetKeyD (gc_, Canvas.KEY_CANCEL)) {
						return true;
					}// if
					if (CanvasEx.GetKeyD (gc_, 2097152)) {
						script.ObjectData work = ap_.objData_[selectObjDefType_][selectObjList_[winFocus_[1]]];
						ap_.subEvent.InsertElementAt (CreateParamUp (-1, work.param, "器材详细", work.name, false, work.effectWord_, selectObjDefType_, selectObjList_[winFocus_[1]]), 0);
						return false;
					}// if
				}// if
				// 選択可能数
				int useCount = 0;
				// Valid entries are packed at the front, so cursor values 0 to useCount - 1 always
				// map to real item indices.
				for (int i = 0; i < selectObjList_.Length; i++) {
					if (selectObjList_[i] != int.MinValue) {
						useCount++;
					}// if
				}// for
				if (0 < useCount) {
					if (CanvasEx.GetKeyDtoA (gc_, Canvas.KEY_UP)) {
						// selectObjWorkFocus_ is the top row of a five-row view. Moving up past
						// the top scrolls it, and wrapping to the last item shows the last five,
						// e.g. with 7 items, moving up from 0 gives cursor 6 and top row 2.
						winFocus_[1] = (winFocus_[1] - 1 + useCount) % useCount;
						
						if (4 < useCount) {
							if (winFocus_[1] < selectObjWorkFocus_) {
								selectObjWorkFocus_--;
							}// if
							if (winFocus_[1] == useCount - 1) {
								selectObjWorkFocus_ = useCount - 5;
							}// if
						}// if アイテムの数が5以上だったら表示相殺
						if (winFocus_[1] == 0) {
							selectObjWorkFocus_ = 0;
						}// if 横で一周してたら表示最初に
					}// if
					if (CanvasEx.GetKeyDtoA (gc_, Canvas.KEY_DOWN)) {
						winFocus_[1] = (winFocus_[1] + 1) % useCount;
						
						if (4 < useCount) {
							// Moving down past the fifth visible row scrolls the view by one, and
							// wrapping back to 0 resets the view.
							if (selectObjWorkFocus_ + 5 - 1 < winFocus_[1]) {
								selectObjWorkFocus_++;
							}// if
						}// if アイテムの数が5以上だったら表示相殺
						if (winFocus_[1] == 0) {
							selectObjWorkFocus_ = 0;
						}// if 横で一周してたら表示最初に
					}// if
				}// if
				// 決定キーなら
				if (CanvasEx.GetKeyD (gc_, Canvas.KEY_OK)) {
					// Nothing happens when the current object is chosen again. Otherwise the item
					// needs a positive stock count, or must be index 0, which is allowed with no
					// stock.
					if (winFocus_[0] != selectObjList_[winFocus_[1]]) {
						if (0 < ap_.player.itemList[selectObjDefType_][selectObjList_[winFocus_[1]]][0] ||
						    (selectObjList_[winFocus_[1]] == 0)) {
							// 装備前にパラメータ取得
							int[] totalParam = new int[6];
							// The totals are copied before the change so they can be compared with
							// the totals after the change.
							int[] totalParamTmp = ap_.player.GetTotalParam ();
							for (int i = 0; i < totalParam.Length; i++) {
								totalParam [i] = totalParamTmp [i];
							}// for
							if(0 <= ap_.player.itemList[selectObjDefType_][selectObjList_[winFocus_[1]]][0] - 1 ||
							   (selectObjList_[winFocus_[1]] == 0)){
								// Swap: the chosen item's stock drops by one, the old item's stock
								// rises by one, and the room object is initialised with the new
								// type.
								ap_.player.itemList[selectObjDefType_][selectObjList_[winFocus_[1]]][0]--;
								ap_.player.itemList[selectObjDefType_][winFocus_[0]][0]++;
								// ***************************************************************
								// 初期化で履歴が消える
								// ***************************************************************
								roomObj_.Init (roomObj_.defType, selectObjList_[winFocus_[1]], roomObj_.angle_);
								winFocus_[0] = selectObjList_[winFocus_[1]];
							}// if 無装備じゃなかったら
							// The next phase is 2 by default; it becomes 1, the blink phase, if
							// any of the six totals changed.
							refreshBackImgFlag_ = true;
							// 次の窓へ
							winExeNum_ = 2;

							// ***************************************************************
							// 装備後にパラメータ取得
							// ***************************************************************
							ap_.player.UpdateEquip ();
							int[] totalParam2 = ap_.player.GetTotalParam ();
							for (int i = 0; i < selectObjTmpPoint_.Length; i++) {
								// Each change is the new total minus the old one, and a changed
								// value starts its slide at +65536 or -65536 depending on its
								// sign.
								selectObjTmpPoint_[i] = totalParam2[i] - totalParam[i];
								if (selectObjTmpPoint_[i] != 0) {
									if (0 < selectObjTmpPoint_[i]) {
										selectObjPointPos_[i] = 65536;
									} else {
										selectObjPointPos_[i] = -65536;
									}// if
								}// if
							}// for
							// 動かす
							for (int i = 0; i < selectObjTmpPoint_.Length; i++) {
								if (selectObjTmpPoint_[i] != 0) {
									winExeNum_ = 1;
								}// if
							}// for
						}// if 取得確認
					}// if 違う番号なら
				}// if
			} else if (winExeNum_ == 1) {
				gc_.SetSoftLabel (string.Empty, string.Empty, null, null);
				// 点滅
				winBlinkCount_.BlinkCount ();
				// After the blink counter passes 8, the window moves on to the slide phase.
				if (8 < winBlinkCount_.GetPassCount ()) {
					winExeNum_ = 2;
				}// if
			} else if (winExeNum_ == 2) {
				bool readyFlag = true;
				
				// 位置動かす
				for (int i = 0; i < selectObjPointPos_.Length; i++) {
					if (selectObjPointPos_[i] < 0) {
						readyFlag = false;
						selectObjPointPos_[i] += 6144;
						if (0 < selectObjPointPos_[i]) {
							selectObjPointPos_[i] = 0;
						}// if
					}// if
					if (0 < selectObjPointPos_[i]) {
						readyFlag = false;
						selectObjPointPos_[i] -= 6144;
						if (selectObjPointPos_[i] < 0) {
							selectObjPointPos_[i] = 0;
						}// if
					}// if
				}// for
				gc_.SetSoftLabel (string.Empty, string.Empty, null, null);
				if (readyFlag && CanvasEx.GetKeyD (gc_, Canvas.KEY_OK)) {
					return true;
				}// if キーが押されて終わり
			}// if
			return false;
		}// ProObjSelect()
	}// class
}// namespace
