using System;
using bririlin.unity.surface;
using bririlin.unity.ui;
using java.util;
using main;
using mySystem.lib.counter;
using mySystem.lib.graphics;
using mySystem.ui;
using objects;
using script;

namespace resource
{
	/**
	 * 行動（修行・買い物）、外出、原稿完成、創作開始、助手の採用、成長、作品一覧、読者層の窓。
	 */
	public partial class EventWindow
	{
		/** 行動・原稿完成・創作開始の窓の種類 */
		private const int TYPE_PROBLEM = 9;
		private const int TYPE_WRITING_COMPLETE = 10;
		private const int TYPE_CREATE_START = 11;

		/** 原稿の基本の長さと、投入した知識 1 あたりに延びる長さ（createEndPeriod_） */
		private const int CREATE_PERIOD_BASE = 1000;
		private const int CREATE_PERIOD_KNOW = 10;
		/** 成長を反映するまでのカウント（growUpCount_ の経過回数） */
		private const int GROW_UP_APPLY = 20;

		/** 実行中の行動 */
		private ProblemData problemExe_;

		/** 外出の出来事 { 種類 0:お金 1:体力 2:知識 3:舞台 4:テーマ, ID, 値 } の並びと次の番号 */
		private Vector goOutResult_;
		private int goOutResultIndex_;
		/** 前のフレームの時刻（分） */
		private int goOutOldTime_;
		/** 出来事の演出の経過フレーム */
		private int goOutWait_;

		/** 創作開始 -1:連載の次の話 それ以外:新作 */
		private int createStartMode_;
		/** 選んだ { 設定, テーマ（一覧の番号）, 舞台（一覧の番号）, 投入する知識, 企画（0:なし それ以外:一覧の番号+1） } */
		private int[] createSelect_;
		/** 連載の次の話で一緒に実行できる企画（持っている PlanData） */
		private Vector createPlanList_;
		/** 選べるテーマ・舞台の ID（int[] { ID }） */
		private Vector createThemeList_;
		private Vector createStageList_;

		/** 作品名を変える前の名前と候補の番号 */
		private string writingCompOldName_;
		private int writingCompNameIndex_;

		//---------------------------------------------------------------
		// 行動（修行・買い物） type 9
		//---------------------------------------------------------------
		/** 行動の窓。mode 0:修行 1:購物 のページを開く */
		public static EventWindow CreateProblem(int after, int mode)
		{
			EventWindow ew = new EventWindow(TYPE_PROBLEM, after, 0);
			ew.problemList_ = new Vector[] { new Vector(), new Vector() };
			ew.problemFocus_ = new int[2];
			ew.problemWorkFocus_ = new int[2];
			for (int i = 0; i < ew.ap_.problemData_.Length; i++) {
				ProblemData pd = ew.ap_.problemData_[i];
				ew.problemList_[pd.attribute == 1 ? 1 : 0].AddElement(pd);
			}
			ew.winFocus_[0] = mode;
			ew.winExeNum_ = 0;
			return ew;
		}

		/** 0:選ぶ 1:経験値の消費の演出 3:足りない知らせ 4:実行の確認 5:買った知らせ */
		private bool ProProblem()
		{
			if (winExeNum_ == 0) {
				gc_.SetSoftLabel(string.Empty, "返回", null, null);
				if (CanvasEx.GetKeyD(gc_, 4194304)) {
					refreshBackImgFlag_ = true;
					return true;
				}
				winFocus_[0] = FocusPro(winFocus_[0], 2, 1);
				int page = winFocus_[0];
				Vector list = problemList_[page];
				if (list.Size() <= 0) {
					return false;
				}
				problemFocus_[page] = FocusPro(problemFocus_[page], list.Size(), 0);
				// 選んでいる行が見える所まで送る（3 行）
				if (problemFocus_[page] < problemWorkFocus_[page]) {
					problemWorkFocus_[page] = problemFocus_[page];
				}
				if (problemWorkFocus_[page] + 3 <= problemFocus_[page]) {
					problemWorkFocus_[page] = problemFocus_[page] - 2;
				}
				if (CanvasEx.GetKeyD(gc_, 1048576)) {
					ProblemData pd = (ProblemData)list.ElementAt(problemFocus_[page]);
					string lack = GetProblemLack(pd);
					refreshBackImgFlag_ = true;
					if (lack != null) {
						dialog_ = CreateDialogWindow(-1, lack, 0);
						winExeNum_ = 3;
					}
					else {
						problemExe_ = pd;
						dialog_ = CreateDialogWindow(-1, "「" + pd.name + "」\n" + (pd.attribute == 1 ? "要买么" : "要进行么"), 1);
						winExeNum_ = 4;
					}
				}
			}
			else if (winExeNum_ == 1) {
				problemTransCount_++;
				if (10 < problemTransCount_) {
					winExeNum_ = 0;
					if (0 < problemTransPoint_) {
						ap_.subEvent.InsertElementAt(CreateProblemTrans(-1, problemTransPoint_), 0);
					}
					if (problemExe_.attribute == 1) {
						BuyProblem(problemExe_);
						dialog_ = CreateDialogWindow(-1, "「" + problemExe_.name + "」\n入手了", 0);
						winExeNum_ = 5;
					}
					else {
						bool superUp = CanvasEx.GetRandInt(gc_, 10) == 0;
						ap_.subEvent.InsertElementAt(CreateGrowUpWindow(-1, problemExe_, int.MinValue, superUp), 0);
					}
					refreshBackImgFlag_ = true;
				}
			}
			else if (winExeNum_ == 3 || winExeNum_ == 5) {
				if (dialog_.Process()) {
					dialog_ = null;
					winExeNum_ = 0;
				}
			}
			else if (winExeNum_ == 4) {
				if (dialog_.Process()) {
					if (dialog_.dialogPushState == 0) {
						PayProblem(problemExe_);
					}
					else {
						winExeNum_ = 0;
					}
					dialog_ = null;
				}
			}
			return false;
		}

		/** 費用（お金・知識・体力・経験値）の足りないものの知らせ、足りていれば null */
		private string GetProblemLack(ProblemData pd)
		{
			Player pl = ap_.player;
			int[][] term = pd.GetTermScript();
			for (int i = 0; i < term.Length; i++) {
				if (term[i][0] == ProblemData.TERM_MONEY && pl.haveMoney < term[i][1]) {
					return "资金不足";
				}
				if (term[i][0] == ProblemData.TERM_KNOW && pl.stateList[8] < term[i][1]) {
					return "知识不足";
				}
				if (term[i][0] == ProblemData.TERM_STAMINA && pl.physicalPoint_ / 10 < term[i][1]) {
					return "体力不足";
				}
				if (term[i][0] == ProblemData.TERM_EXP && pl.stateList[13] < term[i][1]) {
					return "经验值不足";
				}
			}
			return null;
		}

