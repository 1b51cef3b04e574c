/*
 * Runs the online ranking feature. RegistSample sends a one-off registration request on a
 * background thread. RankSample is a menu screen that fetches score registrations and ranking
 * pages over HTTP. Static helpers build the request URLs. Each nested class starts its network
 * call on a JThread and reports the outcome through fields the UI thread polls: RegistSample
 * through state_, RankSample through th_ and connected_. NetRank.Init must run before any URL
 * helper or Draw, because it sets font_, gy_ and the base URLs. Query strings are built by
 * appending name=value pairs, and MakeQuery drops any pair whose value is null.
 */
using bririlin.unity.ui;
using bririlin.unity.util;
using mySystem.io;
using mySystem.ui;
using java.lang;
using main;
using objects;
using surface;
using bririlin.unity.surface;
namespace resource
{
	public partial class NetRank
	{
		/// <summary>
		/// Start launches Run on a new thread, and callers poll GetState. State 0 means the request
		/// is still running, 2 means it failed and error_ holds the message, and 3 means it
		/// succeeded and regist_ holds the reply. Draw paints only while state_ is 1.
		/// </summary>
		public class RegistSample:JRunnable
		{
			private const int WAIT = 4;
			/// <summary>
			/// Values returned by GetState; Start and Run assign the matching literals 0, 2 and 3
			/// directly.
			/// </summary>
			public const int STATE_REGIST = 0;
			public const int STATE_CM = 1;
			public const int STATE_ERROR = 2;
			public const int STATE_FINISH = 3;
			public const int STATE_VERSIONUP = 4;
			private int frame_;
			private int appvar_;
			private byte[] regist_;
			private string error_;
			private JThread th_;
			private Image resCM_;
			private byte[][] cmImageData_;
			private string[] cmUrl_;
			private int[] cmPageTable_;
			private string[][] cmTextLines_;
			/// <summary>
			/// Index into cmTextLines_ for the page Draw shows; it must be in range before state 1
			/// is drawn.
			/// </summary>
			private int cmPage_;
			private int cmPageMax_;
			private Image cmImage_;
			/// <summary>
			/// Selects the highlighted button row (0 or 1); Draw moves the highlight and cursor
			/// down 22 pixels per step.
			/// </summary>
			private int cmSelect_;
			/// <summary>
			/// Pixel offsets that push the left and right arrow sprites outward from x 10 and x
			/// 226.
			/// </summary>
			private int cmFrameLeft_;
			private int cmFrameRight_;
			private int state_;
			public int GetState()
			{
				return this.state_;
			}
			/// <summary>
			/// Clears the previous result and error before the thread starts, so a poller sees
			/// state 0 until Run finishes.
			/// </summary>
			public void Start()
			{
				this.state_ = 0;
				this.error_ = null;
				this.regist_ = null;
				this.th_ = new JThread(this);
				this.th_.Start();
			}
			/// <summary>
			/// The layout assumes a 240x240 screen. resCM_ is a sprite sheet: the background comes
			/// from source rect (0,0,240,197), the button panel from (0,197,90,52), the cursor from
			/// (90,197,16,10) and the 4x7 arrows from (90,207) and (94,207).
			/// </summary>
			public void Draw(Graphics g)
			{
				if (this.state_ == 1)
				{
					g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
					GraphicsEx.FillRectEx(g, 0, 0, 240, 240);
					Image img = this.resCM_;
					GraphicsEx.DrawImageEx(g, img, 2, 23, 0, 0, 240, 197);
					GraphicsEx.DrawImageEx(g, this.cmImage_, 24, 42);
					g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
					for (int i = 0; i < this.cmTextLines_[this.cmPage_].Length; i++)
					{
						string drawString = this.cmTextLines_[this.cmPage_][i];
						GraphicsEx.DrawStringEx(g, drawString, 120 - NetRank.font_.StringWidth(drawString) / 2, 97 + 15 * i + NetRank.gy_ + 12);
					}
					GraphicsEx.DrawImageEx(g, img, 2, 168, 0, 197, 90, 52);
					g.SetColor(Graphics.GetColorOfRGB(228, 46, 15));
					// The highlight starts at y 180 for the first button and 202 for the second,
					// bracketing the labels drawn at 181 and 203.
					GraphicsEx.FillRectEx(g, 10, 180 + 22 * this.cmSelect_, 74, 14);
					GraphicsEx.DrawImageEx(g, img, 82, 183 + 22 * this.cmSelect_, 90, 197, 16, 10);
					GraphicsEx.DrawImageEx(g, img, 10 - this.cmFrameLeft_, 120, 90, 207, 4, 7);
					GraphicsEx.DrawImageEx(g, img, 226 + this.cmFrameRight_, 120, 94, 207, 4, 7);
					g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
					string buttonLabel = "前往网站";
					GraphicsEx.DrawStringEx(g, buttonLabel, 47 - NetRank.font_.StringWidth(buttonLabel) / 2, 181 + NetRank.gy_ + 12);
					buttonLabel = "游戏开始";
					GraphicsEx.DrawStringEx(g, buttonLabel, 47 - NetRank.font_.StringWidth(buttonLabel) / 2, 203 + NetRank.gy_ + 12);
				}
			}
			/// <summary>
			/// Nulls each image after disposing it, so calling Finish twice does not dispose an
			/// image again.
			/// </summary>
			public void Finish()
			{
				if (this.resCM_ != null)
				{
					this.resCM_.Dispose();
				}
				this.resCM_ = null;
				this.cmImageData_ = null;
				this.cmPageTable_ = null;
				this.cmTextLines_ = null;
				this.cmUrl_ = null;
				if (this.cmImage_ != null)
				{
					this.cmImage_.Dispose();
				}
				this.cmImage_ = null;
			}
			/// <summary>
			/// Runs on th_. When settings slot 10 is 1, it first pulls server scores, then clears
			/// the flag and saves. It then registers, using the id from settings slot 5 and r set
			/// to "0". An exception in either step sets state 2 with the HTTP error text. The
			/// finally block clears th_ on every path.
			/// </summary>
			public void Run()
			{
				AppData appData = AppData.GetInstance();
				try
				{
					try
					{
						if (appData.systemSettingInfo_[10] == 1)
						{
							if (AppData.DEBUG_INFO)
							{
								Log.Info("updateScoreFromNetwork()", null);
							}
							NetRank.UpdateScoreFromNetwork();
							// The flag is cleared only after the score pull returns normally, so a
							// failed pull leaves it at 1 and the next Start tries again.
							appData.systemSettingInfo_[10] = 0;
							appData.SaveSettingData();
						}
						this.regist_ = NetRank.CgiRegist(JString.ValueOf(NetRank.GetCmId()), "0");
					}
					catch (System.Exception)
					{
						this.error_ = MyConnection.GetHttpErrorText();
						this.state_ = 2;
						return;
					}
					// Reached only when nothing threw; the catch block returns before this, though
					// finally still runs.
					this.state_ = 3;
				}
				finally
				{
					this.th_ = null;
				}
			}
		}
		public partial class RankSample:JRunnable
		{
			/// <summary>
			/// Mode names indexed by modeSelectFocus_. The length of 3 drives left/right wraparound
			/// and the "n/3" figure in the top window title.
			/// </summary>
			private string[] modeList = new string[]
			{
				"故事漫画家之路",
				"少女漫画家之路",
				"搞笑漫画家之路"
			};
			/// <summary>
			/// Screens: 0 top menu, 1 modal window in window_, 2 period menu, 3 ranking list, 4 own
			/// ranks. softLabels_ is indexed by these values.
			/// </summary>
			private const int STATE_TOP = 0;
			private const int STATE_HIGH_SCORE_INFO = 1;
			private const int STATE_RANK_MENU = 2;
			private const int STATE_RANK = 3;
			private const int STATE_MY_RANK = 4;
			/// <summary>
			/// Update ignores all input while errState is nonzero; it is set to 1 when there is no
			/// local score to send, and a caller must reset it.
			/// </summary>
			public const int ERR_STATE_NONE = 0;
			public const int ERR_STATE_SCORE_ZERO = 1;
			public const int ERR_STATE_NETWORK_ERR = 2;
			private const int TOPMENU_NOW_SCORE_INFO = 0;
			private const int TOPMENU_SCORE_INFO = 1;
			private const int TOPMENU_MY_RANK = 2;
			private const int TOPMENU_RANK = 3;
			private const int MYRANK_TODAY = 0;
			private const int MYRANK_WEEK = 1;
			private const int MYRANK_MONTH = 2;
			private const int MYRANK_ALL = 3;
			private const int RANKFOCUS_MY = 0;
			private const int RANKFOCUS_HIGH = 1;
			private int state_;
			public int errState;
			private string[][] softLabels_;
			private string[] TOP_MENU;
			private int topMenuSelect_;
			private int modeSelectFocus_;
			private string[] RANK_MENU;
			private int rankMenuSelect_;
			private string[] myRank_;
			/// <summary>
			/// rankPageNext_ of -1 means there is no further page: the down arrow is hidden and the
			/// down key is ignored.
			/// </summary>
			private int rankPage_;
			private int rankPageNext_;
			private string[][] rankData_;
			/// <summary>
			/// Selects which ranking view is shown (0 or 1); the toggle key in state 3 requests the
			/// other view and stores the target in nextRankFocus_.
			/// </summary>
			private int rankFocus_;
			private int nextRankFocus_;
			private Image imgArrow;
			/// <summary>
			/// url_ is set by Connect and read by Run; recv_ is filled by Run and consumed in
			/// Update, which then nulls it.
			/// </summary>
			private string url_;
			private byte[] recv_;
			private JThread th_;
			private bool connected_;
			public EventWindow window_;
			/// <summary>
			/// Fills one soft-label pair per state index (0 to 5) and splits both menus on commas.
			/// It resets the selections and enters state 0. Focus goes to the current player's mode
			/// if a player is loaded. The displayed high score is set to that mode's local high
			/// score, and the settings are saved.
			/// </summary>
			public void Init()
			{
				this.softLabels_ = new string[][]
				{
					new string[]
					{
						"",
						"返回"
					},
					new string[]
					{
						"",
						"返回"
					},
					new string[]
					{
						"",
						"返回"
					},
					new string[]
					{
						"上位",
						"返回"
					},
					new string[]
					{
						"",
						"返回"
					},
					new string[]
					{
						"",
						"返回"
					}
				};
				// Splitting gives four entries, whose order matches the TOPMENU_ constants.
				string src = "现在游戏的详细,最高分的详细,登记得分看名次,排名";
				this.TOP_MENU = CanvasEx.Split(src, ",");
				// Four periods indexed by rankMenuSelect_, matching the MYRANK_ constants and sent
				// as the r parameter of ranking requests.
				src = "今天,最近一周,最近一个月,历代";
				this.RANK_MENU = CanvasEx.Split(src, ",");
				this.errState = 0;
				this.topMenuSelect_ = 0;
				this.rankMenuSelect_ = 0;
				this.connected_ = false;
				this.ChangeState(0);
				AppData appData = AppData.GetInstance();
				appData.UpdateHighPlayPoint();
				this.modeSelectFocus_ = 0;
				if (appData.player != null)
				{
					this.modeSelectFocus_ = appData.player.myRoad_;
				}
				appData.SetLookHighscore(this.modeSelectFocus_, appData.GetLocalHighscore(this.modeSelectFocus_));
				appData.SaveSettingData();
			}
			/// <summary>
			/// Called once per frame; it returns true only when the top menu is cancelled, telling
			/// the caller to leave the screen. While a request thread runs, input is ignored. On
			/// the first frame after it ends, Connected handles recv_, and only then is recv_
			/// cleared for the next request.
			/// </summary>
			public bool Update()
			{
				if (this.th_ != null)
				{
					return false;
				}
				if (this.connected_)
				{
					this.Connected();
					this.recv_ = null;
					this.connected_ = false;
					return false;
				}
				Canvas canvas = Canvas.GetInstance();
				if (this.errState != 0)
				{
					return false;
				}
				AppData appData = AppData.GetInstance();
				long netHighscore = appData.GetNetHighscore(this.modeSelectFocus_);
				long localHighscore = appData.GetLocalHighscore(this.modeSelectFocus_);
				if (this.state_ == 0)
				{
					if (CanvasEx.GetKeyDtoA(canvas, Canvas.KEY_UP))
					{
						// Wraps upward: with four entries and selection 0, (0-1+4)%4 gives 3.
						this.topMenuSelect_ = (this.topMenuSelect_ - 1 + this.TOP_MENU.Length) % this.TOP_MENU.Length;
					}
					if (CanvasEx.GetKeyDtoA(canvas, Canvas.KEY_DOWN))
					{
						this.topMenuSelect_ = (this.topMenuSelect_ + 1) % this.TOP_MENU.Length;
					}
					int oldModeFocus = this.modeSelectFocus_;
					// These two key codes step the mode backward and forward with the same
					// wraparound.
					if (CanvasEx.GetKeyDtoA(canvas, 65536))
					{
						this.modeSelectFocus_ = (this.modeSelectFocus_ - 1 + this.modeList.Length) % this.modeList.Length;
					}
					if (CanvasEx.GetKeyDtoA(canvas, 262144))
					{
						this.modeSelectFocus_ = (this.modeSelectFocus_ + 1) % this.modeList.Length;
					}
					// The displayed score is refreshed only when the mode actually changed.
					if (oldModeFocus != this.modeSelectFocus_)
					{
						appData.SetLookHighscore(this.modeSelectFocus_, appData.GetLocalHighscore(this.modeSelectFocus_));
					}
					if (CanvasEx.GetKeyD(canvas, Canvas.KEY_OK))
					{
						// Item 0 opens the current game's details only when settings slot 7 is 0
						// and the player's road equals the focused mode. Otherwise a dialog names
						// the road being played, or reports that there is no save data.
						if (this.topMenuSelect_ == 0)
						{
							if (appData.systemSettingInfo_[7] == 0)
							{
								if (appData.player == null)
								{
									appData.LoadSaveData(false);
								}
								if (appData.player.myRoad_ == this.modeSelectFocus_)
								{
									this.window_ = EventWindow.CreatePlayPoint(-1, appData.player.netRank_, "现在游戏的详细情况");
									this.ChangeState(1);
								}
								else
								{
									string[] roadNames = new string[]
									{
										"故事漫画家之路",
										"少女漫画家之路",
										"搞笑漫画家之路"
									};
									this.window_ = EventWindow.CreateDialogWindow(-1, roadNames[appData.player.myRoad_] + "を\nﾌﾟﾚｲ中です", 0);
									this.ChangeState(1);
								}
							}
							else
							{
								this.window_ = EventWindow.CreateDialogWindow(-1, "没有存档数据", 0);
								this.ChangeState(1);
							}
						}
						if (this.topMenuSelect_ == 1)
						{
							this.window_ = EventWindow.CreatePlayPoint(-1, appData.netRankPoint_[this.modeSelectFocus_], "最高分的详细");
							this.ChangeState(1);
						}
						else if (this.topMenuSelect_ == 2)
						{
							// With no local score nothing is sent; errState 1 freezes input until
							// it is cleared.
							if (localHighscore == 0L)
							{
								this.errState = 1;
								return false;
							}
							this.rankMenuSelect_ = 0;
							// Sends mode, local high score and r set to "0"; the screen stays in
							// state 0 and shows the progress text until the reply arrives.
							this.Connect(NetRank.CgiRegistScoreURL(JString.ValueOf(this.modeSelectFocus_), JString.ValueOf(localHighscore), "0"));
							this.ChangeState(0);
						}
						else if (this.topMenuSelect_ == 3)
						{
							this.rankMenuSelect_ = 0;
							this.ChangeState(2);
						}
					}
					else if (CanvasEx.GetKeyD(canvas, Canvas.KEY_CANCEL))
					{
						if (this.imgArrow != null)
						{
							this.imgArrow.Dispose();
						}
						this.imgArrow = null;
						return true;
					}
				}
				else if (this.state_ == 1)
				{
					if (this.window_ != null && this.window_.Process())
					{
						this.window_ = null;
						this.ChangeState(0);
					}
				}
				else if (this.state_ == 2)
				{
					if (CanvasEx.GetKeyDtoA(canvas, Canvas.KEY_UP))
					{
						this.rankMenuSelect_ = (this.rankMenuSelect_ - 1 + this.RANK_MENU.Length) % this.RANK_MENU.Length;
					}
					if (CanvasEx.GetKeyDtoA(canvas, Canvas.KEY_DOWN))
					{
						this.rankMenuSelect_ = (this.rankMenuSelect_ + 1) % this.RANK_MENU.Length;
					}
					if (CanvasEx.GetKeyD(canvas, Canvas.KEY_OK))
					{
						this.nextRankFocus_ = 0;
						// The first request for a period asks for page "-1" and targets view 0.
						this.Connect(NetRank.CgiRankingURL(JString.ValueOf(this.modeSelectFocus_), JString.ValueOf(this.rankMenuSelect_), "-1"));
					}
					else if (CanvasEx.GetKeyD(canvas, Canvas.KEY_CANCEL))
					{
						this.ChangeState(0);
					}
				}
				else if (this.state_ == 4)
				{
					if (CanvasEx.GetKeyD(canvas, Canvas.KEY_CANCEL))
					{
						this.ChangeState(0);
					}
				}
				else if (this.state_ == 3)
				{
					// Paging takes priority over the view toggle in the same frame. Up requests
					// rankPage_-1 only above page 0; down requests rankPageNext_.
					if (CanvasEx.GetKeyD(canvas, Canvas.KEY_UP) && this.rankPage_ > 0)
					{
						this.Connect(NetRank.CgiRankingURL(JString.ValueOf(this.modeSelectFocus_), JString.ValueOf(this.rankMenuSelect_), JString.ValueOf(this.rankPage_ - 1)));
					}
					else if (CanvasEx.GetKeyD(canvas, Canvas.KEY_DOWN) && this.rankPageNext_ != -1)
					{
						this.Connect(NetRank.CgiRankingURL(JString.ValueOf(this.modeSelectFocus_), JString.ValueOf(this.rankMenuSelect_), JString.ValueOf(this.rankPageNext_)));
					}
					else if (this.rankFocus_ == 1 && CanvasEx.GetKeyD(canvas, 2097152))
					{
						this.nextRankFocus_ = 0;
						this.Connect(NetRank.CgiRankingURL(JString.ValueOf(this.modeSelectFocus_), JString.ValueOf(this.rankMenuSelect_), "-1"));
					}
					else if (this.rankFocus_ == 0 && CanvasEx.GetKeyD(canvas, 2097152))
					{
						this.nextRankFocus_ = 1;
						this.Connect(NetRank.CgiRankingURL(JString.ValueOf(this.modeSelectFocus_), JString.ValueOf(this.rankMenuSelect_), "0"));
					}
					else if (CanvasEx.GetKeyD(canvas, Canvas.KEY_CANCEL))
					{
						this.ChangeState(2);
					}
				}
				return false;
			}
			/// <summary>
			/// Mirrors Update's states. While a request is pending (th_ set, or a result not yet
			/// consumed), the menus are replaced by progress text.
			/// </summary>
			public void Draw(Graphics g)
			{
				Canvas canvas = Canvas.GetInstance();
				AppData appData = AppData.GetInstance();
				long netHighscore = appData.GetNetHighscore(this.modeSelectFocus_);
				long localHighscore = appData.GetLocalHighscore(this.modeSelectFocus_);
				if (this.state_ == 0)
				{
					int w = 236;
					int h = 218;
					AppData.DrawWindow(g, -1, "高分" + (this.modeSelectFocus_ + 1) + "/" + this.modeList.Length, w, h, 0, null, true, false);
					AppData.DrawBox(g, 8, 42, 218, 164);
					GraphicsEx.DrawImageEx(g, AppData.GetInstance().commonImg.GetImg(117), 8, 42);
					GraphicsEx.DrawImageEx(g, AppData.GetInstance().commonImg.GetImg(4), 28, 46);
					g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
					GraphicsEx.DrawAnchorString(g, this.modeList[this.modeSelectFocus_], w / 2, 38, 2);
					AppData.DrawMoveArrow(g, 1, 2, 18, 28, w - 40);
					int drawOffsetPosX = GraphicsEx.GetDrawOffsetPosX();
					int drawOffsetPosY = GraphicsEx.GetDrawOffsetPosY();
					// Registers the left and right halves of the header as touch areas;
					// SetTouchValue turns their codes into mode-change key presses.
					GameView.AddTouch(g, 1, drawOffsetPosX, drawOffsetPosY, 120, 64, 65552, TouchOption.Create().Margin(0, 0, 15, 0));
					GameView.AddTouch(g, 1, drawOffsetPosX + 120, drawOffsetPosY, 120, 64, 65554, TouchOption.Create().Margin(0, 0, 15, 0));
					GraphicsEx.SetOffsetPos(0, 0);
					string scoreLabel = "得分记录";
					if (netHighscore < localHighscore)
					{
						scoreLabel += "";
					}
					g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
					GraphicsEx.DrawStringEx(g, scoreLabel, 120 - NetRank.font_.StringWidth(scoreLabel) / 2, NetRank.gy_ + 160 - 2);
					string highscoreName = appData.GetHighscoreName(this.modeSelectFocus_);
					g.SetColor(Graphics.GetColorOfRGB(0, 0, 60));
					GraphicsEx.DrawStringEx(g, highscoreName, 72 - NetRank.font_.StringWidth(highscoreName) / 2, NetRank.gy_ + 160 + 3 + 16);
					g.SetColor(Graphics.GetColorOfRGB(60, 100, 200));
					string scoreText = CanvasEx.CommaSeparate(localHighscore) + "P";
					g.SetColor(Graphics.GetColorOfRGB(200, 100, 60));
					GraphicsEx.DrawStringEx(g, scoreText, 168 - NetRank.font_.StringWidth(scoreText) / 2, NetRank.gy_ + 160 + 3 + 16);
					if (this.th_ == null && !this.connected_)
					{
						g.SetColor(GraphicsEx.DEFAULT_CURSOR_COLOR);
						for (int i = 0; i < this.TOP_MENU.Length; i++)
						{
							// Only the selected entry is drawn, so the top menu shows one item at
							// a time, cycled with up and down.
							if (i != this.topMenuSelect_) continue;
							string menuLabel = this.TOP_MENU[i];
							g.SetColor(Graphics.GetColorOfRGB(0, 0, 60));
							try
							{
								// Item 0 is greyed when it would open a dialog instead of details.
								// Any exception here is swallowed, so the entry is still drawn in
								// the dark colour.
								if (i == 0)
								{
									if (appData.systemSettingInfo_[7] == 0)
									{
										if (appData.player == null)
										{
											appData.LoadSaveData(false);
										}
										if (appData.player.myRoad_ != this.modeSelectFocus_)
										{
											g.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
										}
									}
									else
									{
										g.SetColor(Graphics.GetColorOfRGB(128, 128, 128));
									}
								}
							}
							catch (System.Exception)
							{
							}
							GameView.AddTouch(g, 4, 120 - NetRank.font_.StringWidth(this.TOP_MENU[i]) / 2 - 10 + drawOffsetPosX, NetRank.gy_ + 170 + 3 + 32 - 32 + drawOffsetPosY, 80, 32, 65556, TouchOption.Create().Margin(5, 5, 5, 5));
							GraphicsEx.DrawImageEx(g, AppData.GetInstance().commonImg.GetImg(110), 120 - NetRank.font_.StringWidth(this.TOP_MENU[i]) / 2 - 10, NetRank.gy_ + 170 + 3 + 32 - 16);
							GraphicsEx.DrawStringEx(g, menuLabel, 120 - NetRank.font_.StringWidth(this.TOP_MENU[i]) / 2, NetRank.gy_ + 170 + 3 + 32);
						}
					}
					else
					{
						g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
						GraphicsEx.DrawStringEx(g, "通信中", 102, 166 + NetRank.gy_ + 12);
					}
					// This if governs only the next call; the second figure is always drawn.
					if (appData.player != null)
					Human.DrawHuman(g, 0, AppData.GetInstance().player.headID_, AppData.GetInstance().player.bodyID_, 10, 189);
					Human.DrawHuman(g, 2, 8, 5, 202, 189);
				}
				else if (this.state_ == 1)
				{
					if (this.window_ != null)
					{
						this.window_.Draw(g);
					}
				}
				else if (this.state_ == 2)
				{
					AppData.DrawWindow(g, this.modeList[this.modeSelectFocus_], 180, 180);
					GraphicsEx.SetOffsetPos(0, 0);
					g.SetColor(Graphics.GetColorOfRGB(0, 0, 60));
					GraphicsEx.DrawStringEx(g, "什么时候的排名", 84, 80 + NetRank.gy_ + 12);
					GraphicsEx.DrawStringEx(g, "看见了吗", 84, 96 + NetRank.gy_ + 12);
					if (this.th_ == null && !this.connected_)
					{
						g.SetColor(GraphicsEx.DEFAULT_COLOR_BLACK);
						GraphicsEx.DrawArcRect(g, 70, 122, 100, 70, 2);
						g.SetColor(GraphicsEx.DEFAULT_CURSOR_COLOR);
						// With selection 0 the highlight top is 125+gy_ and the text baseline
						// argument is 138+gy_, so each 14-pixel bar sits behind its 16-pixel row.
						GraphicsEx.FillRectEx(g, 72, 122 + 16 * (1 + this.rankMenuSelect_) - 12 + NetRank.gy_ + 12 - 1 - 12, 97, 14);
						g.SetColor(Graphics.GetColorOfRGB(0, 0, 60));
						for (int i = 0; i < this.RANK_MENU.Length; i++)
						{
							GraphicsEx.DrawStringEx(g, this.RANK_MENU[i], 120 - NetRank.font_.StringWidth(this.RANK_MENU[i]) / 2, 122 + 16 * (1 + i) - 12 + NetRank.gy_ + 12);
						}
					}
					else
					{
						g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
						GraphicsEx.DrawStringEx(g, "通信中", 102, 154 + NetRank.gy_ + 12);
					}
				}
				else if (this.state_ == 4)
				{
					AppData.DrawWindow(g, this.modeList[this.modeSelectFocus_], 180, 180);
					GraphicsEx.SetOffsetPos(0, 0);
					g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
					GraphicsEx.DrawStringEx(g, "名次", 108, 66 + NetRank.gy_ + 12);
					g.SetColor(Graphics.GetColorOfRGB(0, 90, 255));
					GraphicsEx.DrawLineEx(g, 43, 84, 196, 84);
					for (int i = 0; i < this.RANK_MENU.Length; i++)
					{
						g.SetColor(Graphics.GetColorOfRGB(0, 90, 255));
						GraphicsEx.DrawStringEx(g, this.RANK_MENU[i], 106 - NetRank.font_.StringWidth(this.RANK_MENU[i]), 98 + 26 * i + 6 - 12 + NetRank.gy_ + 12);
						g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
						// myRank_ must hold at least four entries, one per period.
						GraphicsEx.DrawStringEx(g, this.myRank_[i], 120 - NetRank.font_.StringWidth(this.myRank_[i]) / 2 + 38, 98 + 26 * i + 6 - 12 + NetRank.gy_ + 12);
					}
				}
				else if (this.state_ == 3)
				{
					AppData.DrawWindow(g, this.RANK_MENU[this.rankMenuSelect_] + "的排名", 180, 220);
					GraphicsEx.SetOffsetPos(0, 0);
					if (this.th_ == null && !this.connected_)
					{
						if (this.rankPage_ > 0)
						{
							// The first 7x5 cell of imgArrow marks earlier pages at the top; the
							// second marks a next page at the bottom.
							GraphicsEx.DrawImageEx(g, this.imgArrow, 117, 36, 0, 0, 7, 5);
						}
						if (this.rankPageNext_ != -1)
						{
							GraphicsEx.DrawImageEx(g, this.imgArrow, 117, 213, 0, 5, 7, 5);
						}
						int lineY = 52;
						// Each entry takes two 13-pixel rows. The first has column 0 with a
						// suffix, followed by column 2; the second has column 1 with a "P" suffix,
						// right-aligned at x 190.
						for (int i = 0; i < this.rankData_.Length; i++)
						{
							g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
							string cell = this.rankData_[i][0] + "位";
							GraphicsEx.DrawStringEx(g, cell, 50, lineY + NetRank.gy_ + 12);
							g.SetColor(Graphics.GetColorOfRGB(0, 90, 255));
							GraphicsEx.DrawStringEx(g, this.rankData_[i][2], 50 + NetRank.font_.StringWidth(cell), lineY + NetRank.gy_ + 12);
							lineY += 13;
							g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
							cell = this.rankData_[i][1] + "P";
							GraphicsEx.DrawStringEx(g, cell, 190 - NetRank.font_.StringWidth(cell), lineY + NetRank.gy_ + 12);
							lineY += 13;
						}
					}
					else
					{
						g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
						GraphicsEx.DrawStringEx(g, "通信中", 102, 123 + NetRank.gy_ + 12);
					}
				}
			}
			/// <summary>
			/// Sets the state and its soft-label pair; a state outside 0 to 5 throws on the array
			/// index. In view 1 the left label is replaced regardless of state.
			/// </summary>
			private void ChangeState(int state)
			{
				this.state_ = state;
				string[] labels = this.softLabels_[this.state_];
				if (labels == null)
				{
					return;
				}
				string leftLabel = labels[0];
				string rightLabel = labels[1];
				if (this.rankFocus_ == 1)
				{
					leftLabel = "自己";
				}
				Canvas canvas = Canvas.GetInstance();
				canvas.SetSoftLabel(leftLabel, rightLabel, null, null);
				AppData appData = AppData.GetInstance();
			}
			/// <summary>
			/// connected_ is cleared before the thread starts, and th_ becomes non-null, so Update
			/// blocks input and cannot consume a stale result.
			/// </summary>
			private void Connect(string url)
			{
				this.url_ = url;
				this.connected_ = false;
				this.th_ = new JThread(this);
				this.th_.Start();
			}
			/// <summary>
			/// Failures are swallowed. Because Update nulls recv_ after each consume, a failed
			/// request leaves recv_ null for Connected.
			/// </summary>
			public void Run()
			{
				try
				{
					this.recv_ = MyConnection.Connect(this.url_, null, true);
				}
				catch (System.Exception)
				{
				}
				finally
				{
					// connected_ is set before th_ is cleared, so once Update sees th_ as null,
					// the finished result is already flagged.
					this.connected_ = true;
					this.th_ = null;
				}
			}
			/// <summary>
			/// Drops the low 16 bits of type and forwards to the window's inner dialog if present,
			/// else to the window; with no window it returns 0.
			/// </summary>
			public int GetTouchValue(int type, int index)
			{
				AppData appData = AppData.GetInstance();
				type &= -65536;
				if (this.window_ != null)
				{
					if (this.window_.dialog_ != null)
					{
						return this.window_.dialog_.GetTouchValue(type, index);
					}
					return this.window_.GetTouchValue(type, index);
				}
				return 0;
			}
			public void SetTouchValue(int type, int value)
			{
				AppData appData = AppData.GetInstance();
				// Without a window, type 65536 becomes a key click of bit 1<<value; for example,
				// value 16 gives 65536 and 18 gives 262144, the codes Update reads to change mode.
				type &= -65536;
				if (this.window_ != null)
				{
					if (this.window_.dialog_ != null)
					{
						this.window_.dialog_.SetTouchValue(type, value);
					}
					else
					{
						this.window_.SetTouchValue(type, value);
					}
					return;
				}
				if (type == 65536)
				{
					Canvas.GetInstance().KeyClick(1 << value);
				}
			}
		}
		/// <summary>
		/// Indexes into CGI.
		/// </summary>
		public const int CGI_REGIST = 0;
		public const int CGI_RANKING = 1;
		public const int CGI_REGIST_SCORE = 2;
		public const int CGI_GET_SCORE = 3;
		public const int PID = 20;
		public static string URL = null;
		public static string HOST = null;
		public static string URL_CGI = null;
		/// <summary>
		/// Each entry is relative to URL_CGI and carries fixed pid and ver values; callers append
		/// &amp;-prefixed parameters.
		/// </summary>
		public static string[] CGI = new string[]
		{
			"regist.php?uid=NULLGWDOCOMO&pid=" + 20 + "&ver=" + 101,
			"ranking.php?uid=NULLGWDOCOMO&pid=" + 20 + "&ver=" + 101,
			"regist_score.php?uid=NULLGWDOCOMO&pid=" + 20 + "&ver=" + 101,
			"get_score.php?uid=NULLGWDOCOMO&pid=" + 20 + "&ver=" + 101
		};
		/// <summary>
		/// Chosen once, when the type is initialised, by the language check.
		/// </summary>
		public static string siteURL = Language.Japanese() ? "http://games.example/android/?pid=" + 20 + "&from=on50" : "http://games.example/android/en/?pid=" + 20 + "&from=on50";
		private static Font font_;
		private static int gy_;
		public static void Init()
		{
			NetRank.font_ = new Font();
			NetRank.gy_ = 0;
			NetRank.URL = IApplication.GetCurrentApp().GetSourceURL();
			NetRank.URL = StringEx.SubstringJ(NetRank.URL, 0, NetRank.URL.LastIndexOf('/') + 1);
			NetRank.HOST = StringEx.SubstringJ(NetRank.URL, 0, NetRank.URL.IndexOf("/", 7)) + "/";
			NetRank.URL_CGI = NetRank.URL + "../../cgi/";
		}
		private static string GetCgiUrl(int cgiId)
		{
			return NetRank.URL_CGI + NetRank.CGI[cgiId];
		}
		public static byte[] CgiRegist(string cm, string r)
		{
			return MyConnection.Connect(NetRank.CgiRegistURL(cm, r), null, true);
		}
		public static string CgiRegistURL(string cm, string r)
		{
			cm = NetRank.MakeQuery("&cm=", cm);
			r = NetRank.MakeQuery("&r=", r);
			return NetRank.GetCgiUrl(0) + cm + r;
		}
		public static byte[] CgiGetScore(string m)
		{
			return MyConnection.Connect(NetRank.CgiGetScoreURL(m), null, false);
		}
		public static string CgiGetScoreURL(string m)
		{
			m = NetRank.MakeQuery("&m=", m);
			return NetRank.GetCgiUrl(3) + m;
		}
		public static string CgiRegistScoreURL(string m, string s, string r)
		{
			m = NetRank.MakeQuery("&m=", m);
			s = NetRank.MakeQuery("&s=", s);
			r = NetRank.MakeQuery("&r=", r);
			return NetRank.GetCgiUrl(2) + m + s + r;
		}
		public static byte[] CgiRanking(string m, string r, string p)
		{
			string url = NetRank.CgiRankingURL(m, r, p);
			return MyConnection.Connect(url, null, false);
		}
		public static string CgiRankingURL(string m, string r, string p)
		{
			m = NetRank.MakeQuery("&m=", m);
			r = NetRank.MakeQuery("&r=", r);
			p = NetRank.MakeQuery("&p=", p);
			return NetRank.GetCgiUrl(1) + m + r + p;
		}
		/// <summary>
		/// A null value yields an empty string, so the parameter is omitted; an empty value still
		/// produces the bare name, as in "&amp;m=".
		/// </summary>
		public static string MakeQuery(string query, string param)
		{
			if (param == null)
			{
				return string.Empty;
			}
			return query + param;
		}
		/// <summary>
		/// The id lives in settings slot 5.
		/// </summary>
		public static int GetCmId()
		{
			AppData appData = AppData.GetInstance();
			return appData.systemSettingInfo_[5];
		}
		/// <summary>
		/// Saves only when the value changes.
		/// </summary>
		public static void SetCmId(int id)
		{
			AppData appData = AppData.GetInstance();
			if (appData.systemSettingInfo_[5] != id)
			{
				appData.systemSettingInfo_[5] = id;
				appData.SaveSettingData();
			}
		}
		/// <summary>
		/// Requests modes "0,1,2", takes the second line of the reply and splits it on commas;
		/// value i goes to mode i. For example, "1200,,0" sets mode 0 to 1200 with the fixed name
		/// label and zeroes modes 1 and 2. A reply with fewer than two lines, or a non-numeric
		/// value, throws to the caller. Settings are saved once at the end.
		/// </summary>
		public static void UpdateScoreFromNetwork()
		{
			byte[] src = NetRank.CgiGetScore("0,1,2");
			string[] scores = CanvasEx.Split(CanvasEx.Split(JString.New(src), "\n")[1], ",");
			AppData appData = AppData.GetInstance();
			for (int i = 0; i < scores.Length; i++)
			{
				if (StringEx.Length(scores[i]) == 0 || JLong.ParseLong(scores[i]) == 0L)
				{
					appData.SetLocalHighscore(i, 0L);
					appData.SetNetHighscore(i, 0L);
					appData.SetLookHighscore(i, 0L);
				}
				else
				{
					long score = JLong.ParseLong(scores[i]);
					appData.SetLocalHighscore(i, score);
					appData.SetNetHighscore(i, score);
					appData.SetLookHighscore(i, score);
					appData.SetHighscoreName(i, "[以前のスコア]");
				}
			}
			appData.SaveSettingData();
		}
	}
}
