/*
 * Builds, advances and draws several event windows for a serialized comic: the weekly serial
 * summary, a completion balloon, a volume-sale announcement and the start of a plan.
 * CreateNextSerial runs once after a chapter is finished. It pays the fee, works out this week's
 * rank and appends it to rankHistory, then either closes the serial or prepares the menu.
 * ProNextSerial and DrawNextSerial both branch on winExeNum_: 0 is a closing talk, 1 the
 * three-item menu, 2 the creation dialog, 3 the rest talk and 4 the end-serial talk. Each Pro
 * method returns true once its event is over.
 */
using System;

namespace resource
{
	/**
	 * 本项目使用的额外对象。
	 */
	public partial class EventWindow
	{
		/**
		 * 创作阶段的总结界面建立。
		 */
		public static EventWindow CreateNextSerial(int after)
		{
			EventWindow ew = new EventWindow(TYPE_NEXT_SERIAL, after, 1);
	
			// The serial comic comes from serialIndex_, and its publisher from the player's road
			// and requestIndex_.
			Comic com = ew.ap_.GetComic(ew.ap_.player.serialIndex_);
			script.Publisher pub = ew.ap_.publishData_[ew.ap_.player.myRoad_][ew.ap_.player.requestIndex_];

			com.createEndFlag_ = 1;
			com.createNowPeriod_ = 0;
			int[] st = ew.ap_.player.stateList;
			// Entries 2, 3 and 4 of stateList are written as the year, month and day of this
			// chapter's end.
			com.serialEndDay_ = "" + st[2] + "年" + st[3] + "月" + st[4] + "日";

			bool grandFinalCheck = false;
			// createType_ 3 is what a rest week sets in ProNextSerial. After a rest no fee is
			// paid, and grandFinalCheck keeps the top band out of the ranking below.
			if (ew.ap_.player.createType_ != 3) {
				// The bonus is 50 per serial after the first. An exeSerialNum_ of 4 gives 150, and
				// 0 would give -50, which is clamped to 0.
				int pBonus = (pub.exeSerialNum_ - 1) * 50;
				if (pBonus < 0) {
					pBonus = 0;
				}
				if (main.AppData.DEBUG_INFO) {
					bririlin.unity.util.Log.Info("add count=" + pub.exeSerialNum_ + "pay=" + pBonus);
				}
				
				// The popup shows the same sum that is added to haveMoney.
				ew.ap_.player.haveMoney += pub.GetPayDefault() + pBonus;
				main.AppData.GetInstance().popUpMessage.AddElement(CreatePopUpMessage(-1, pub.headID_, pub.bodyID_, "这是今天的稿费…\n"+(pub.GetPayDefault() + pBonus)+"万円", 0, 0));
			}
			else {
				grandFinalCheck = true;
			}
			ew.ap_.player.createStep_ = 0;

			// param_ is copied into oldSerialParam_ before it is zeroed further down.
			// ProNextSerial hands the copy to the creation dialog. serialAveParam_ accumulates the
			// weekly values.
			ew.oldSerialParam_ = new int[com.param_.Length];
			for (int i = 0; i < com.param_.Length; i++) {
				com.serialAveParam_[i] += com.param_[i];
				ew.oldSerialParam_[i] = com.param_[i];
			}

			//进行排名计算。
			int point = pub.ColComicPoint(com, grandFinalCheck);
			// The thresholds are read only after ColComicPoint, and read again after the second
			// call in the recalculation, so they are always taken as that call leaves them.
			int[] rankList = pub.rankingList_;
			int setRank = int.MaxValue;
			int n;
			if (main.AppData.DEBUG_INFO) {
				bririlin.unity.util.Log.Info("rank judg point=" + point);

				main.AppData.debugComicStr_ += "rank judg point=" + point + "\n";
			
				for (n = 0; n < rankList.Length; n++) {
					bririlin.unity.util.Log.Info("rank:" + n + ":" + rankList[n]);
					main.AppData.debugComicStr_ += "rank:" + n + ":" + rankList[n] + "\n";
				}
				bririlin.unity.util.Log.Info("\n");
			}
			if (main.AppData.DEBUG_INFO && main.AppData.GetDebugFlag(37)) {
				mySystem.ui.CanvasEx.ShowDialog(string.Empty, main.AppData.debugComicStr_);
				main.AppData.debugComicStr_ = string.Empty;
			}
		
			int rank = -1;
			// Thresholds are checked from the highest bar down, and the first one the point meets
			// picks a band code from 19 to 23 and a random rank range. For example, a point below
			// rankList[0] but at least rankList[1] gives band 20 and a rank drawn from 2 to 7.
			if (rankList[0] <= point && !grandFinalCheck) {
				rank = 19;
				setRank = mySystem.ui.CanvasEx.GetRand(ew.gc_, 1, 3);//第ー排名范围
			}
			else if (rankList[1] <= point) {
				rank = 20;
				setRank = mySystem.ui.CanvasEx.GetRand(ew.gc_, 2, 7);//第二排名范围
			}
			else if (rankList[2] <= point) {
				rank = 21;
				setRank = mySystem.ui.CanvasEx.GetRand(ew.gc_, 6, 12);//3位
			}
			else if (rankList[3] <= point) {
				rank = 22;
				setRank = mySystem.ui.CanvasEx.GetRand(ew.gc_, 10, 15);//4位
			}
			else {
				rank = 23;
				setRank = mySystem.ui.CanvasEx.GetRand(ew.gc_, 15, 20);//5位
				// Falling into the bottom band counts toward serialEndCount_ only from the fifth
				// serial on.
				if (5 <= com.serialNum_) {
					com.serialEndCount_++;
				}
			}
		
			int[] knowEffectHistory = com.knowEffectHistory_;
			// The last entry of knowEffectHistory_ is the current effect, and int.MinValue means
			// there is none.
			int effectId = knowEffectHistory[knowEffectHistory.Length - 1];
			
			//对禁忌效果进行补正
			if (effectId != int.MinValue && rank == 19) {
				if (ew.ap_.knowEffect_[effectId].effectType_ == 1) {
					if (main.AppData.DEBUG_INFO) {
						bririlin.unity.util.Log.Info("rank_1_ok");
					}
					setRank = 1;
				}
				else {
					setRank = mySystem.ui.CanvasEx.GetRand(ew.gc_, 2, 3);//效果不是1的话，在这里选择就行了
					if (main.AppData.DEBUG_INFO) {
						bririlin.unity.util.Log.Info("rank_2_3_ok");
					}
				}
			}
		
		

			// rankOneCount_ is a countdown. Reaching first place sets it to 3–5, and each top-band
			// week without first place lowers it by one. For example, a count of 1 and a draw of 3
			// gives 0, which forces first place and starts a new countdown.
			if (rank == 19 && setRank == 1) {
				//如果是1位的话，新设定一个可以持续的回合数
				ew.ap_.player.rankOneCount_ = mySystem.ui.CanvasEx.GetRand(ew.gc_, 3, 5);
			}
			else if (rank == 19 && setRank != 1) {
				//如果不是1位的话减少一个回合数来设置排名
				ew.ap_.player.rankOneCount_--;

				if (ew.ap_.player.rankOneCount_ <= 0) {
					ew.ap_.player.rankOneCount_ = mySystem.ui.CanvasEx.GetRand(ew.gc_, 3, 5);
					setRank = 1;//等于0的话强制设定为第一名
				
					if (main.AppData.DEBUG_INFO) {
						bririlin.unity.util.Log.Info("强制1位");
					}
				}
			}
		

			// Walks rankHistory from oldest to newest, without this week's rank, which is only
			// appended further down. Each rank number larger than the reference counts as a drop
			// and becomes the new reference, and any other value resets the count. For example, 2,
			// 4, 6, 9 reaches three drops and sets the flag that ProNextSerial checks for event 41
			// when resting.
			ew.nextRankDownFlag_ = false;
			if (0 < com.rankHistory.Size()) {
				int oldRank3Ago = ((int[])com.rankHistory.ElementAt(0))[0];
				int rankDownCount = 0;
				for (int i = 1; i < com.rankHistory.Size(); i++) {
					if (oldRank3Ago < ((int[])com.rankHistory.ElementAt(i))[0]) {
						oldRank3Ago = ((int[])com.rankHistory.ElementAt(i))[0];
						rankDownCount++;
						if (3 <= rankDownCount) {
							ew.nextRankDownFlag_ = true;
							break;
						}
					}
					else {
						rankDownCount = 0;
					}
				}
			}

		

			//新连载顺序有排名下降时，重新判定上限值
			if (0 < com.rankHistory.Size()) {
				// Last week's rank is the last entry. From 3, a new rank of 11 exceeds 3 + 7 and
				// triggers a recalculation with the top band left out.
				int oldRank = ((int[])com.rankHistory.LastElement())[0];
				if (oldRank + 7 < setRank) {
					if (main.AppData.DEBUG_INFO) {
						bririlin.unity.util.Log.Info("顺序下降，重新计算。");
					}
					point = pub.ColComicPoint(com, true);
					rankList = pub.rankingList_;
				
					if (rankList[1] <= point) {
						rank = 20;
						setRank = mySystem.ui.CanvasEx.GetRand(ew.gc_, 2, 7);//第二排名范围
					}
					else if (rankList[2] <= point) {
						rank = 21;
						setRank = mySystem.ui.CanvasEx.GetRand(ew.gc_, 6, 12);//3位
					}
					else if (rankList[3] <= point) {
						rank = 22;
						setRank = mySystem.ui.CanvasEx.GetRand(ew.gc_, 10, 15);//4位
					}
					else {
						rank = 23;
						setRank = mySystem.ui.CanvasEx.GetRand(ew.gc_, 15, 20);//5位
						if (5 <= com.serialNum_) {
							com.serialEndCount_++;
						}
					}
				}
			}

		



			// The effect is read again. A type 2 effect blocks the setting-based recovery below.
			effectId = com.knowEffectHistory_[com.knowEffectHistory_.Length - 1];
			bool badEffectFlag = false;
			if (effectId != int.MinValue && ew.ap_.knowEffect_[effectId].effectType_ == 2) {
				badEffectFlag = true;
				if (main.AppData.DEBUG_INFO) {
					bririlin.unity.util.Log.Info("know bad check");
				}
			}
			// Applies only when setting_[3] rose since last week and there is at least one earlier
			// rank.
			if (com.oldSettingKnow_ < com.setting_[3] && !badEffectFlag && 0 < com.rankHistory.Size()) {
				int diff = com.setting_[3] - com.oldSettingKnow_;
				int rank3Ago = ((int[])com.rankHistory.LastElement())[0];
				// The adjustment happens only when the new rank is no better than last week's.
				// Depending on the rise diff, it either keeps last week's rank or improves on it.
				// A diff of 5 matches the first branch. Diffs from 21 to 49 and above 200 reach
				// the final branch, which always improves by 4–8.
				if (rank3Ago <= setRank) {
					if (0 <= diff && diff <= 5) {
						if (mySystem.ui.CanvasEx.GetRandInt(ew.gc_, 10) == 0) {
							// Example: last week 6 and diff 3 give 6 nine times in ten, and
							// otherwise 4 or 5.
							setRank = rank3Ago - mySystem.ui.CanvasEx.GetRand(ew.gc_, 1, 2);
						}
						else {
							setRank = rank3Ago;
						}
					}
					else if (5 <= diff && diff <= 20) {
						if (mySystem.ui.CanvasEx.GetRandInt(ew.gc_, 5) == 0) {
							setRank = rank3Ago - mySystem.ui.CanvasEx.GetRand(ew.gc_, 1, 2);
						}
						else {
							setRank = rank3Ago;
						}
					}
					else if (50 <= diff && diff <= 100) {
						if (mySystem.ui.CanvasEx.GetRandInt(ew.gc_, 2) == 0) {
							setRank = rank3Ago - mySystem.ui.CanvasEx.GetRand(ew.gc_, 2, 4);
						}
						else {
							setRank = rank3Ago;
						}
					}
					else if (100 <= diff && diff <= 200) {
						if (mySystem.ui.CanvasEx.GetRandInt(ew.gc_, 2) == 0) {
							setRank = rank3Ago - mySystem.ui.CanvasEx.GetRand(ew.gc_, 3, 5);
						}
						else {
							setRank = rank3Ago;
						}
					}
					else {
						setRank = rank3Ago - mySystem.ui.CanvasEx.GetRand(ew.gc_, 4, 8);
					}

					// Rank 1 is the floor, so a large improvement cannot go to zero or below.
					if (setRank <= 1) {
						setRank = 1;
					}
				
					if (main.AppData.DEBUG_INFO) {
						bririlin.unity.util.Log.Info("old=" + rank3Ago + "now=" + setRank);
					}
				}
			}
			// Saving the setting every week makes next week's diff measure only next week's
			// change.
			com.oldSettingKnow_ = com.setting_[3];

		

			// Ranks are stored as one-element arrays. Every reader casts to int[] and reads index
			// 0.
			com.rankHistory.AddElement(new int[]{ setRank });
			// param_ is cleared only after it has been added to serialAveParam_ and copied.
			for (n = 0; n < com.param_.Length; n++) {
				com.param_[n] = 0;
			}
		
			// By default ProNextSerial opens on the menu. The final-chapter path below switches it
			// to 0 instead.
			ew.winExeNum_ = 1;


			bool readOneFlag = false;
			ew.grandFinal_ = false;
		
			//最終話だった場合
			if (com.serialState_ == 2) {
				// Ending before the maximum only shows a farewell talk. Reaching the maximum adds
				// the reprint reward.
				if (com.serialNum_ < pub.maxSerialNum_) {
				
					string[] talk = new string[]{"辛苦了\n这样的话" + com.name_ + "连在就结束了", "下次能再连载一些日子就好了", "告辞了"};
					ew.dialog_ = CreateTalkWindow(-1, pub.headID_, pub.bodyID_, pub.name, talk, string.Empty);
				}
				else {
					// One third of total sales, cut to whole ten-thousands, with a floor of 50000.
					// Example: 1,234,567 gives 411,522, which becomes 410,000.
					long comicNum = com.comicSaleAllNum_ / 3L / 10000L * 10000L;//全卷数量的1/3
					if (comicNum <= 50000L) {
						comicNum = 50000L;
					}
				
					//没有进行卷末总结的卷数倍额外加算
					for (n = 0; n < com.serialEventFlag_.Length; n++) {
						if (com.serialEventFlag_[n] == 0) {
							int t = n / 3 + 1 + 10;
							comicNum = comicNum * t / 12L;
						}
					}
				
					// Half the run is counted as sold, and money grows by that half divided by
					// 220. For 375,833 that is 187,916 copies and 854 money.
					com.comicSaleAllNum_ += comicNum / 2L;//卖出去的话一半的数量
					ew.ap_.player.haveMoney += comicNum / 2L / 220L;
				
					string[] talk = new string[]{"到达了最大连载回数，辛苦您了。", com.name_ + "对，此后\n" + mySystem.ui.CanvasEx.CommaSeparate(comicNum / 2L) + "要进行增印", mySystem.ui.CanvasEx.CommaSeparate(com.comicSaleAllNum_) + "册的新纪录啊", "下次连载也请您关照我们", "那么先告辞了"};
					int oldConfidence = pub.confidence_;
					com.serialNum_ = pub.maxSerialNum_;
					ew.dialog_ = CreateTalkWindow(-1, pub.headID_, pub.bodyID_, pub.name, talk, string.Empty);
					ew.grandFinal_ = true;
					// Finishing the full run sets confidence to 5. A change event is queued only
					// if that is a rise.
					pub.confidence_ = 5;
					if (oldConfidence < pub.confidence_) {
						main.AppData.GetInstance().subEvent.AddElement(CreateConfidenceChange(-1, pub, 1));
					}
				}
				// The request is closed and serialIndex_ is cleared to int.MinValue. winExeNum_ 0
				// makes ProNextSerial only run this talk, and readOneFlag skips the warning below.
				ew.ap_.player.requestState_[ew.ap_.player.requestIndex_] = 0;
				ew.ap_.player.createType_ = 0;
				com.comicState_ = 13;
				pub.visitWait_ = 2;
				ew.ap_.player.serialIndex_ = int.MinValue;
				ew.winExeNum_ = 0;
				readOneFlag = true;
			}

		

			//如果这个漫画是最大回数的前一话
			if ((com.serialNum_ == pub.maxSerialNum_ - 1) && !readOneFlag) {
				string[] talk = new string[]{"下周就是最大连载回数的" + pub.maxSerialNum_ + "话了", "期待您的原稿"};
				ew.ap_.subEvent.InsertElementAt(CreateTalkWindow(-1, pub.headID_, pub.bodyID_, pub.name, talk, string.Empty), 0);
				com.serialState_ = 1;
			}
			return ew;
		}
		
