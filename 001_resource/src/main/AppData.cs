using mySystem.resource;

namespace main
{
	/** ゲームの状態とマスターデータ（シングルトン） */
	public class AppData
	{
		private static AppData instance_;

		public ImageManager commonImg = new ImageManager("common", 200);
		/** フィールドの拡大率（%） */
		public int scale_ = 100;

		public static AppData GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new AppData();
			}
			return instance_;
		}
	}
}
