/*
 * Holds the breakdown of the play score sent to the net ranking, sums it into one value, and
 * writes or reads it in a fixed field order. ColHighScore weights each item by its own factor.
 * Save and Load must list the fields in the same order and with the same int or long widths, or
 * every later field of the enclosing player record shifts.
 */
using java.io;
using main;
using mySystem.io;

namespace resource
{
	//*****************************************************
	//・プレイ得点 (ネットランキングに送るスコア) の内訳
	//  EventWindow.CreatePlayPoint が各項目と得点を並べる。その合計が ColHighScore
	//*****************************************************
	public class NetRankPoint
	{
		public string name_ = string.Empty;
		public long highScore;
		public long clearBonus_;
		public int winningBonus_;		// 取った賞の数
		public long maxMoney_;			// 最大資金 (万円)
		public long maxSaleNum_;		// 最大販売数 (册)
		public int comicRank_;
		public int createComicNum_;
		public int openPlanNum_;
		public int moneyRank_;			// 資産ランキングの順位 (0 以下・ranking_ の外は圏外)
		public long movieGuest_;

		/** 内訳の得点の合計 */
		public long ColHighScore()
		{
			// A rank of 0 or less, or one not below the length of AppData's ranking_, counts as
			// 101, so the money-rank term below becomes zero; rank 1 adds (101 - 1) × 100000 =
			// 10,000,000.
			long rank = moneyRank_;
			if (moneyRank_ <= 0 || AppData.GetInstance().ranking_.Length <= moneyRank_) {
				rank = 101;
			}
			long point = clearBonus_;
			point += winningBonus_ * 1000000L;
			// Money and sales are scaled down by integer division: 25000 gives 2 points, and 150
			// sold gives 1.
			point += maxMoney_ / 10000;
			point += maxSaleNum_ / 100;
			point += comicRank_ * 1000000L;
			point += createComicNum_ * 100L;
			point += openPlanNum_ * 100000L;
			point += (101 - rank) * 100000L;
			return point;
		}

		public void Save(DataOutputStream o)
		{
			o.WriteUTF(name_);
			o.WriteLong(highScore);
			o.WriteLong(clearBonus_);
			MyConnection.WriteInt(o, winningBonus_);
			o.WriteLong(maxMoney_);
			o.WriteLong(maxSaleNum_);
			MyConnection.WriteInt(o, comicRank_);
			MyConnection.WriteInt(o, createComicNum_);
			MyConnection.WriteInt(o, openPlanNum_);
			MyConnection.WriteInt(o, moneyRank_);
			o.WriteLong(movieGuest_);
		}

		public void Load(DataInputStream i)
		{
			name_ = i.ReadUTF();
			highScore = i.ReadLong();
			clearBonus_ = i.ReadLong();
			winningBonus_ = MyConnection.ReadInt(i);
			maxMoney_ = i.ReadLong();
			maxSaleNum_ = i.ReadLong();
			comicRank_ = MyConnection.ReadInt(i);
			createComicNum_ = MyConnection.ReadInt(i);
			openPlanNum_ = MyConnection.ReadInt(i);
			moneyRank_ = MyConnection.ReadInt(i);
			movieGuest_ = i.ReadLong();
		}
	}
}
