/*
 * Parses the reply in recv_ after a ranking request and picks the next screen state. A missing
 * reply or a first line other than "OK" sets errState to 2. State 0 (score registration) stores
 * one rank per RANK_MENU entry, copies the local high score of the focused mode to the net one,
 * saves and moves to state 4; otherwise it stores the page header and rank rows and moves to state
 * 3.
 */
using bririlin.unity.ui;
using java.lang;
using main;
using mySystem.ui;

namespace resource
{
	public partial class NetRank
	{
		public partial class RankSample
		{
			//-----------------------------------
			// 通信結果の解析
			//   regist_score.php : "OK\n今日,週,月,歴代" の順位
			//   ranking.php      : "OK\nページ,次のページ(-1=なし)\n順位,得分,名前\n…"
			//-----------------------------------
			public void Connected()
			{
				if (this.recv_ == null)
				{
					this.errState = 2;
					return;
				}
				string[] lines = CanvasEx.Split(JString.New(this.recv_), "\n");
				if (!lines[0].Equals("OK"))
				{
					this.errState = 2;
					return;
				}
				AppData appData = AppData.GetInstance();
				if (this.state_ == 0)
				{
					// 得分登録：期間ごとの自分の順位
					string[] rank = CanvasEx.Split(lines[1], ",");
					this.myRank_ = new string[this.RANK_MENU.Length];
					for (int i = 0; i < this.myRank_.Length; i++)
					{
						this.myRank_[i] = rank[i] + "位";
					}
					appData.SetNetHighscore(this.modeSelectFocus_, appData.GetLocalHighscore(this.modeSelectFocus_));
					appData.SaveSettingData();
					this.ChangeState(4);
					return;
				}
				// ランキング
				string[] page = CanvasEx.Split(lines[1], ",");
				this.rankPage_ = JInteger.ParseInt(page[0]);
				this.rankPageNext_ = JInteger.ParseInt(page[1]);
				// Rows begin after the OK line and the page line, so a five-line reply gives three
				// rows.
				this.rankData_ = new string[lines.Length - 2][];
				for (int i = 0; i < this.rankData_.Length; i++)
				{
					this.rankData_[i] = CanvasEx.Split(lines[2 + i], ",");
				}
				this.rankFocus_ = this.nextRankFocus_;
				if (this.imgArrow == null)
				{
					this.imgArrow = new Image("rank_arrow", 7, 10);
				}
				this.ChangeState(3);
			}
		}
	}
}
