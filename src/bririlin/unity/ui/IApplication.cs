/*
 * Provides the running application object and the source URL. The URL is read from the
 * GAME_SOURCE_URL environment variable, with a built-in default when it is not set.
 */
using System;

namespace bririlin.unity.ui
{
	/** アプリケーション。取得元 URL は設定（環境変数 GAME_SOURCE_URL）から、既定はこのマシン */
	public class IApplication
	{
		public const string SOURCE_URL_SETTING = "GAME_SOURCE_URL";
		public const string DEFAULT_SOURCE_URL = "http://127.0.0.1:8642/a/b/app";

		private static IApplication current_;

		public IApplication()
		{
			current_ = this;
		}

		public static IApplication GetCurrentApp()
		{
			return current_;
		}

		public string GetSourceURL()
		{
			string url = Environment.GetEnvironmentVariable(SOURCE_URL_SETTING);
			// The variable is read on every call, so a change takes effect at once; an unset or
			// empty variable falls back to the default.
			return string.IsNullOrEmpty(url) ? DEFAULT_SOURCE_URL : url;
		}
	}
}