		/** 費用を払い、経験値の減る演出へ */
		private void PayProblem(ProblemData pd)
		{
			Player pl = ap_.player;
			int[][] term = pd.GetTermScript();
			problemTransPoint_ = 0;
			for (int i = 0; i < term.Length; i++) {
				switch (term[i][0]) {
				case ProblemData.TERM_MONEY:
					pl.haveMoney -= term[i][1];
					break;
				case ProblemData.TERM_KNOW:
					pl.stateList[8] -= term[i][1];
					break;
				case ProblemData.TERM_STAMINA:
					pl.physicalPoint_ -= term[i][1] * 10;
					break;
				case ProblemData.TERM_EXP:
					pl.stateList[13] -= term[i][1];
					problemTransPoint_ += term[i][1];
					break;
				}
			}
			ap_.problemFirstFlag_[pd.ID] = 1;
			problemTransCount_ = 0;
			winExeNum_ = 1;
		}

		/** 買ったものを倉庫に入れる（器材 def 2・設備 def 4） */
		private void BuyProblem(ProblemData pd)
		{
			int[][] move = pd.GetMoveScript();
			for (int i = 0; i < move.Length; i++) {
				int def = -1;
				if (move[i][0] == ProblemData.MOVE_BUY_EQUIP) {
					def = 2;
				}
				if (move[i][0] == ProblemData.MOVE_BUY_ROOM) {
					def = 4;
				}
				if (def != -1) {
					int[] item = ap_.player.itemList[def][move[i][1]];
					item[0]++;
					item[1] = 0;
				}
				if (move[i][0] == ProblemData.MOVE_BUY_ITEM) {
					Vector objs = ap_.GetRoomAllObj();
					for (int k = 0; k < objs.Size(); k++) {
						RoomObject o = (RoomObject)objs.ElementAt(k);
						if (o.defType != 4 && o.item_ == null) {
							o.item_ = ObjectBase.CreateItem(move[i][1], 0, 0);
							break;
						}
					}
				}
			}
		}

		//---------------------------------------------------------------
		// 外出 type 31（出かけたら AppData.workWindow_ で時間が進む）
		//---------------------------------------------------------------
		/** 外出先を選ぶ窓 */
		public static EventWindow CreateGoOutHome(int after)
		{
			EventWindow ew = new EventWindow(TYPE_GO_OUT_HOME, after, 0);
			ew.goOutList_ = new Vector();
			for (int i = 0; i < ew.ap_.goOutData_.Length; i++) {
				ew.goOutList_.AddElement(ew.ap_.goOutData_[i]);
			}
			ew.goOutAnimCount_ = new Counter(4);
			ew.goOutAnimPos_ = new int[3];
			ew.goOutExeStr_ = string.Empty;
			ew.goOutAllMinute_ = 1;
			ew.winExeNum_ = 0;
			return ew;
		}

		/** 0:選ぶ 1:外出中 2:出来事の演出 3:出来事の結果（時間が尽きていれば了解で帰る） */
		private bool ProGoOutHome()
		{
			if (winExeNum_ == 0) {
				if (dialog_ != null) {
					if (dialog_.Process()) {
						dialog_ = null;
					}
					return false;
				}
				gc_.SetSoftLabel(string.Empty, "返回", null, null);
				if (CanvasEx.GetKeyD(gc_, 4194304)) {
					refreshBackImgFlag_ = true;
					return true;
				}
				bool up = CanvasEx.GetKeyDtoA(gc_, 131072);
				bool down = CanvasEx.GetKeyDtoA(gc_, 524288);
				winFocus_[0] = FocusPro(winFocus_[0], goOutList_.Size(), 0);
				ScrollPro(winFocus_[0], goOutList_.Size(), 3, up, down);
				if (CanvasEx.GetKeyD(gc_, 1048576) && 0 < goOutList_.Size()) {
					GoOutData go = (GoOutData)goOutList_.ElementAt(winFocus_[0]);
					if (ap_.player.haveMoney < go.cost_) {
						dialog_ = CreateDialogWindow(-1, "资金不足", 0);
						return false;
					}
					if (ap_.player.physicalPoint_ / 10 <= go.costTime_) {
						dialog_ = CreateDialogWindow(-1, "体力不足", 0);
						return false;
					}
					StartGoOut(go);
					// ここからは workWindow_ として動く
					return true;
				}
				return false;
			}

			UpdateGoOutTime();
			if (winExeNum_ == 1) {
				if (dialog_ != null) {
					if (dialog_.Process()) {
						bool home = dialog_.dialogPushState == 0;
						dialog_ = null;
						if (home) {
							return EndGoOut();
						}
					}
					return false;
				}
				gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
				int n = goOutResult_.Size();
				// 出来事は外出の時間に均等に起きる（最後は帰る時）
				if (goOutResultIndex_ < n && goOutAllMinute_ * (goOutResultIndex_ + 1) / n <= goOutNowMinute_) {
					SetGoOutResult((int[])goOutResult_.ElementAt(goOutResultIndex_));
					goOutResultIndex_++;
					winExeNum_ = 2;
					return false;
				}
				if (goOutResultIndex_ >= n && goOutTime_ <= 0) {
					winExeNum_ = 3;
					return false;
				}
				if (CanvasEx.GetKeyD(gc_, 1048576)) {
					dialog_ = CreateDialogWindow(-1, "要回家么", 1);
				}
			}
			else if (winExeNum_ == 2) {
				gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
				ProGoOutAnim();
			}
			else if (winExeNum_ == 3) {
				goOutWait_++;
				if (goOutResultIndex_ >= goOutResult_.Size() && goOutTime_ <= 0) {
					gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
					if (CanvasEx.GetKeyD(gc_, 1048576)) {
						return EndGoOut();
					}
				}
				else if (CanvasEx.GetKeyD(gc_, 1048576) || 60 < goOutWait_) {
					winExeNum_ = 1;
				}
			}
			return false;
		}

