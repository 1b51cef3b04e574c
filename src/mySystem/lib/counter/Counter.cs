using java.io;
using mySystem.io;

namespace mySystem.lib.counter
{
	//*****************************************************
	//・アニメーション/点滅用のカウンタ
	//  interval フレーム数えるごとに「経過回数」が 1 増える（interval 0 と 1 は毎フレーム）。
	//  経過回数は積み上げなので、途中で SetInterval しても戻らない。
	//*****************************************************
	public class Counter
	{
		private int interval_;	// 経過 1 回あたりのフレーム数
		private int count_;		// 今の interval 内で数えたフレーム数
		private int passCount_;	// 経過回数
		private bool flag_;		// 点滅フラグ（経過ごとに反転）

		public Counter(int interval)
		{
			// count_ and passCount_ start at 0 and the flag starts false.
			interval_ = interval;
		}

		// 1 フレーム数える
		public void Count()
		{
			CountUp();
		}

		// これまでの経過回数
		public int GetPassCount()
		{
			return passCount_;
		}

		// 間隔だけを変える（経過回数はそのまま）
		public void SetInterval(int interval)
		{
			interval_ = interval;
		}

		// 数えて、経過したら点滅フラグを反転し、フラグを返す（true の間だけ描けば点滅になる）
		public bool BlinkCount()
		{
			// The flag flips once per pass, so with interval 10 it is true for 10 frames, then
			// false for 10.
			if (CountUp()) {
				flag_ = !flag_;
			}
			return flag_;
		}

		// 点滅フラグ
		public bool GetFlag()
		{
			return flag_;
		}

		// 数えて、経過回数が max を超えたら flag=false なら 0 に戻し（ループ）、true なら max で止める
		public void CountTypePassCountLoop(bool flag, int max)
		{
			CountUp();
			// With max 3 and flag false, passCount runs 1, 2, 3, 0, 1. With flag true it stays at
			// 3 once reached.
			if (passCount_ > max) {
				passCount_ = flag ? max : 0;
			}
		}

		// フレーム数・経過回数・フラグを 0 に戻す（interval はそのまま）
		public void Reset()
		{
			count_ = 0;
			passCount_ = 0;
			flag_ = false;
		}

		// interval, count, passCount, flag(0/1) の順に書く
		public void Save(DataOutputStream o)
		{
			MyConnection.WriteInt(o, interval_);
			MyConnection.WriteInt(o, count_);
			MyConnection.WriteInt(o, passCount_);
			MyConnection.WriteInt(o, flag_ ? 1 : 0);
		}

		public static Counter Load(DataInputStream i)
		{
			// Fields are read in the order Save writes them, so changing one means changing both.
			Counter counter = new Counter(MyConnection.ReadInt(i));
			counter.count_ = MyConnection.ReadInt(i);
			counter.passCount_ = MyConnection.ReadInt(i);
			counter.flag_ = MyConnection.ReadInt(i) != 0;
			return counter;
		}

		// 1 フレーム進め、経過したら true
		private bool CountUp()
		{
			count_++;
			// Because of >=, an interval of 0 or less passes on every frame.
			if (count_ >= interval_) {
				count_ = 0;
				passCount_++;
				return true;
			}
			return false;
		}
	}
}
