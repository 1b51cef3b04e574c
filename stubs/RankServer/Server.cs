// Stand-in for the game's ranking server (the CGIs of NetRank: regist, ranking, regist_score, get_score).
// A small HTTP server on 127.0.0.1. It keeps, in memory, every score it is sent (uid, mode, score, time)
// and answers ranks and pages computed from them; each uid counts once in a ranking, with its best score
// of the period (0 today, 1 last 7 days, 2 last month, 3 all time).
// Replies are UTF-8 text, lines separated by "\n", the first line "OK":
//   regist.php       ?uid&pid&ver&cm&r    "OK"
//   ranking.php      ?uid&pid&ver&m&r&p   "OK\npage,nextPage\nrank,score,name\n..."  (p = -1: the page with uid's rank;
//                                          nextPage = -1: none; PAGE_LINES rows a page)
//   regist_score.php ?uid&pid&ver&m&s&r   "OK\ntoday,week,month,all"  (uid's rank in mode m after storing s)
//   get_score.php    ?uid&pid&ver&m=0,1,2 "OK\ns0,s1,s2"  (uid's best score per mode, 0 = none)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RankServer
{
	public class Server
	{
		/** ランキング 1 ページの行数（NetRank.RankSample.Draw の STATE_RANK が描ける行数） */
		public const int PAGE_LINES = 6;

		private class Score
		{
			public string uid_;
			public int mode_;
			public long score_;
			public DateTime time_;
		}

		private readonly object lock_ = new object();
		private readonly List<Score> scores_ = new List<Score>();
		private readonly List<string> users_ = new List<string>();		// 見たことのある uid（名前は "玩家" + 順番）
		private readonly List<string> registered_ = new List<string>();	// regist.php に来た uid
		private TcpListener listener_;
		private Thread thread_;

		/** port で待ち受けを始める（0 なら空いているポート） */
		public void Start(int port)
		{
			this.listener_ = new TcpListener(IPAddress.Loopback, port);
			this.listener_.Start();
			this.thread_ = new Thread(this.Accept);
			this.thread_.IsBackground = true;
			this.thread_.Start();
		}

		public void Stop()
		{
			this.listener_.Stop();
			this.thread_.Join();
		}

		public int GetPort()
		{
			return ((IPEndPoint)this.listener_.LocalEndpoint).Port;
		}

		/** uid が regist.php で登録したか */
		public bool IsRegistered(string uid)
		{
			lock (this.lock_)
			{
				return this.registered_.Contains(uid);
			}
		}

		private void Accept()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = this.listener_.AcceptTcpClient();
				}
				catch (SocketException)
				{
					return;
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => this.ServeOne(client));
			}
		}

		// 相手が先に切った要求はそれだけが終わる
		private void ServeOne(TcpClient client)
		{
			try
			{
				this.Serve(client);
			}
			catch (IOException)
			{
			}
		}

		// 一つの要求を読み、答えて閉じる
		private void Serve(TcpClient client)
		{
			using (client)
			{
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				string[] request = (reader.ReadLine() ?? "").Split(' ');
				while (!string.IsNullOrEmpty(reader.ReadLine()))
				{
				}
				int status = 200;
				string body;
				try
				{
					body = this.Answer(request[0], request.Length > 1 ? request[1] : "");
					if (body == null)
					{
						status = 404;
						body = "NG";
					}
				}
				catch (Exception e)
				{
					status = 400;
					body = "NG\n" + e.Message;
				}
				byte[] data = Encoding.UTF8.GetBytes(body);
				string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : status == 404 ? " Not Found" : " Bad Request") + "\r\n"
					+ "Content-Type: text/plain; charset=utf-8\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n";
				byte[] h = Encoding.ASCII.GetBytes(head);
				stream.Write(h, 0, h.Length);
				stream.Write(data, 0, data.Length);
			}
		}

		// 要求 (GET /cgi/xxx.php?a=b&...) の答え。知らない CGI は null
		private string Answer(string method, string target)
		{
			if (method != "GET")
			{
				return null;
			}
			int q = target.IndexOf('?');
			string path = q < 0 ? target : target.Substring(0, q);
			Dictionary<string, string> query = new Dictionary<string, string>();
			if (q >= 0)
			{
				foreach (string pair in target.Substring(q + 1).Split('&'))
				{
					int e = pair.IndexOf('=');
					if (e > 0)
					{
						query[Uri.UnescapeDataString(pair.Substring(0, e))] = Uri.UnescapeDataString(pair.Substring(e + 1));
					}
				}
			}
			lock (this.lock_)
			{
				switch (path)
				{
				case "/cgi/regist.php":
					return this.Regist(query["uid"]);
				case "/cgi/ranking.php":
					return this.Ranking(query["uid"], int.Parse(query["m"]), int.Parse(query["r"]), int.Parse(query["p"]));
				case "/cgi/regist_score.php":
					return this.RegistScore(query["uid"], int.Parse(query["m"]), long.Parse(query["s"]));
				case "/cgi/get_score.php":
					return this.GetScore(query["uid"], query["m"]);
				}
			}
			return null;
		}

		private string Regist(string uid)
		{
			this.UserNo(uid);
			if (!this.registered_.Contains(uid))
			{
				this.registered_.Add(uid);
			}
			return "OK";
		}

		private string RegistScore(string uid, int mode, long score)
		{
			this.UserNo(uid);
			Score s = new Score();
			s.uid_ = uid;
			s.mode_ = mode;
			s.score_ = score;
			s.time_ = DateTime.Now;
			this.scores_.Add(s);
			string[] rank = new string[4];
			for (int period = 0; period < 4; period++)
			{
				List<Score> list = this.Best(mode, period);
				int index = list.FindIndex(x => x.uid_ == uid);
				rank[period] = (index < 0 ? 0 : this.Rank(list, index)).ToString();
			}
			return "OK\n" + string.Join(",", rank);
		}

		private string Ranking(string uid, int mode, int period, int page)
		{
			List<Score> list = this.Best(mode, period);
			if (page < 0)
			{
				int index = list.FindIndex(x => x.uid_ == uid);
				page = index < 0 ? 0 : index / PAGE_LINES;
			}
			int next = (page + 1) * PAGE_LINES < list.Count ? page + 1 : -1;
			StringBuilder sb = new StringBuilder("OK\n" + page + "," + next);
			for (int i = page * PAGE_LINES; i < list.Count && i < (page + 1) * PAGE_LINES; i++)
			{
				sb.Append("\n" + this.Rank(list, i) + "," + list[i].score_ + ",玩家" + this.UserNo(list[i].uid_));
			}
			return sb.ToString();
		}

		private string GetScore(string uid, string modes)
		{
			List<string> best = new List<string>();
			foreach (string m in modes.Split(','))
			{
				Score s = this.Best(int.Parse(m), 3).Find(x => x.uid_ == uid);
				best.Add(s == null ? "0" : s.score_.ToString());
			}
			return "OK\n" + string.Join(",", best);
		}

		// mode の、期間内に送られた得分の uid ごとの最高。得分の高い順（同点は先に送った順）
		private List<Score> Best(int mode, int period)
		{
			DateTime now = DateTime.Now;
			DateTime from = period == 0 ? now.Date : period == 1 ? now.AddDays(-7) : period == 2 ? now.AddMonths(-1) : DateTime.MinValue;
			Dictionary<string, Score> best = new Dictionary<string, Score>();
			foreach (Score s in this.scores_)
			{
				if (s.mode_ == mode && s.time_ >= from && (!best.ContainsKey(s.uid_) || best[s.uid_].score_ < s.score_))
				{
					best[s.uid_] = s;
				}
			}
			List<Score> list = new List<Score>(best.Values);
			list.Sort((a, b) => a.score_ != b.score_ ? b.score_.CompareTo(a.score_) : a.time_.CompareTo(b.time_));
			return list;
		}

		// list[index] の順位（同点は同じ順位）
		private int Rank(List<Score> list, int index)
		{
			while (index > 0 && list[index - 1].score_ == list[index].score_)
			{
				index--;
			}
			return index + 1;
		}

		// uid の番号（初めて見た順、1 から）
		private int UserNo(string uid)
		{
			if (!this.users_.Contains(uid))
			{
				this.users_.Add(uid);
			}
			return this.users_.IndexOf(uid) + 1;
		}
	}
}