		/** 出かける：費用と体力を払い、出来事を決め、workWindow_ になる */
		private void StartGoOut(GoOutData go)
		{
			Player pl = ap_.player;
			int time = go.costTime_;
			// 駐車場があれば半分の時間
			Vector roomAllObj = ap_.GetRoomAllObj();
			for (int i = 0; i < roomAllObj.Size(); i++) {
				RoomObject ro = (RoomObject)roomAllObj.ElementAt(i);
				if (ro.defType == 4 && ap_.objData_[ro.defType][ro.objType_].name.Equals("停车场")) {
					time = go.costTime_ / 2;
				}
			}
			time = AppData.ClampMin(time, 1);
			pl.haveMoney -= go.cost_;
			pl.physicalPoint_ -= time * 10;
			go.playNum++;
			ap_.goOutFirstFlag_[go.ID] = 1;

			goOutTime_ = time;
			goOutAllMinute_ = time * Player.TimeHourWidth;
			goOutNowMinute_ = 0;
			goOutOldTime_ = pl.stateList[5] * Player.TimeHourWidth + pl.stateList[6];
			goOutExeAllMoney_ = go.cost_;
			goOutResult_ = new Vector();
			if (0 < go.cost_) {
				goOutResult_.AddElement(new int[] { 0, 0, -go.cost_ });
			}
			for (int i = 0; i < go.moveScr_.Length; i++) {
				int[] m = go.moveScr_[i];
				goOutResult_.AddElement(new int[] { m[0], m[1], CanvasEx.GetRand(gc_, m[2], m[3]) });
			}
			goOutResultIndex_ = 0;
			pl.actionState[3] = 1;
			ap_.workWindow_ = this;
			winExeNum_ = 1;
			refreshBackImgFlag_ = true;
		}

		/** 時計の進んだ分だけ外出の時間を進める */
		private void UpdateGoOutTime()
		{
			int[] st = ap_.player.stateList;
			int day = 24 * Player.TimeHourWidth;
			int now = st[5] * Player.TimeHourWidth + st[6];
			int pass = (now - goOutOldTime_ + day) % day;
			goOutOldTime_ = now;
			goOutNowMinute_ = Math.Min(goOutNowMinute_ + pass, goOutAllMinute_);
			goOutTime_ = (goOutAllMinute_ - goOutNowMinute_ + Player.TimeHourWidth - 1) / Player.TimeHourWidth;
		}

		/** 出来事 { 種類, ID, 値 } を出す準備 */
		private void SetGoOutResult(int[] res)
		{
			goOutExeType_ = res[0];
			goOutExeTypeId_ = res[1];
			goOutExePoint_ = res[2];
			switch (goOutExeType_) {
			case 0:
				goOutExeStr_ = "支付了费用";
				break;
			case 1:
				goOutExeStr_ = "心情舒畅，恢复了精神";
				break;
			case 2:
				goOutExeStr_ = "学到了新的知识";
				break;
			case 3:
				goOutExeStr_ = "对舞台「" + ap_.comStage_[goOutExeTypeId_].name + "」有了灵感";
				break;
			case 4:
				goOutExeStr_ = "对主题「" + ap_.comTheme_[goOutExeTypeId_].name + "」有了灵感";
				break;
			}
			goOutAnimStep_ = 0;
			goOutAnimPos_[0] = 17;
			goOutAnimPos_[1] = 17;
			goOutAnimPos_[2] = 0;
			goOutAnimCount_.Reset();
			goOutWait_ = 0;
			refreshBackImgFlag_ = true;
		}

		/** 0:！の点滅 1:文が入る 2:値の点滅 3:反映して値が動く */
		private void ProGoOutAnim()
		{
			goOutAnimCount_.BlinkCount();
			goOutWait_++;
			if (goOutAnimStep_ == 0) {
				if (16 < goOutWait_) {
					goOutAnimStep_ = 1;
					goOutWait_ = 0;
				}
			}
			else if (goOutAnimStep_ == 1) {
				goOutAnimPos_[0] = Math.Max(goOutAnimPos_[0] - 2, 0);
				goOutAnimPos_[1] = Math.Max(goOutAnimPos_[1] - 2, 0);
				if (goOutAnimPos_[0] == 0 && goOutAnimPos_[1] == 0) {
					goOutAnimStep_ = 2;
					goOutWait_ = 0;
				}
			}
			else if (goOutAnimStep_ == 2) {
				if (16 < goOutWait_) {
					ApplyGoOutResult();
					goOutAnimStep_ = 3;
					goOutAnimPos_[2] = 17;
					goOutAnimCount_.Reset();
					goOutWait_ = 0;
				}
			}
			else if (goOutAnimStep_ == 3) {
				goOutAnimPos_[2] = Math.Max(goOutAnimPos_[2] - 2, 0);
				bool end = goOutAnimPos_[2] == 0;
				if (goOutExeType_ == 3 || goOutExeType_ == 4) {
					end = goOutExePoint_ <= goOutAnimCount_.GetPassCount();
				}
				if (end) {
					winExeNum_ = 3;
					goOutWait_ = 0;
				}
			}
		}

		/** 出来事を反映（お金は出かける時に払った） */
		private void ApplyGoOutResult()
		{
			Player pl = ap_.player;
			if (goOutExeType_ == 1) {
				pl.physicalPoint_ = Math.Min(pl.physicalPoint_ + goOutExePoint_ * 10, pl.GetTotalParam()[0] * 10);
			}
			if (goOutExeType_ == 2) {
				ap_.AddKnowPoint(goOutExePoint_);
			}
			if (goOutExeType_ == 3 || goOutExeType_ == 4) {
				ComicData cd = goOutExeType_ == 3 ? ap_.comStage_[goOutExeTypeId_] : ap_.comTheme_[goOutExeTypeId_];
				goOutExeDispOldPoint_ = cd.createNum;
				AddComicDataPoint(cd, goOutExePoint_);
			}
		}

		/** 帰る */
		private bool EndGoOut()
		{
			ap_.player.actionState[3] = 0;
			refreshBackImgFlag_ = true;
			return true;
		}

		/** テーマ・舞台の熟練ポイントを足す。次のレベルに届いたらレベルが上がり 0 から */
		private static void AddComicDataPoint(ComicData cd, int point)
		{
			cd.createNum += point;
			if (cd.Lv < ComicData.LvUpTable.Length - 1 && ComicData.LvUpTable[cd.Lv] <= cd.createNum) {
				cd.Lv++;
				cd.createNum = 0;
			}
		}