		/**
		 * 创作阶段的总结界面进行。
		 */
		private bool ProNextSerial()
		{
			Comic com = ap_.GetComic(ap_.player.serialIndex_);
			script.Publisher pub = ap_.publishData_[ap_.player.myRoad_][ap_.player.requestIndex_];
			if (winExeNum_ == 0) {
				if (dialog_.Process()) {
					// After a full run, every rankData_ entry for this road whose rank_ is at most
					// comicRank_ adds to the award list, which is queued only if non-empty.
					if (grandFinal_) {
						java.util.Vector vAward = new java.util.Vector();
						for (int i = 0; i < ap_.rankData_.Length; i++) {
							if (ap_.rankData_[i].mode_ == ap_.player.myRoad_ && ap_.player.comicRank_ >= ap_.rankData_[i].rank_) {
								ap_.rankData_[i].GetList(vAward, 3);
							}
						}
						if (0 < vAward.Size()) {
							ap_.subEvent.AddElement(CreateGetState(-1, 1, vAward));
						}
					}
					dialog_ = null;
					return true;
				}
			}
			else if (winExeNum_ == 1) {
				gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
				// winFocus_[0] selects one of three items, 0 to 2. They match menuStr and the
				// touch ids drawn in DrawNextSerial.
				winFocus_[0] = FocusPro(winFocus_[0], 3, 0);
				winFocus_[0] = FocusPro(winFocus_[0], 3, 1);
				if (mySystem.ui.CanvasEx.GetKeyD(gc_, bririlin.unity.ui.Canvas.KEY_OK)) {
					if (winFocus_[0] == 0) {
						// Item 0 opens the creation dialog and passes on last week's parameter
						// copy.
						dialog_ = CreateCreateStart(-1, com, -1);
						dialog_.oldSerialParam_ = oldSerialParam_;
						winExeNum_ = 2;
					}
					if (winFocus_[0] == 1) {
						//对话内容
						string[][] replies = new string[][]{new string[]{"休载？\n你在说什么啊！", "请重新考虑一下"}, new string[]{"我知道了\n" + com.name_ + "本周休息。", "下周请您努力。"}, new string[]{"上周已经结束了，本周不能休息。"}};
						if (ap_.player.createType_ == 3) {
							restCheck_ = replies.Length - 1;
						}
						refreshBackImgFlag_ = true;
						dialog_ = CreateTalkWindow(-1, pub.headID_, pub.bodyID_, pub.name, replies[restCheck_], string.Empty);
						winExeNum_ = 3;
					}
					if (winFocus_[0] == 2) {
						//对话内容
						string[][] replies = new string[][]{new string[]{"完结？\n您在说什么啊！请重新考虑一下。"}, new string[]{"我知道了...\n" + com.name_ + "那么就这样完结吧", "真遗憾"}};
						refreshBackImgFlag_ = true;
						// serialEndCheck_ works the same way: the first request is refused and the
						// next one is accepted.
						dialog_ = CreateTalkWindow(-1, pub.headID_, pub.bodyID_, pub.name, replies[serialEndCheck_], string.Empty);
						winExeNum_ = 4;
					}
				}
			}
			else if (winExeNum_ == 2) {
				if (dialog_.Process()) {
					// A createReturnState_ of 0 returns to the menu. 1 commits the chapter. Any
					// other value leaves the dialog in state 2.
					if (dialog_.createReturnState_ == 0) //预想封面
					{
						winExeNum_ = 1;
						dialog_ = null;
						return false;
					}
					if (dialog_.createReturnState_ == 1) //参考通常创作连接
					{
						// Creating the chapter after the one-before-max warning marks it final,
						// and the next CreateNextSerial ends the serial.
						if (com.serialState_ == 1) {
							com.serialState_ = 2;
						}
						ap_.player.createType_ = 2;
						if (com.serialNum_ == pub.maxSerialNum_ - 3) {
							ap_.ExeFixedEvent(38);
						}
					
						// Event 40 needs the latest rank to be 1 while the first recorded rank was
						// not.
						int checkRank = ((int[])com.rankHistory.LastElement())[0];
						if (checkRank == 1 && 1 < com.rankHistory.Size()) {
							int oldRank = ((int[])com.rankHistory.FirstElement())[0];
							if (oldRank != 1 && ap_.CheckExeEvent(40)) {
								ap_.ExeFixedEvent(ap_.subEvent, 40, true, string.Empty, com, pub);
							}
						}
						if (ap_.CheckExeEvent(83)) {
							ap_.ExeFixedEvent(83);
						}
						// The chapter counter advances only here, once creation is committed, and
						// the deadline restarts at 7.
						com.serialNum_++;
						pub.deadLine_ = 7;
						dialog_ = null;
						return true;
					}
				}
			}
			else if (winExeNum_ == 3) {
				if (dialog_.Process()) {
					// A refusal raises restCheck_ so the next rest request is accepted.
					if (restCheck_ == 0) {
						restCheck_++;
						winExeNum_ = 1;
					}
					else {
						if (restCheck_ == 1) {
							// createType_ 3 makes the next CreateNextSerial skip the fee and leave
							// out the top band.
							ap_.player.createType_ = 3;
							com.restCount_++;
							pub.deadLine_ = 7;
							int checkRank = ((int[])com.rankHistory.LastElement())[0];
							if (checkRank == 1 && 1 < com.rankHistory.Size()) {
								int oldRank = ((int[])com.rankHistory.FirstElement())[0];
								if (oldRank != 1 && ap_.CheckExeEvent(40)) {
									ap_.ExeFixedEvent(ap_.subEvent, 40, true, string.Empty, com, pub);
								}
							}

							//排名急剧恶化
							if (nextRankDownFlag_ && ap_.CheckExeEvent(41)) {
								ap_.ExeFixedEvent(41);
							}

							return true;
						}
						else {
							// The forced "cannot rest" reply also just returns to the menu.
							winExeNum_ = 1;
						}
					}
					dialog_ = null;
				}
			}
			else if (winExeNum_ == 4 && dialog_.Process()) {
				if (serialEndCheck_ == 0) {
					serialEndCheck_++;
					winExeNum_ = 1;
				}
				else {
					// Ending early closes the request like the final-chapter path, but lowers
					// confidence by 2 and queues a change event when it fell.
					ap_.player.requestState_[ap_.player.requestIndex_] = 0;
					ap_.player.createType_ = 0;
					com.comicState_ = 13;
					int oldConfidence = pub.confidence_;
					pub.confidence_ -= 2;
					pub.visitWait_ = 2;
					ap_.player.serialIndex_ = int.MinValue;
					if (oldConfidence > pub.confidence_) {
						ap_.subEvent.AddElement(CreateConfidenceChange(-1, pub, 2));
					}
					return true;
				}
				dialog_ = null;
			}
			return false;
		}
		
