/*
 * Keeps the chosen BGM volume and the id of the current BGM, with -1 meaning none is set.
 */
namespace mySystem.resource
{
	/** 音の管理：音量と今の BGM を持つ。音の装置は作り直さないので何も鳴らない */
	public class SoundManager
	{
		private int volBgm_ = 100;
		private int bgm_ = -1;

		/** 設定値（0〜5）を音量（0〜100）にする */
		public static int ToVol(int setting)
		{
			if (setting < 0)
			{
				setting = 0;
			}
			if (setting > 5)
			{
				setting = 5;
			}
			// e.g. setting 3 gives 60; -2 clamps to 0 and 9 to 100.
			return setting * 20;
		}

		public void SetVolBgm(int vol)
		{
			this.volBgm_ = vol;
		}

		public void PlaySe(int id)
		{
		}

		public void PlayBgm(int id, bool loop)
		{
			this.bgm_ = id;
		}

		public void StopBgm()
		{
			this.bgm_ = -1;
		}
	}
}