		//---------------------------------------------------------------
		// 原稿完成 type 10
		//---------------------------------------------------------------
		/**
			原稿完成の窓（CreateWritingCompleteWindow の中身）。
			今できた漫画なら完成の知らせから、保存していた原稿（状態 4、作品一覧から送る）なら出し先を選ぶところから
		*/
		private static EventWindow CreateWritingCompleteWindowEx(int after, Comic com)
		{
			EventWindow ew = new EventWindow(TYPE_WRITING_COMPLETE, after, 0);
			Comic last = (Comic)ew.ap_.comicList_.LastElement();
			if (com == null) {
				com = last;
			}
			ew.winCom_ = com;
			ew.requestIcon_ = new Counter(8);
			ew.writingCompWord_ = new MyString(new string[] { "终于画完了！" }, 16, 2, 1);
			ew.writingCompFlyingPos_ = 0;
			ew.writingCompPublishIndex_ = 0;
			if (com.comicState_ != 4) {
				ew.writingCompStockComic_ = null;
				ew.winExeNum_ = 0;
			}
			else {
				ew.writingCompStockComic_ = com;
				ew.winExeNum_ = 3;
			}
			return ew;
		}

		/** 初めて使った舞台・テーマの経験値（この窓の後に出る）、熟練ポイント、組み合わせを知る */
		private void FirstComplete(Comic com)
		{
			ComicData theme = ap_.comTheme_[com.setting_[1]];
			ComicData stage = ap_.comStage_[com.setting_[2]];
			if (stage.Lv == 1 && stage.createNum == 0) {
				ap_.subEvent.AddElement(CreateFirstStageTheme(-1, 1, com.setting_[2]));
			}
			if (theme.Lv == 1 && theme.createNum == 0) {
				ap_.subEvent.AddElement(CreateFirstStageTheme(-1, 2, com.setting_[1]));
			}
			AddComicDataPoint(stage, 1);
			AddComicDataPoint(theme, 1);
			ap_.player.comicCombiFirstFlag_[theme.ID][com.setting_[2]] = 0;
		}

		/** 0:完成の知らせ 1:状態（作品名を変える/継続） 2:作品名を選ぶ 3:保存/登门/竞选大赏 4:出版社選び 5:登门 8:投稿 */
		private bool ProWritingComplete()
		{
			Comic c = winCom_;
			requestIcon_.Count();
			if (winExeNum_ == 0) {
				gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
				if (CanvasEx.GetKeyD(gc_, 1048576)) {
					FirstComplete(c);
					winFocus_[0] = 1;
					winExeNum_ = 1;
					refreshBackImgFlag_ = true;
				}
			}
			else if (winExeNum_ == 1) {
				gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
				winFocus_[0] = FocusPro(winFocus_[0], 2, 1);
				if (CanvasEx.GetKeyD(gc_, 1048576)) {
					if (winFocus_[0] == 0) {
						writingCompOldName_ = c.name_;
						writingCompNameIndex_ = 0;
						winExeNum_ = 2;
					}
					else {
						// 最高の値を更新（NEW の印はここまで）
						for (int i = 0; i < c.param_.Length; i++) {
							if (ap_.player.comicMaxParam_[i] < c.param_[i]) {
								ap_.player.comicMaxParam_[i] = c.param_[i];
							}
						}
						winFocus_[0] = 0;
						winExeNum_ = 3;
					}
					refreshBackImgFlag_ = true;
				}
			}
			else if (winExeNum_ == 2) {
				gc_.SetSoftLabel(string.Empty, "返回", null, null);
				string[] names = GetComicNameList(c);
				int old = writingCompNameIndex_;
				writingCompNameIndex_ = FocusPro(writingCompNameIndex_, names.Length, 1);
				if (old != writingCompNameIndex_) {
					c.name_ = names[writingCompNameIndex_];
				}
				if (CanvasEx.GetKeyD(gc_, 4194304)) {
					c.name_ = writingCompOldName_;
					winExeNum_ = 1;
				}
				else if (CanvasEx.GetKeyD(gc_, 1048576)) {
					winFocus_[0] = 1;
					winExeNum_ = 1;
				}
			}
			else if (winExeNum_ == 3) {
				gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
				winFocus_[0] = FocusPro(winFocus_[0], 3, 1);
				if (CanvasEx.GetKeyD(gc_, 1048576)) {
					refreshBackImgFlag_ = true;
					if (winFocus_[0] == 0) {
						// 保存：締切に編集が持って行くか、後で出す
						c.comicState_ = 4;
						return true;
					}
					dialog_ = CreateSelectPublisherWindow(-1, 0);
					winExeNum_ = 4;
				}
			}
			else if (winExeNum_ == 4) {
				if (dialog_.Process()) {
					int id = dialog_.winFocus_[0];
					dialog_ = null;
					refreshBackImgFlag_ = true;
					if (id == int.MinValue) {
						winExeNum_ = 3;
						return false;
					}
					writingCompPublishIndex_ = id;
					c.publisherIndex_ = id;
					if (winFocus_[0] == 1) {
						// 登门：持ち込みは次の日に読まれる
						c.comicState_ = 19;
						c.readOneWait_ = 1;
						dialog_ = CreateBringing(-1, ap_.publishData_[ap_.player.myRoad_][id]);
						winExeNum_ = 5;
					}
					else {
						// 竞选大赏：郵送は三日後に読まれる
						c.comicState_ = 2;
						c.readOneWait_ = 3;
						writingCompFlyingPos_ = 0;
						winExeNum_ = 8;
					}
				}
			}
			else if (winExeNum_ == 5) {
				if (dialog_.Process()) {
					dialog_ = null;
					refreshBackImgFlag_ = true;
					return true;
				}
			}
			else if (winExeNum_ == 8) {
				gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
				if (writingCompFlyingPos_ < 280) {
					writingCompFlyingPos_ += 4;
				}
				else if (CanvasEx.GetKeyD(gc_, 1048576)) {
					refreshBackImgFlag_ = true;
					return true;
				}
			}
			return false;
		}

		/** 作品名の候補（0 は今の名前） */
		private string[] GetComicNameList(Comic c)
		{
			string setting = ap_.comSetting_[ap_.player.myRoad_].settingName[c.setting_[0]];
			string theme = ap_.comTheme_[c.setting_[1]].name;
			string stage = ap_.comStage_[c.setting_[2]].name;
			string[] list = { stage + "的" + theme, theme + "物语", setting + theme, stage + setting };
			Vector v = new Vector();
			v.AddElement(writingCompOldName_);
			for (int i = 0; i < list.Length; i++) {
				if (!list[i].Equals(writingCompOldName_)) {
					v.AddElement(list[i]);
				}
			}
			string[] ret = new string[v.Size()];
			for (int i = 0; i < ret.Length; i++) {
				ret[i] = (string)v.ElementAt(i);
			}
			return ret;
		}

