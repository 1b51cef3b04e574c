/*
 * Runs a JRunnable on a new background thread and logs any exception instead of letting it end the
 * process.
 */
using System;
using System.Threading;

using bririlin.unity.util;

namespace java.lang
{
	// java.lang.Thread の代わり：Start() で JRunnable.Run() を別スレッドで動かす
	public class JThread
	{
		private readonly JRunnable runnable_;
		private Thread thread_;

		public JThread(JRunnable runnable)
		{
			runnable_ = runnable;
		}

		public void Start()
		{
			thread_ = new Thread(RunBody);
			// A background thread does not keep the process alive at exit; each call to Start
			// creates another thread.
			thread_.IsBackground = true;
			thread_.Start();
		}

		// Java と同じく、捕まらなかった例外はそのスレッドだけを終わらせる
		private void RunBody()
		{
			try {
				if (runnable_ != null) {
					runnable_.Run();
				}
			}
			catch (Exception e) {
				Log.Info(e);
			}
		}
	}
}
