/*
 * Shared base for window and screen tests. Each instance gets its own temporary save folder,
 * exported through GAME_SAVE_DIR, and then builds the application, canvas, view and graphics
 * objects. It loads master data and starts a new game on road 0. Tests drive a window with Frame,
 * which feeds one key, processes the window and draws it. Shows checks the text recorded for that
 * frame, and Top reads entry 0 of ap_.subEvent.
 */
using System;
using System.IO;
using System.Linq;
using bririlin.unity.ui;
using main;
using mySystem.ui;
using resource;
using surface;
using UnityEngine;

namespace Game.Tests
{
	/** 窓や画面のテストの共通: キー、空のセーブ先で始めた新しいゲーム (道 0)、一フレーム回して描かれた文字を見る道具 */
	public abstract class GameTestBase
	{
		/// <summary>
		/// Key bits passed to KeyClick. Each is a single bit from bit 16 upward, and no constant
		/// here uses bit 21.
		/// </summary>
		protected const int LEFT = 1 << 16;
		protected const int UP = 1 << 17;
		protected const int RIGHT = 1 << 18;
		protected const int DOWN = 1 << 19;
		protected const int SELECT = 1 << 20;
		protected const int SOFT2 = 1 << 22;

		protected Canvas canvas_;
		protected GameView view_;
		protected Graphics g_;
		protected AppData ap_;
		protected string saveDir_;

		protected GameTestBase()
		{
			// A GUID-named folder under the temp path gives every test instance a separate, empty
			// save location, so saves from one test never reach another.
			saveDir_ = Path.Combine(Path.GetTempPath(), "htest-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("GAME_SAVE_DIR", saveDir_);
			new IApplication();
			canvas_ = new Canvas();
			view_ = new GameView();
			g_ = new Graphics();
			GraphicsEx.Init();
			ap_ = new AppData();
			ap_.LoadMasterData();
			ap_.NewGame(0);
		}

		/** 一フレーム：key を押し、処理し、終わっていなければ描く。終わったら true */
		protected bool Frame(EventWindow w, int key = 0)
		{
			if (key != 0) {
				canvas_.KeyClick(key);
			}
			canvas_.BeginFrame();
			bool done = w.Process();
			ScreenRecorder.BeginFrame();
			g_.SetOrigin(0, 0);
			view_.BeginDraw(g_);
			// Process runs before drawing. Once it reports done, Draw is skipped, so a finished
			// window is not drawn, but the frame is still recorded and Shows sees that frame.
			if (!done) {
				w.Draw(g_);
			}
			view_.EndDraw();
			ScreenRecorder.EndFrame();
			return done;
		}

		protected static bool Shows(string text)
		{
			// Matches by substring on any recorded item of the last frame, so a text inside a
			// longer drawn string still counts.
			return ScreenRecorder.LastFrame().Any(p => p.Contains(text));
		}

		/** 一番上に積まれた窓 */
		protected EventWindow Top()
		{
			return (EventWindow)ap_.subEvent.ElementAt(0);
		}
	}
}