		//---------------------------------------------------------------
		// 創作開始 type 11
		//---------------------------------------------------------------
		/**
			創作開始の窓（CreateCreateStart の中身）。mode -1 は連載 com の次の話（設定は決まっていて知識だけ選ぶ）、
			それ以外は新しい原稿で、設定・テーマ・舞台・知識を選ぶ。mode 2（企画から）で com があればその連載の話を描き直す。
			連載の次の話では企画も選べ、始めると workWindow_ で実行される。
			閉じたとき createReturnState_ 1:創作を始めた 0:やめた
		*/
		private static EventWindow CreateCreateStartEx(int after, Comic com, int mode)
		{
			EventWindow ew = new EventWindow(TYPE_CREATE_START, after, 0);
			Player pl = ew.ap_.player;
			if (mode == 2 && com != null) {
				mode = -1;
			}
			ew.createStartMode_ = mode;
			ew.createReturnState_ = 0;
			ew.winCom_ = mode == -1 ? com : null;
			ew.createThemeList_ = new Vector();
			for (int i = 0; i < pl.comicTheme_.Length; i++) {
				if (pl.comicTheme_[i] == 0) {
					ew.createThemeList_.AddElement(new int[] { i });
				}
			}
			ew.createStageList_ = new Vector();
			for (int i = 0; i < pl.comicStage_.Length; i++) {
				if (pl.comicStage_[i] == 0) {
					ew.createStageList_.AddElement(new int[] { i });
				}
			}
			ew.createPlanList_ = new Vector();
			for (int i = 1; i < pl.openPlan_.Length; i++) {
				if (pl.openPlan_[i] == 0) {
					ew.createPlanList_.AddElement(ew.ap_.planData_[i]);
				}
			}
			ew.createSelect_ = new int[5];
			ew.createSelect_[3] = pl.stateList[8];
			ew.winFocus_[0] = 0;
			if (mode == -1) {
				ew.createSelect_[0] = com.setting_[0];
				ew.winFocus_[0] = 3;
			}
			return ew;
		}

		private bool ProCreateStart()
		{
			gc_.SetSoftLabel(string.Empty, "返回", null, null);
			if (CanvasEx.GetKeyD(gc_, 4194304)) {
				createReturnState_ = 0;
				refreshBackImgFlag_ = true;
				return true;
			}
			if (createStartMode_ != -1) {
				winFocus_[0] = FocusPro(winFocus_[0], 4, 0);
			}
			else {
				winFocus_[0] = 3 + FocusPro(winFocus_[0] - 3, 2, 0);
			}
			int row = winFocus_[0];
			if (createStartMode_ != -1 || 3 <= row) {
				if (row == 0) {
					createSelect_[0] = FocusPro(createSelect_[0], ap_.comSetting_[ap_.player.myRoad_].settingName.Length, 1);
				}
				if (row == 1) {
					createSelect_[1] = FocusPro(createSelect_[1], createThemeList_.Size(), 1);
				}
				if (row == 2) {
					createSelect_[2] = FocusPro(createSelect_[2], createStageList_.Size(), 1);
				}
				if (row == 3) {
					if (CanvasEx.GetKeyDtoA(gc_, 65536)) {
						createSelect_[3]--;
					}
					if (CanvasEx.GetKeyDtoA(gc_, 262144)) {
						createSelect_[3]++;
					}
					createSelect_[3] = AppData.Clamp(createSelect_[3], 0, ap_.player.stateList[8]);
				}
				if (row == 4) {
					createSelect_[4] = FocusPro(createSelect_[4], createPlanList_.Size() + 1, 1);
				}
			}
			if (CanvasEx.GetKeyD(gc_, 1048576)) {
				StartCreate();
				refreshBackImgFlag_ = true;
				return true;
			}
			return false;
		}

		/** 原稿の創作を始める（新作は comicList_ に入る）。進みは GameScene が createNowPeriod_ に足す */
		private void StartCreate()
		{
			Player pl = ap_.player;
			Comic com = winCom_;
			if (createStartMode_ != -1) {
				int theme = ((int[])createThemeList_.ElementAt(createSelect_[1]))[0];
				int stage = ((int[])createStageList_.ElementAt(createSelect_[2]))[0];
				com = new Comic();
				int id = 0;
				for (int i = 0; i < ap_.comicList_.Size(); i++) {
					id = Math.Max(id, ((Comic)ap_.comicList_.ElementAt(i)).createID_);
				}
				com.createID_ = id + 1;
				com.setting_[0] = createSelect_[0];
				com.setting_[1] = theme;
				com.setting_[2] = stage;
				com.name_ = ap_.comStage_[stage].name + "的" + ap_.comTheme_[theme].name;
				com.comicState_ = 1;
				ap_.comicList_.AddElement(com);
				pl.createType_ = 1;
			}
			int know = createSelect_[3];
			com.setting_[3] = know;
			pl.stateList[8] -= know;
			if (pl.stateList[20] < know) {
				pl.stateList[20] = know;
			}
			com.createNowPeriod_ = 0;
			com.createEndPeriod_ = CREATE_PERIOD_BASE + know * CREATE_PERIOD_KNOW;
			com.createEndFlag_ = 1;
			pl.actionState[1] = 0;
			createReturnState_ = 1;
			if (0 < createSelect_[4] && ap_.workWindow_ == null) {
				ap_.workWindow_ = CreateExePlan(-1, (PlanData)createPlanList_.ElementAt(createSelect_[4] - 1), com);
			}
		}

