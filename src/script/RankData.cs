/*
 * Holds one rank of a route, read from a "|"-separated record, together with the plan, theme and
 * stage IDs that rank offers. GetList merges one of those ID lists into a shared Vector of
 * one-element int arrays, checking each ID against the player's matching array.
 */
using java.util;
using main;
using mySystem.io;
using resource;

namespace script
{
	/// <summary>
	/// 漫画家ランク（路線ごと）と、そのランクで手に入る報酬
	/// </summary>
	public class RankData
	{
		/** 報酬の種類：企画*/
		public const int LIST_PLAN = 2;
		/** 報酬の種類：テーマ*/
		public const int LIST_THEME = 3;
		/** 報酬の種類：舞台*/
		public const int LIST_STAGE = 4;
		/** 路線*/
		public int mode_;
		public int rank_;
		public string name_;
		public int[] planList_;
		public int[] themeList_;
		public int[] stageList_;

		/// <summary>
		/// 1レコード読み込み mode|rank|name|plans|themes|stages
		/// </summary>
		public void Load(string txt)
		{
			MyConnection.SetStrStream(txt, "|");
			mode_ = MyConnection.GetStrStreamInt();
			rank_ = MyConnection.GetStrStreamInt();
			name_ = MyConnection.GetStrStreamStr();
			planList_ = SerialEvent.ToList(MyConnection.GetStrStreamStr());
			themeList_ = SerialEvent.ToList(MyConnection.GetStrStreamStr());
			stageList_ = SerialEvent.ToList(MyConnection.GetStrStreamStr());
		}

		/// <summary>
		/// まだ持っていない報酬のIDをlistに加える（{ID}、重複なし）
		/// type 2:企画 3:テーマ 4:舞台
		/// </summary>
		public void GetList(Vector list, int type)
		{
			// The type picks both the source list and the player array indexed by ID, so each
			// source ID must be a valid index into that array.
			Player player = AppData.GetInstance().player;
			int[] src = null;
			int[] open = null;
			if (type == LIST_PLAN)
			{
				src = planList_;
				open = player.openPlan_;
			}
			if (type == LIST_THEME)
			{
				src = themeList_;
				open = player.comicTheme_;
			}
			if (type == LIST_STAGE)
			{
				src = stageList_;
				open = player.comicStage_;
			}
			for (int i = 0; i < src.Length; i++)
			{
				// Only IDs whose player entry is nonzero go on; e.g. with themeList_ {2,5} and
				// comicTheme_[5] == 0, only 2 is considered.
				if (open[src[i]] == 0)
				{
					continue;
				}
				bool have = false;
				// The linear scan on element [0] keeps the list free of duplicates when several
				// ranks are merged into it.
				for (int k = 0; k < list.Size(); k++)
				{
					if (((int[])list.ElementAt(k))[0] == src[i])
					{
						have = true;
					}
				}
				if (!have)
				{
					list.AddElement(new int[] {src[i]});
				}
			}
		}
	}
}
