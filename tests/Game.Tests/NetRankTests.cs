/*
 * Checks the online ranking end to end against a local Server. Boot points the game at either that
 * server or a port with nothing on it, using GAME_SOURCE_URL and a fresh save folder, then builds
 * the game objects and calls NetRank.Init. Registration is polled through its state. The ranking
 * window is driven by Frame, which clicks a key and calls Update. Screen pulls the drawn strings
 * out of the recorder lines so that Matching and the assertions can read them. Dispose stops the
 * server only when Boot started one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using bririlin.unity.ui;
using main;
using mySystem.io;
using mySystem.ui;
using RankServer;
using resource;
using surface;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("game")]
	public class NetRankTests : IDisposable
	{
		private Server server_;
		private AppData ap_;

		public void Dispose()
		{
			if (this.server_ != null)
			{
				this.server_.Stop();
			}
		}

		// the ranking server stand-in on a free port, the game pointed at it (port -1: no server there)
		private void Boot(bool withServer)
		{
			int port;
			if (withServer)
			{
				this.server_ = new Server();
				this.server_.Start(0);
				port = this.server_.GetPort();
			}
			else
			{
				// With no server, a free loopback port is reserved and released at once, so the
				// URL names a port with no listener and every request to it fails.
				TcpListener free = new TcpListener(System.Net.IPAddress.Loopback, 0);
				free.Start();
				port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
				free.Stop();
			}
			Environment.SetEnvironmentVariable("GAME_SOURCE_URL", "http://127.0.0.1:" + port + "/a/b/app");
			// CreateTempSubdirectory gives each boot a new, empty save folder, so no earlier
			// setting or score carries over.
			Environment.SetEnvironmentVariable("GAME_SAVE_DIR", Directory.CreateTempSubdirectory("netrank").FullName);
			new IApplication();
			new Canvas();
			new GameView();
			GraphicsEx.Init();
			this.ap_ = new AppData();
			// Only the setting data is loaded here, not the master data used by the window tests.
			this.ap_.LoadSettingData();
			NetRank.Init();
		}

		// another player sends a score
		private void Send(string uid, int mode, long score)
		{
			using (HttpClient http = new HttpClient())
			{
				// Posts to the server's score endpoint under the game's URL_CGI prefix, going
				// around the game itself. Wait blocks until the reply arrives, so the score is
				// stored before the test goes on.
				http.GetStringAsync(NetRank.URL_CGI + "regist_score.php?uid=" + uid + "&pid=20&ver=101&m=" + mode + "&s=" + score + "&r=0").Wait();
			}
		}

		private static NetRank.RegistSample Regist()
		{
			NetRank.RegistSample regist = new NetRank.RegistSample();
			regist.Start();
			// Polls every 20 ms for at most 500 rounds, about ten seconds, while the state is
			// still STATE_REGIST. The caller then checks whatever state it ended in.
			for (int i = 0; i < 500 && regist.GetState() == NetRank.RegistSample.STATE_REGIST; i++)
			{
				Thread.Sleep(20);
			}
			return regist;
		}

		private static void Frame(NetRank.RankSample rank, int key)
		{
			Canvas.GetInstance().KeyClick(key);
			Canvas.GetInstance().BeginFrame();
			rank.Update();
		}

		// the texts the window draws
		private static List<string> Screen(NetRank.RankSample rank)
		{
			ScreenRecorder.BeginFrame();
			rank.Draw(new Graphics());
			ScreenRecorder.EndFrame();
			List<string> texts = new List<string>();
			foreach (string p in ScreenRecorder.LastFrame())
			{
				// Recorder lines shaped like string "..." at ... are text draws. The quoted part
				// is kept, and lines of every other kind are dropped.
				Match m = Regex.Match(p, "^string \"(.*)\" at ");
				if (m.Success)
				{
					texts.Add(m.Groups[1].Value);
				}
			}
			return texts;
		}

		// frames until the window is no longer "通信中" (connecting)
		private static List<string> WaitReply(NetRank.RankSample rank)
		{
			List<string> texts = null;
			// At most 500 frames, 20 ms apart. If the window still shows 通信中 after the last one,
			// those texts are returned anyway.
			for (int i = 0; i < 500; i++)
			{
				Frame(rank, 0);
				texts = Screen(rank);
				if (!texts.Contains("通信中"))
				{
					break;
				}
				Thread.Sleep(20);
			}
			return texts;
		}

		private static List<string> Matching(List<string> texts, string pattern)
		{
			return texts.FindAll(t => Regex.IsMatch(t, pattern));
		}

		[Fact]
		public void RegistrationAtStartReachesTheServer()
		{
			this.Boot(true);
			Assert.Equal(NetRank.RegistSample.STATE_FINISH, Regist().GetState());
			// The server keeps the uid the game registered with, which is the uid this test asks
			// it about.
			Assert.True(this.server_.IsRegistered("NULLGWDOCOMO"));
		}

		[Fact]
		public void RegistrationRestoresTheScoresKeptOnTheServer()
		{
			this.Boot(true);
			// The score is sent under the same uid that registration uses. Registering therefore
			// restores it: mode 1 becomes 700, mode 0 stays 0, and setting index 10 is 0.
			this.Send("NULLGWDOCOMO", 1, 700);		// 設定の無い初めての起動
			Assert.Equal(NetRank.RegistSample.STATE_FINISH, Regist().GetState());
			Assert.Equal(700L, this.ap_.GetLocalHighscore(1));
			Assert.Equal(0L, this.ap_.GetLocalHighscore(0));
			Assert.Equal(0, this.ap_.systemSettingInfo_[10]);
		}

		[Fact]
		public void RegisteringTheHighScoreShowsMyRankForEachPeriod()
		{
			this.Boot(true);
			this.Send("OTHER", 0, 5000);
			this.ap_.SetLocalHighscore(0, 1234);
			NetRank.RankSample rank = new NetRank.RankSample();
			rank.Init();
			// 1 << 19 and 1 << 20 are the same bits as DOWN and SELECT in GameTestBase. Two downs
			// and a select reach the menu row named on the third press.
			Frame(rank, 1 << 19);
			Frame(rank, 1 << 19);
			Frame(rank, 1 << 20);	// 登记得分看名次
			List<string> texts = WaitReply(rank);
			Assert.Contains("名次", texts);
			// OTHER holds 5000, so the local 1234 ranks second, and the same 2位 appears for each
			// of the four periods shown.
			Assert.Equal(new string[] { "2位", "2位", "2位", "2位" }, Matching(texts, "位$"));
			Assert.Equal(1234L, this.ap_.GetNetHighscore(0));
		}

		[Fact]
		public void RankingShowsTheStoredScoresInOrderPageByPage()
		{
			this.Boot(true);
			// Seven players send 100 to 700. The first page is expected to list 700P down to 200P
			// as 1位 to 6位, so a page holds six rows, and 100P is left alone on page two as 7位.
			for (int i = 1; i <= 7; i++)
			{
				this.Send("P" + i, 0, i * 100);
			}
			NetRank.RankSample rank = new NetRank.RankSample();
			rank.Init();
			// 1 << 17 is the UP bit.
			Frame(rank, 1 << 17);	// 排名
			Frame(rank, 1 << 20);
			Frame(rank, 1 << 20);	// 今天
			List<string> texts = WaitReply(rank);
			Assert.Equal(new string[] { "1位", "2位", "3位", "4位", "5位", "6位" }, Matching(texts, "^\\d+位$"));
			Assert.Equal(new string[] { "700P", "600P", "500P", "400P", "300P", "200P" }, Matching(texts, "^\\d+P$"));
			Frame(rank, 1 << 19);	// next page
			texts = WaitReply(rank);
			Assert.Equal(new string[] { "7位" }, Matching(texts, "^\\d+位$"));
			Assert.Equal(new string[] { "100P" }, Matching(texts, "^\\d+P$"));
		}

		[Fact]
		public void WithoutServerRegistrationEndsInErrorWithItsText()
		{
			this.Boot(false);
			Assert.Equal(NetRank.RegistSample.STATE_ERROR, Regist().GetState());
			// GetHttpErrorText holds the text of the failed request, and that text is expected to
			// begin with 通信错误.
			Assert.StartsWith("通信错误", MyConnection.GetHttpErrorText());
		}

		[Fact]
		public void WithoutServerTheRankingReportsANetworkError()
		{
			this.Boot(false);
			NetRank.RankSample rank = new NetRank.RankSample();
			rank.Init();
			Frame(rank, 1 << 17);
			Frame(rank, 1 << 20);
			Frame(rank, 1 << 20);
			WaitReply(rank);
			Assert.Equal(NetRank.RankSample.ERR_STATE_NETWORK_ERR, rank.errState);
		}
	}
}