		private void DrawCreateStart(Graphics g)
		{
			int w = DISP_WINDOW_WITDH;
			int h = 218;
			string title = "创作新原稿";
			if (createStartMode_ == -1) {
				title = winCom_.name_ + "　第" + (winCom_.serialNum_ + 1) + "话";
			}
			AppData.DrawWindow(g, -1, title, w, h, 1, null, true, false);
			AppData.DrawBox(g, 8, TYPE_SALE_COMIC, 218, 139);
			string[] label = { "设定", "主题", "舞台", "知识", "企划" };
			string[] value = new string[5];
			value[0] = ap_.comSetting_[ap_.player.myRoad_].settingName[createSelect_[0]];
			if (createStartMode_ == -1) {
				value[1] = ap_.comTheme_[winCom_.setting_[1]].name;
				value[2] = ap_.comStage_[winCom_.setting_[2]].name;
			}
			else {
				value[1] = ap_.comTheme_[((int[])createThemeList_.ElementAt(createSelect_[1]))[0]].name;
				value[2] = ap_.comStage_[((int[])createStageList_.ElementAt(createSelect_[2]))[0]].name;
			}
			value[3] = createSelect_[3] + " / " + ap_.player.stateList[8];
			value[4] = createSelect_[4] == 0 ? ap_.planData_[0].name : ((PlanData)createPlanList_.ElementAt(createSelect_[4] - 1)).name;
			int rows = createStartMode_ == -1 ? 5 : 4;
			for (int i = 0; i < rows; i++) {
				int y = 50 + i * 26;
				bool fix = createStartMode_ == -1 && i < 3;
				if (winFocus_[0] == i) {
					g.SetColor(GraphicsEx.DEFAULT_CURSOR_COLOR);
					GraphicsEx.DrawRectEx(g, 14, y, 206, 26);
				}
				g.SetColor(59, 112, 112);
				GraphicsEx.DrawStringEx(g, label[i], 22, y + 19);
				g.SetColor(fix ? GraphicsEx.DEFAULT_COLOR_GRAY : GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawAnchorString(g, value[i], 140, y + 19, 2);
				if (winFocus_[0] == i && !fix) {
					AppData.DrawMoveArrow(g, 1, 2, 80, y + 7, 112);
					AddTouchListEx(1, 60, y, 80, 26, 65552, TouchOption.Create().Margin(0, 0, 0, 0));
					AddTouchListEx(1, 140, y, 80, 26, 65554, TouchOption.Create().Margin(0, 0, 0, 0));
				}
				else if (!fix) {
					AddTouchListEx(3, 14, y, 206, 26, 262144 | i, TouchOption.Create().Margin(0, 0, 0, 0));
				}
			}
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			if (rows == 4) {
				GraphicsEx.DrawAnchorString(g, "投入的知识越多，原稿越花时间", w / 2, 177, 2);
			}
			DrawWindowBottom(g, w, h - 14, "开始", true, -1, -1, -1);
		}

		//---------------------------------------------------------------
		// 助手の採用 type 20
		//---------------------------------------------------------------
		/** 0:助手を選ぶ 1:雇う確認 2:資金不足 3:雇える助手がいない */
		private bool ProAddAssistant()
		{
			if (winExeNum_ == 3) {
				ap_.subEvent.InsertElementAt(CreateDialogWindow(-1, "没有可以雇佣的助手", 0), 0);
				return true;
			}
			if (winExeNum_ == 0) {
				gc_.SetSoftLabel(string.Empty, "返回", null, null);
				if (CanvasEx.GetKeyD(gc_, 4194304)) {
					refreshBackImgFlag_ = true;
					return true;
				}
				winFocus_[0] = FocusPro(winFocus_[0], addAssiList_.Size(), 1);
				if (CanvasEx.GetKeyD(gc_, 1048576)) {
					AssistantData ad = ap_.assiData_[((int[])addAssiList_.ElementAt(winFocus_[0]))[0]];
					dialog_ = CreateDialogWindow(-1, ad.name + "\n月薪" + ad.pay_ + "万円\n要雇佣么", 1);
					winExeNum_ = 1;
					refreshBackImgFlag_ = true;
				}
			}
			else if (winExeNum_ == 1) {
				if (dialog_.Process()) {
					refreshBackImgFlag_ = true;
					if (dialog_.dialogPushState == 0) {
						int id = ((int[])addAssiList_.ElementAt(winFocus_[0]))[0];
						AssistantData ad = ap_.assiData_[id];
						if (ap_.player.haveMoney < ad.pay_) {
							dialog_ = CreateDialogWindow(-1, "资金不足", 0);
							winExeNum_ = 2;
							return false;
						}
						// 最初の月の給料を払って仕事場へ
						ap_.player.haveMoney -= ad.pay_;
						Human human = new Human(ad.headID, ad.bodyID, id);
						ap_.human_.AddElement(human);
						human.MoveStateInit();
						string[] talk = { "我是" + ad.name + "。\n今后请多关照！" };
						ap_.subEvent.InsertElementAt(CreateTalkWindow(-1, ad.headID, ad.bodyID, ad.name, talk, string.Empty), 0);
						dialog_ = null;
						return true;
					}
					dialog_ = null;
					winExeNum_ = 0;
				}
			}
			else if (winExeNum_ == 2) {
				if (dialog_.Process()) {
					dialog_ = null;
					winExeNum_ = 0;
				}
			}
			return false;
		}

		private void DrawAddAssistant(Graphics g)
		{
			if (winExeNum_ == 3) {
				return;
			}
			int index = ((int[])addAssiList_.ElementAt(winFocus_[0]))[0];
			DrawAssistantPage(g, 0, index, addAssiList_.Size(), winFocus_[0]);
			if (dialog_ != null) {
				dialog_.Draw(g);
			}
		}

		//---------------------------------------------------------------
		// 成長 type 24
		//---------------------------------------------------------------
		/** 0:成長の演出（決定で飛ばす） 1:反映した（決定で閉じる） */
		private bool ProGrowUp()
		{
			gc_.SetSoftLabel(string.Empty, string.Empty, null, null);
			growUpCount_.Count();
			growUpBlinkCount_.BlinkCount();
			for (int i = growUpStar_.Size() - 1; 0 <= i; i--) {
				ObjectBase star = (ObjectBase)growUpStar_.ElementAt(i);
				if (star.Process()) {
					growUpStar_.RemoveElementAt(i);
				}
			}
			if (winExeNum_ == 0) {
				if (GROW_UP_APPLY <= growUpCount_.GetPassCount() || CanvasEx.GetKeyD(gc_, 1048576)) {
					ApplyGrowUp();
					ap_.sndMana_.PlaySe(7);
					winExeNum_ = 1;
				}
			}
			else {
				// 上がった値が所定の位置まで入る
				for (int i = 0; i < growUpPointPos_.Length; i++) {
					if (growUpPointPos_[i] < 0) {
						growUpPointPos_[i] = Math.Min(growUpPointPos_[i] + 6144, 0);
					}
					if (0 < growUpPointPos_[i]) {
						growUpPointPos_[i] = Math.Max(growUpPointPos_[i] - 6144, 0);
					}
				}
				if (CanvasEx.GetKeyD(gc_, 1048576)) {
					refreshBackImgFlag_ = true;
					return true;
				}
			}
			return false;
		}

		/** 成長を反映：主人公は能力（上限 200）とサブ成長、助手は能力（上限 maxParam）と上がった分の月給 */
		private void ApplyGrowUp()
		{
			if (growUpAssiIndex_ == int.MinValue) {
				int[] skill = ap_.player.skillState;
				for (int i = 0; i < growUpPoint_.Length && i < skill.Length; i++) {
					skill[i] = AppData.Clamp(skill[i] + growUpPoint_[i], 0, 200);
				}
				if (growSubScriptData_ != null) {
					int id = growSubScriptData_[4];
					AddComicDataPoint(growSubScriptData_[1] == 0 ? ap_.comStage_[id] : ap_.comTheme_[id], growSubScriptPoint_);
				}
			}
			else {
				AssistantData ad = ap_.assiData_[growUpAssiIndex_];
				int up = 0;
				for (int i = 0; i < growUpPoint_.Length; i++) {
					ad.param_[i] = AppData.Clamp(ad.param_[i] + growUpPoint_[i], 0, ad.maxParam[i]);
					up += growUpPoint_[i];
				}
				ad.pay_ += up;
			}
		}

		private void DrawGrowUp(Graphics g)
		{
			int w = DISP_WINDOW_WITDH;
			int h = 218;
			bool player = growUpAssiIndex_ == int.MinValue;
			string title = "成长";
			if (growUpData_ != null) {
				title = growUpData_.name;
			}
			if (!player) {
				title = ap_.assiData_[growUpAssiIndex_].name + "的成长";
			}
			AppData.DrawWindow(g, -1, title, w, h, 1, null, true, false);

			// 成長記録の部屋を背に本人
			g.SetColor(96, 164, 131);
			GraphicsEx.DrawRectEx(g, 14, 32, 75, 75);
			GraphicsEx.SetClipEx(g, 15, 33, 74, 74);
			growUpRoom_.Draw(g, -50, 40);
			int head = player ? ap_.player.headID_ : ap_.assiData_[growUpAssiIndex_].headID;
			int body = player ? ap_.player.bodyID_ : ap_.assiData_[growUpAssiIndex_].bodyID;
			Human.DrawHuman(g, 0, head, body, 51, 92);
			for (int i = 0; i < growUpStar_.Size(); i++) {
				((ObjectBase)growUpStar_.ElementAt(i)).Draw(g);
			}
			GraphicsEx.ClearClipEx(g);
			if (winExeNum_ == 1) {
				DrawFukidashi(g, 51, 52, growUpBalloonType_);
			}

			// 能力と上がる値（主人公は六つ、助手は速度と画力）
			int n = player ? Player.skillStrList.Length : growUpPoint_.Length;
			for (int i = 0; i < n; i++) {
				int y = 44 + i * 19;
				int now = player ? ap_.player.skillState[i] : ap_.assiData_[growUpAssiIndex_].param_[i];
				string name = player ? Player.skillStrList[i] : Player.skillStrList[i + 1];
				g.SetColor(59, 112, 112);
				GraphicsEx.DrawStringEx(g, name, 100, y + 12);
				AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), "" + now, 170, y + 1, 1, GROW_UP_COUNT_MAX, 8, 12, 0, 4);
				if (growUpPoint_[i] != 0 && (winExeNum_ == 1 || growUpBlinkCount_.GetFlag())) {
					int v = 0 < growUpPoint_[i] ? GROW_UP_COUNT_MAX : TYPE_AWARD_RACE;
					string s = (0 < growUpPoint_[i] ? ":" : "") + growUpPoint_[i];
					AppData.DrawNumImage(g, ap_.commonImg.GetImg(1), s, 216, y + 1 - growUpPointPos_[i] / 4096, 1, v, 8, 12, 0, 4);
				}
			}

			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			if (growSubScriptData_ != null) {
				int id = growSubScriptData_[4];
				string sub = growSubScriptData_[1] == 0 ? "舞台「" + ap_.comStage_[id].name + "」" : "主题「" + ap_.comTheme_[id].name + "」";
				GraphicsEx.DrawAnchorString(g, sub + "熟练度 +" + growSubScriptPoint_, w / 2, 174, 2);
			}
			if (growSuperUp_) {
				GraphicsEx.DrawStringBoldEx(g, "超成长！", 51, 126, GraphicsEx.DEFAULT_COLOR_RED, GraphicsEx.DEFAULT_COLOR_WHITE, 2);
			}
			if (winExeNum_ == 1) {
				DrawWindowBottom(g, w, h - 14, "了解", true, -1, -1, -1);
			}
			else {
				AddTouchListEx(2, 0, 0, 0, 0, 0, null);
			}
		}