		/**
		 * 创作阶段的总结界面描绘。
		 */
		private void DrawNextSerial(bririlin.unity.ui.Graphics g)
		{
			if (winExeNum_ == 0) {
				dialog_.Draw(g);
			}
			if (winExeNum_ == 1) {
				int winW = DISP_WINDOW_WIDTH;
				int winH = 218;
				Comic com = ap_.GetComic(ap_.player.serialIndex_);
				main.AppData.DrawWindow(g, -1, com.name_, winW, winH, 0, null, true, false);
			
				//連載スペース
				main.AppData.DrawBox(g, 8, 43, 218, 146);

				//連載の情報
				g.SetColor(mySystem.ui.GraphicsEx.DEFAULT_COLOR_BLACK);
				mySystem.ui.GraphicsEx.DrawStringEx(g, "连载", 71, 38);
				script.Publisher pub = ap_.publishData_[ap_.player.myRoad_][com.publisherIndex_];
				// The int addition happens before the string concatenation, so serialNum_ 4 shows
				// as "5话/".
				string countStr = com.serialNum_ + 1 + "话/" + pub.maxSerialNum_ + "话目的创作";

				// A pending final chapter replaces the count with a shorter label, drawn 10 pixels
				// further right.
				if (com.serialState_ == 1) {
					countStr = "最终话";
				}
				if (com.serialState_ != 1) {
					mySystem.ui.GraphicsEx.DrawAnchorString(g, countStr, 119, 38, 1);
				}
				else {
					mySystem.ui.GraphicsEx.DrawAnchorString(g, countStr, 129, 38, 1);
				}
				mySystem.ui.GraphicsEx.DrawAnchorString(g, pub.magazineName, 23, 62, 1);

				//刊行情報
				g.SetColor(41, 58, 252);
				mySystem.ui.GraphicsEx.DrawStringEx(g, "发行", 128, 62);
				// Circulation is half of the publisher's fan total plus one tenth of the player's
				// fans.
				mySystem.ui.GraphicsEx.DrawAnchorString(g, "" + mySystem.ui.CanvasEx.CommaSeparate((pub.GetFanAllNum() + ap_.player.GetPlayerFan() / 10) / 2) + "万部", 200, 62, 4);
			
				//人気
				mySystem.ui.GraphicsEx.AddOffSet(6, -6);
				mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(14), 23, 76, 60, 51, 178, 41);
				// The graph needs at least two ranks and uses at most the last 22. Points are 4 px
				// apart with y = 77 + rank × 2, so rank 1 sits at 79 and rank 20 at 117. With 30
				// entries, drawing starts at index 8.
				if (1 < com.rankHistory.Size()) {
					int startIndex = 0;
					if (22 < com.rankHistory.Size()) {
						startIndex = com.rankHistory.Size() - 22;
					}
					int pPos = 0;
					for (int i = startIndex; i < com.rankHistory.Size() - 1; i++) {
						if (pPos >= 22) {
							break;
						}
						int[] now = (int[]) com.rankHistory.ElementAt(i);
						int[] next = (int[]) com.rankHistory.ElementAt(i + 1);
						int rankY = now[0] * 2;
						int x = 112 + pPos * 4;
						int nextX = 112 + pPos * 4 + 4;
						g.SetColor(mySystem.ui.GraphicsEx.DEFAULT_COLOR_BLUE);
						mySystem.ui.GraphicsEx.DrawLineEx(g, x + 1, 77 + now[0] * 2, nextX + 1, 77 + next[0] * 2);
						// The newest rank is drawn as a larger two-colour marker, and earlier
						// ranks as small dots.
						if (i + 1 == com.rankHistory.Size() - 1) {
							g.SetColor(255, 240, 135);
							mySystem.ui.GraphicsEx.FillRectEx(g, 112 + pPos * 4 + 4, 76 + next[0] * 2, 4, 4);
							g.SetColor(255, 41, 41);
							mySystem.ui.GraphicsEx.FillRectEx(g, 113 + pPos * 4 + 4, 77 + next[0] * 2, 2, 2);
						}
						else {
							g.SetColor(97, 175, 255);
							mySystem.ui.GraphicsEx.FillRectEx(g, 113 + pPos * 4, 77 + rankY, 2, 2);
						}
						pPos++;
					}
					g.SetColor(41, 58, 252);
					mySystem.ui.GraphicsEx.DrawStringEx(g, "人气", 28, 95);
					mySystem.ui.GraphicsEx.DrawStringEx(g, "(前回\u3000\u3000 )", 33, 112);
					g.SetColor(39, 87, 18);
					int[] lastRank = (int[]) com.rankHistory.LastElement();
					mySystem.ui.GraphicsEx.DrawAnchorString(g, "" + lastRank[0], 69, 95, 4);
					mySystem.ui.GraphicsEx.DrawStringEx(g, "/20位", 71, 95);
				
					if (2 <= com.rankHistory.Size()) {
						// The previous rank is the second-to-last entry.
						int[] beforePoint = (int[]) com.rankHistory.ElementAt(com.rankHistory.Size() - 2);
						mySystem.ui.GraphicsEx.DrawAnchorString(g, "" + beforePoint[0] + "位", 92, 112, 4);
					}
					else {
						mySystem.ui.GraphicsEx.DrawAnchorString(g, "--位", 92, 112, 4);
					}
				}
				else if (com.rankHistory.Size() == 1) {
					g.SetColor(192, 192, 192);
					mySystem.ui.GraphicsEx.FillRectEx(g, 23, 76, 178, 41);
					mySystem.ui.GraphicsEx.DrawStringBoldEx(g, "还没有人气情报", 115, 102, mySystem.ui.GraphicsEx.DEFAULT_COLOR_WHITE, mySystem.ui.GraphicsEx.DEFAULT_COLOR_BLACK, 2);
				}
				mySystem.ui.GraphicsEx.AddOffSet(-6, 6);

				//メニュー
				String[] menuStr = new String[]{"画下周的", "休刊", "连载结束"};
				for (int i = 0; i < menuStr.Length; i++) {
					int frame = (winFocus_[0] == i) ? 0 : 1;
					mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(129), 17 + 69 * i, 124, 64 * frame, 0, 64, 64);
					mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(151), 17 + 69 * i + 16, 130, 0 + 32 * i, 0, 32, 32);
					g.SetColor(mySystem.ui.GraphicsEx.DEFAULT_COLOR_BLACK);
					mySystem.ui.GraphicsEx.DrawAnchorString(g, menuStr[i], 17 + 69 * i + 32, 182, 2);
					// Touch ids OR the item index into 196608, so each menu item is told apart by
					// its low bits.
					AddTouchListEx(3, 17 + 69 * i, 124, 64, 64, 196608 | i, null);
				}

			
				//体力・在灵力
				mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(2), 33, winH - 21, 194, 163, 36, 16);
				// physicalPoint_ is shown divided by 10, and the second counter is stateList[8].
				main.AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), "" + ap_.player.physicalPoint_ / 10, 98, winH - 21 + 2, 1, 80, 8, 12, 0, 4);
				mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(2), 116, winH - 21, 194, 179, 37, 16);
				main.AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), "" + ap_.player.stateList[8], 183, winH - 21 + 2, 1, 80, 8, 12, 0, 4);
			}
			if (winExeNum_ == 2) {
				dialog_.Draw(g);
			}
			if (winExeNum_ == 3) {
				dialog_.Draw(g);
			}
			if (winExeNum_ == 4) {
				dialog_.Draw(g);
			}
		}
	
		/**
		 * 连载的气球事件建立。
		 */
		public static EventWindow CreateSerialBalloon(int after, mySystem.lib.geom.Vector2D pos)
		{
			EventWindow ew = new EventWindow(TYPE_SERIAL_BALLOON, after, 0);
			// The shared cursor is moved so that ProSerialBalloon's camera centres on the balloon.
			ew.ap_.mainCurPos_.Copy(pos);
			ew.bigBalloonPos_ = new mySystem.lib.geom.Vector2D(pos);
			return ew;
		}
	
		/**
		 * 连载的气球事件进行。
		 */
		private bool ProSerialBalloon()
		{
			//载入完成画面
			if (!mySystem.ui.GraphicsEx.CenterCamera(ap_.mainCamera_, ap_.mainCurPos_, 240, 240, 1000, 10)) {
				gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
				refreshBackImgFlag_ = true;
			}
			else {
				gc_.SetSoftLabel(string.Empty, "返回", null, null);
				if (mySystem.ui.CanvasEx.GetKeyD(gc_, bririlin.unity.ui.Canvas.KEY_OK) || mySystem.ui.CanvasEx.GetKeyD(gc_, bririlin.unity.ui.Canvas.KEY_CANCEL)) {
					return true;
				}
			}
			return false;
		}

		/**
		 * 连载的气球事件描绘。
		 */
		private void DrawSerialBalloon(bririlin.unity.ui.Graphics g)
		{
			// The position is divided by 4096 and offset by 50 scaled back by scale_, then
			// multiplied by scale_ percent. For x 409600 at scale 100 this gives 50, and at scale
			// 200 it gives (100 − 25) × 2 = 150.
			int ptx = (int) (bigBalloonPos_.x / 4096 - 50f / (main.AppData.GetInstance().scale_ / 100f));
			int pty = (int) (bigBalloonPos_.y / 4096 - 50f / (main.AppData.GetInstance().scale_ / 100f));
			ptx = (int) (ptx * (main.AppData.GetInstance().scale_ / 100f));
			pty = (int) (pty * (main.AppData.GetInstance().scale_ / 100f));
			mySystem.ui.GraphicsEx.SetCamera(ap_.mainCamera_);
			mySystem.ui.GraphicsEx.UseCamera();
			mySystem.ui.GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(30), ptx, pty);
			g.SetColor(mySystem.ui.GraphicsEx.DEFAULT_COLOR_BLACK);
			mySystem.ui.GraphicsEx.DrawStringEx(g, "完成!!", ptx + 65 - 38 - 10, pty + 114 - 83 - 10 - 5 + 2);
			main.AppData.DrawMoveArrow(g, 1, 4, ptx + 107 - 38 - 10, pty + 110 - 83 - 10 - 5 + 2, 0);
			AddTouchListEx(2, 0, 0, 0, 0, 0, null);
			mySystem.ui.GraphicsEx.UnuseCamera();
		}
	
		/**
		 * 发卖漫画事件建立。
		 */
		public static EventWindow CreateSaleComic(int after, Comic com)
		{
			EventWindow ew = new EventWindow(TYPE_SALE_COMIC, after, 0);
			ew.saleComic_ = com;
			// The counter rises when the event is created, so the talk already shows the new
			// volume number.
			ew.saleComic_.comicSaleNum_++;
			script.Publisher pub = ew.ap_.publishData_[ew.ap_.player.myRoad_][com.publisherIndex_];
			ew.salePub_ = pub;
			int[] pointHistory = (int[]) ew.saleComic_.rankHistory.LastElement();
			int lastRank = pointHistory[0];
			string firstPlaceNote = string.Empty;
			if (lastRank == 1) {
				firstPlaceNote = "本周是第一名、销量也可以期待了！";
			}
			string[] talk = new string[]{"连载的" + com.name_ + "的事情", "已经有了一定长度\n杂志" + ew.saleComic_.comicSaleNum_ + "卷发卖开始了！" + firstPlaceNote};
			ew.dialog_ = CreateTalkWindow(after, pub.headID_, pub.bodyID_, pub.GetName(), talk, string.Empty);
			return ew;
		}
	
		/**
		 * 发卖漫画事件进行。
		 */
		private bool ProSaleComic()
		{
			if (dialog_.Process()) {
				// The sale rate is applied only after the talk closes. First place then raises the
				// whole accumulated rate by 20% with integer division, so 50 becomes 60.
				saleComic_.comicSaleRate_ += ap_.GetColSaleRate(saleComic_, salePub_);
				int lastRank = ((int[]) saleComic_.rankHistory.LastElement())[0];
				if (lastRank == 1) {
					saleComic_.comicSaleRate_ = saleComic_.comicSaleRate_ * 12 / 10;
					bririlin.unity.util.Log.Info("20%ON=" + saleComic_.comicSaleRate_);
				}
				// Only the first volume also queues the bookstore talk and the big event.
				if (saleComic_.comicSaleNum_ == 1) {
					string[] talk = new string[]{"难得\n不去书店看看杂志的上架吗！"};
					ap_.subEvent.AddElement(CreateTalkWindow(-1, salePub_.headID_, salePub_.bodyID_, salePub_.GetName(), talk, string.Empty));
					ap_.subEvent.AddElement(CreateBigEvent(-1, 0, saleComic_, salePub_));
				}
				dialog_ = null;
				return true;
			}
			return false;
		}
	
		/**
		 * 发卖漫画事件描绘。
		 */
		private void DrawSaleComic(bririlin.unity.ui.Graphics g)
		{
			dialog_.Draw(g);
		}

		/**
		 * 计划执行事件建立。
		 */
		public static EventWindow CreateExePlan(int after, script.PlanData plan, Comic com)
		{
			EventWindow ew = new EventWindow(TYPE_EXE_PLAN, after, 0);
			ew.exePlan_ = plan;
			ew.exePlanBlackCount_ = 255;
			ew.exePlanComic_ = com;
			ew.ap_.player.forwardClockFlag = false;
			ew.exePlanTime_ = plan.useTime_;
			ew.exePlanMaxTime_ = plan.useTime_;
			ew.exePlanAddPoint_ = new int[2];
			// serialPlanHistory_ counts how many times each plan ID has run.
			ew.ap_.player.serialPlanHistory_[plan.ID]++;
			if (plan.ID == 9) {
				//盗作できられる
				if (main.AppData.DEBUG_INFO) {
					bririlin.unity.util.Log.Info("进行剽窃");
				}
				ew.ap_.plagiarismWait_ = 4;
			}
		
			//xx分経過を表す
			ew.exePlanAllMinute_ = ew.exePlanTime_ * Player.TimeHourWidth / 2 - ew.ap_.player.stateList[6];
			ew.exePlanNowMinute_ = ew.exePlanAllMinute_;
			return ew;
		}
	}
}
