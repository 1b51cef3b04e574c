/*
 * Holds one piece of equipment placed in a room, along with the sprite tables Room.Draw uses for
 * it. Fixtures (defType 4) take a sprite straight from roomDrawInfo by objType_. Their sprites are
 * 48-pixel cells of roomImg image 5, drawn from their top left. Other kinds go through
 * AppData.objData_ to a row of itemDrawInfo, with angle_ picking the column. Their sprites are
 * 32-pixel cells of objImg image 0, offset by (-16, -32), so the given point is their bottom
 * center.
 */
using mySystem.lib.graphics;

namespace objects
{
	//*****************************************************
	//・部屋に置かれた器材一つ
	//  defType : 器材の種類 (AppData.objData_[defType]) 0 助手の机, 1 主人公の机, 2 器材, 4 設備(窓・停車場・講義室 …)
	//  objType_: その種類のどれか (objData_[defType][objType_])、器材の 0 は空き
	//*****************************************************
	public class RoomObject
	{
		// 設備の絵 (roomImg) 設備の objType_ ごと、左上基準
		public static MySprite[] roomDrawInfo = new MySprite[] {
			new MySprite(5, 0, 0, 0, 0, 48, 48),		// 0 窓
			new MySprite(5, 0, 0, 48, 0, 48, 48),		// 1 カーテンの窓
			new MySprite(5, 0, 0, 96, 0, 48, 48),		// 2 飾り窓
			new MySprite(5, 0, 0, 144, 0, 48, 48),	// 3 停車場
			new MySprite(5, 0, 0, 0, 48, 48, 48),		// 4 漫画講義室
			new MySprite(5, 0, 0, 48, 48, 48, 48),	// 5
			new MySprite(5, 0, 0, 96, 48, 48, 48),	// 6
			new MySprite(5, 0, 0, 144, 48, 48, 48),	// 7
		};

		// 器材・家具の絵 (objImg) [objData_ の imgID_][向き 0 左 / 1 右]、足元基準
		public static MySprite[][] itemDrawInfo = new MySprite[][] {
			new MySprite[] { new MySprite(0, -16, -32, 0, 0, 32, 32), new MySprite(0, -16, -32, 32, 0, 32, 32) },
			new MySprite[] { new MySprite(0, -16, -32, 0, 32, 32, 32), new MySprite(0, -16, -32, 32, 32, 32, 32) },
			new MySprite[] { new MySprite(0, -16, -32, 0, 64, 32, 32), new MySprite(0, -16, -32, 32, 64, 32, 32) },
			new MySprite[] { new MySprite(0, -16, -32, 0, 96, 32, 32), new MySprite(0, -16, -32, 32, 96, 32, 32) },
			new MySprite[] { new MySprite(0, -16, -32, 0, 128, 32, 32), new MySprite(0, -16, -32, 32, 128, 32, 32) },
			new MySprite[] { new MySprite(0, -16, -32, 0, 160, 32, 32), new MySprite(0, -16, -32, 32, 160, 32, 32) },
			new MySprite[] { new MySprite(0, -16, -32, 0, 192, 32, 32), new MySprite(0, -16, -32, 32, 192, 32, 32) },
			new MySprite[] { new MySprite(0, -16, -32, 64, 0, 32, 32), new MySprite(0, -16, -32, 96, 0, 32, 32) },
			new MySprite[] { new MySprite(0, -16, -32, 64, 32, 32, 32), new MySprite(0, -16, -32, 96, 32, 32, 32) },
			new MySprite[] { new MySprite(0, -16, -32, 64, 64, 32, 32), new MySprite(0, -16, -32, 96, 64, 32, 32) },
			new MySprite[] { new MySprite(0, -16, -32, 64, 96, 32, 32), new MySprite(0, -16, -32, 96, 96, 32, 32) },
			new MySprite[] { new MySprite(0, -16, -32, 64, 128, 32, 32), new MySprite(0, -16, -32, 96, 128, 32, 32) },
			new MySprite[] { new MySprite(0, -16, -32, 64, 160, 32, 32), new MySprite(0, -16, -32, 96, 160, 32, 32) },
			new MySprite[] { new MySprite(0, -16, -32, 64, 192, 32, 32), new MySprite(0, -16, -32, 96, 192, 32, 32) },
			new MySprite[] { new MySprite(0, -16, -32, 128, 0, 32, 32), new MySprite(0, -16, -32, 160, 0, 32, 32) },
			new MySprite[] { new MySprite(0, -16, -32, 128, 32, 32, 32), new MySprite(0, -16, -32, 160, 32, 32, 32) },
		};

		/// <summary>
		/// Kind of equipment; 4 selects the fixture table in Room.Draw, and any other value selects
		/// the objData_ lookup.
		/// </summary>
		public int defType;
		/// <summary>
		/// For fixtures an index into roomDrawInfo (0 to 7); otherwise an index into
		/// objData_[defType].
		/// </summary>
		public int objType_;
		/// <summary>
		/// Used only for non-fixtures, as column 0 or 1 of an itemDrawInfo row.
		/// </summary>
		public int angle_;
		public ObjectBase item_;	// 置いてある道具 (無ければ null)

		// 初期化 (置いてある道具は消える)
		public void Init(int defType, int objType, int angle)
		{
			this.defType = defType;
			objType_ = objType;
			angle_ = angle;
			// Room.Load calls Init before reading the stored item, so this clearing does not lose
			// loaded items.
			item_ = null;
		}

	}
}