		//---------------------------------------------------------------
		// 作品一覧 type 28（処理は ProDetiles）
		//---------------------------------------------------------------
		/** detailsFocus_.x が作品、detailsFocus_.y がページ 0:能力 1:状態 2:連載の順位 3:売り上げ */
		private void DrawDetails(Graphics g)
		{
			if (winExeNum_ == 0) {
				return;
			}
			int w = DISP_WINDOW_WITDH;
			int h = 218;
			bool move = winCom_ == null && 1 < detailsComicList_.Size();
			Comic c = winCom_ != null ? winCom_ : (Comic)detailsComicList_.ElementAt(detailsFocus_.x);
			string title = "作品";
			if (move) {
				title += "　" + (detailsFocus_.x + 1) + "/" + detailsComicList_.Size();
			}
			AppData.DrawWindow(g, -1, title, w, h, 1, null, true, false);
			if (move) {
				AppData.DrawMoveArrow(g, 1, 2, 20, 5, DISP_PAGE_ARRORW_SPACE);
				AddTouchListEx(1, 0, 0, 120, TYPE_WINNING, 65552, TouchOption.Create().Margin(0, 0, 0, 0));
				AddTouchListEx(1, 120, 0, 120, TYPE_WINNING, 65554, TouchOption.Create().Margin(0, 0, 0, 0));
			}

			// 設定 × テーマ × 舞台 と作品名
			string str = "<co=3d64c8>" + ap_.comSetting_[ap_.player.myRoad_].settingName[c.setting_[0]] +
						 "</co> × <co=3d64c8>" + ap_.comTheme_[c.setting_[1]].name +
						 "</co>  × <co=3d64c8>" + ap_.comStage_[c.setting_[2]].name + "</co>";
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.SetFontSize(g, 11);
			g.DrawString2(str, 120f, (float)(TYPE_MOVE + GraphicsEx.GetOffSetPosY() + GraphicsEx.GetFontOffset(g)), 2);
			GraphicsEx.SetFontSize(g, 12);
			GraphicsEx.DrawImageEx(g, ap_.commonImg.GetImg(145), CALL_MENU_PRIZE, TYPE_SERIAL_EVENT);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_WHITE);
			GraphicsEx.DrawStringEx(g, "作品名", 22, TYPE_RECIEVE_SERIAL);
			g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
			GraphicsEx.DrawAnchorString(g, c.name_, 70, TYPE_RECIEVE_SERIAL, 150, 0, GraphicsEx.ANCHOR_WIDTH_CENTER);

			int pages = 2;
			if (c.comicState_ == 12 || c.comicState_ == 13) {
				pages = 4;
			}
			if (c.comicState_ == 4) {
				pages = 1;
			}
			int page = Math.Min(detailsFocus_.y, pages - 1);
			if (1 < pages) {
				AppData.DrawMoveArrow(g, 1, 1, 214, 76, 80);
				AddTouchListEx(1, 200, 66, 40, 50, 65553, TouchOption.Create().Margin(0, 0, 0, 0));
				AddTouchListEx(1, 200, 118, 40, 50, 65555, TouchOption.Create().Margin(0, 0, 0, 0));
			}
			if (page == 0) {
				DrawComicState(g, c, 0, w, h);
				return;
			}
			AppData.DrawBox(g, 8, 70, 190, 110);
			string[] label = null;
			string[] value = null;
			if (page == 1) {
				label = new string[] { "状态", "出版社", "使用知识" };
				value = new string[] { GetComicStateStr(c.comicState_), "—", c.setting_[3] + "" };
				if (c.comicState_ != 1 && c.comicState_ != 4) {
					value[1] = ap_.publishData_[ap_.player.myRoad_][c.publisherIndex_].name;
				}
			}
			if (page == 2) {
				// 最近の順位（新しい順に 5 つ）
				int size = c.rankHistory.Size();
				label = new string[] { "连载", "", "", "", "", "" };
				value = new string[label.Length];
				value[0] = c.serialNum_ + "话";
				for (int i = 1; i < label.Length; i++) {
					int k = size - i;
					value[i] = string.Empty;
					if (0 <= k) {
						label[i] = "第" + (k + 1) + "次";
						value[i] = ((int[])c.rankHistory.ElementAt(k))[0] + "/20位";
					}
				}
			}
			if (page == 3) {
				label = new string[] { "单行本", "累计销量", "观影人数" };
				value = new string[] { c.comicSaleNum_ + "卷", CanvasEx.CommaSeparate(c.comicSaleAllNum_) + "册", CanvasEx.CommaSeparate(c.movieGuestNum_) + "人" };
			}
			for (int i = 0; i < label.Length; i++) {
				int y = 88 + i * 17;
				g.SetColor(59, 112, 112);
				GraphicsEx.DrawStringEx(g, label[i], 18, y);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawAnchorString(g, value[i], 190, y, 4);
			}
		}

		/** 漫画の状態の名前 */
		private static string GetComicStateStr(int state)
		{
			switch (state) {
			case 1:		return "创作中";
			case 2:		return "投稿审查中";
			case 4:		return "保存中";
			case 9:		return "约稿审查中";
			case 10:	return "已刊登";
			case 11:	return "未采用";
			case 12:	return "连载中";
			case 13:	return "连载结束";
			case 19:	return "登门审查中";
			}
			return string.Empty;
		}

		//---------------------------------------------------------------
		// 読者層（DrawFunList の中身）
		//---------------------------------------------------------------
		/**
			出版社の読者層の人数と主人公の固定ファン。move のときは窓ごと描き、
			addList（[0] 固定ファン、[1..] 読者層）の増減を animPos（±65536 → 0）で入れる。exeNum 0 の間は増減が点滅
		*/
		private void DrawFunListEx(Graphics g, Publisher pub, bool move, int[] addList, int[] animPos, int exeNum)
		{
			int w = DISP_WINDOW_WITDH;
			int h = 218;
			bool end = true;
			if (move) {
				AppData.DrawWindow(g, -1, pub.magazineName + "　读者层", w, h, 1, null, true, false);
				AppData.DrawBox(g, 8, TYPE_SALE_COMIC, 218, 139);
				for (int i = 0; i < animPos.Length; i++) {
					if (animPos[i] != 0) {
						end = false;
					}
				}
			}
			bool showAdd = move && (exeNum == 1 || winBlinkCount_.GetFlag());
			GraphicsEx.SetFontSize(g, 11);
			for (int i = 0; i <= pub.fanLayer_.Length; i++) {
				int y = 57 + i * 12;
				string name;
				int num;
				if (i == 0) {
					name = "固有粉丝";
					num = ap_.player.playerFan_;
					g.SetColor(59, 112, 112);
				}
				else {
					name = Publisher.fanLisrStr[pub.fanLayer_[i - 1][0]];
					num = pub.fanLayer_[i - 1][1];
					g.SetColor(GraphicsEx.DEFAULT_COLOR_BLUE);
				}
				GraphicsEx.DrawStringEx(g, name, 18, y);
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawAnchorString(g, "" + num, 150, y, 4);
				if (showAdd && addList[i] != 0) {
					g.SetColor(0 < addList[i] ? GraphicsEx.DEFAULT_COLOR_BLUE : GraphicsEx.DEFAULT_COLOR_RED);
					GraphicsEx.DrawStringEx(g, (0 < addList[i] ? "+" : "") + addList[i], 158 + animPos[i] / 4096, y);
				}
			}
			GraphicsEx.SetFontSize(g, GraphicsEx.DEFUALT_FONT_SIZE);
			if (move) {
				g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
				GraphicsEx.DrawAnchorString(g, CanvasEx.CommaSeparate(pub.GetCirculation()) + "万部发行", w - 14, 38, 4);
				if (exeNum == 1 && end) {
					DrawWindowBottom(g, w, h - 14, "了解", true, -1, -1, -1);
				}
			}
		}
	}
}
