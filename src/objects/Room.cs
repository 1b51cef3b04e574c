/*
 * Builds a room from its type: floor, attribute and name index come from roomData, and one
 * RoomObject is made per row of roomObjData. Draw paints the wall, the floor and then the
 * equipment in table order, adding any placed item. It reads the same table again for offsets.
 * Save writes the type, position and objects. Load rebuilds the room from the type, then
 * overwrites position and objects with the stored values.
 */
using bririlin.unity.ui;
using java.io;
using main;
using mySystem.io;
using mySystem.lib.geom;
using mySystem.lib.graphics;
using mySystem.ui;

namespace objects
{
	//*****************************************************
	//・家の一部屋
	//  部屋は AppData.room_[行][列] に並び、列 x 行 y のマスの場所は
	//  (x * 62 - y * 94, x * 47 + y * 63) (GameScene.ColMapBBox と同じ)。
	//  部屋の絵は左上から ROOM_W x ROOM_H、床は (0,63) (94,109) (220,47) (126,0) の四角形。
	//*****************************************************
	public class Room
	{
		public const int ROOM_W = 220;
		public const int ROOM_H = 109;
		public const int WALL_H = 40;		// 床の上に出る壁の高さ
		public const int WALL_IMG = 4;		// roomImg の壁の絵 (床の種類ごとに一段)
		/// <summary>
		/// Row 20 of both tables has no floor and no equipment, so such cells draw nothing.
		/// </summary>
		public const int ROOM_NONE = 20;	// 部屋の無いマス

		// 部屋の種類ごとの { 床の種類 (roomImg、-1 = 床なし), 属性 (4 = 助手の使える部屋: 助手室・角部屋), 名前 (AppData.roomName) }
		private static readonly int[][] roomData = new int[][] {
			new int[] { 0, 0, 0 },		// 0 アパートの工作室
			new int[] { 1, 0, 1 },		// 1 アパートの玄関
			new int[] { 1, 0, 0 },		// 2 一軒家の工作室
			new int[] { 2, 0, 2 },		// 3 一軒家の客間
			new int[] { 0, 0, 3 },		// 4 一軒家の寝室
			new int[] { 1, 0, 0 },		// 5 屋敷の工作室
			new int[] { 1, 0, 1 },		// 6 屋敷の玄関
			new int[] { 3, 0, 4 },		// 7 倉庫 (0 行目)
			new int[] { 3, 0, 4 },		// 8 倉庫 (1 行目)
			new int[] { 1, 4, 5 },		// 9 助手室 (0 行目)
			new int[] { 1, 4, 5 },		// 10 助手室 (1 行目)
			new int[] { 2, 0, 2 },		// 11 屋敷の客間
			new int[] { 2, 0, 6 },		// 12 多目的室
			new int[] { 3, 0, 7 },		// 13 車庫
			new int[] { 0, 0, 3 },		// 14 屋敷の寝室
			new int[] { 1, 0, 0 },		// 15 成長記録の部屋 (屋敷)
			new int[] { 3, 0, 8 },		// 16 浴室
			new int[] { 2, 4, 10 },		// 17 角部屋 (最後の増築)
			new int[] { 1, 0, 9 },		// 18 資料室
			new int[] { 0, 0, 0 },		// 19 成長記録の部屋 (アパート・一軒家)
			new int[] { -1, 0, 11 },	// 20 なし
		};

		// 部屋の種類ごとの器材 { defType, objType, 向き, x, y } (x, y は部屋の左上から、奥から順)
		private static readonly int[][][] roomObjData = new int[][][] {
			new int[][] { new int[] { 4, 0, 0, 40, 4 }, new int[] { 1, 0, 0, 86, 43 }, new int[] { 2, 0, 0, 165, 51 }, new int[] { 2, 0, 1, 55, 59 }, new int[] { 0, 0, 0, 133, 67 } },
			new int[][] { new int[] { 2, 0, 0, 110, 55 } },
			new int[][] { new int[] { 4, 0, 0, 40, 4 }, new int[] { 2, 0, 1, 118, 27 }, new int[] { 1, 0, 0, 86, 43 }, new int[] { 2, 0, 0, 165, 51 }, new int[] { 0, 0, 0, 133, 67 }, new int[] { 0, 0, 0, 78, 71 } },
			new int[][] { new int[] { 2, 0, 1, 86, 43 }, new int[] { 2, 0, 0, 133, 67 } },
			new int[][] { new int[] { 2, 0, 0, 110, 55 } },
			new int[][] { new int[] { 4, 0, 0, 40, 4 }, new int[] { 1, 0, 0, 118, 27 }, new int[] { 0, 0, 0, 141, 39 }, new int[] { 0, 0, 0, 86, 43 }, new int[] { 2, 0, 0, 165, 51 }, new int[] { 0, 0, 0, 110, 55 }, new int[] { 2, 0, 1, 55, 59 }, new int[] { 2, 0, 0, 102, 82 } },
			new int[][] { new int[] { 2, 0, 0, 110, 55 } },
			new int[][] { new int[] { 2, 0, 0, 118, 27 }, new int[] { 2, 0, 0, 165, 51 }, new int[] { 2, 0, 0, 55, 59 }, new int[] { 2, 0, 0, 102, 82 } },
			new int[][] { new int[] { 2, 0, 1, 118, 27 }, new int[] { 2, 0, 1, 165, 51 }, new int[] { 2, 0, 1, 55, 59 }, new int[] { 2, 0, 1, 102, 82 } },
			new int[][] { new int[] { 0, 0, 0, 86, 43 }, new int[] { 2, 0, 0, 165, 51 }, new int[] { 0, 0, 0, 133, 67 } },
			new int[][] { new int[] { 0, 0, 1, 86, 43 }, new int[] { 2, 0, 1, 55, 59 }, new int[] { 0, 0, 1, 133, 67 } },
			new int[][] { new int[] { 4, 0, 0, 40, 4 }, new int[] { 2, 0, 1, 86, 43 }, new int[] { 2, 0, 0, 133, 67 } },
			new int[][] { new int[] { 4, 0, 0, 86, 31 }, new int[] { 2, 0, 0, 165, 51 }, new int[] { 2, 0, 1, 55, 59 } },
			new int[][] { new int[] { 4, 0, 0, 86, 31 } },
			new int[][] { new int[] { 2, 0, 0, 110, 55 } },
			new int[][] { new int[] { 4, 0, 0, 40, 4 }, new int[] { 1, 0, 0, 118, 27 }, new int[] { 0, 0, 0, 141, 39 }, new int[] { 0, 0, 0, 86, 43 }, new int[] { 2, 0, 0, 165, 51 }, new int[] { 0, 0, 0, 110, 55 }, new int[] { 2, 0, 1, 55, 59 }, new int[] { 2, 0, 0, 102, 82 } },
			new int[][] { },
			new int[][] { new int[] { 4, 0, 0, 40, 4 }, new int[] { 0, 0, 0, 86, 43 }, new int[] { 2, 0, 0, 165, 51 }, new int[] { 2, 0, 1, 55, 59 }, new int[] { 0, 0, 1, 133, 67 } },
			new int[][] { new int[] { 2, 0, 1, 118, 27 }, new int[] { 2, 0, 0, 165, 51 }, new int[] { 2, 0, 0, 55, 59 } },
			new int[][] { new int[] { 4, 0, 0, 40, 4 }, new int[] { 1, 0, 0, 86, 43 }, new int[] { 2, 0, 0, 165, 51 }, new int[] { 2, 0, 1, 55, 59 }, new int[] { 0, 0, 0, 133, 67 } },
			new int[][] { },
		};

		/// <summary>
		/// Index into roomData and roomObjData, and into AppData.roomWalkPos for walking people.
		/// </summary>
		public int roomType_;
		public int attribute_;
		public int floorType_;
		public int roomNameIndex_;
		public Vector2D pos_;		// フィールドでの左上
		/// <summary>
		/// Built in the order of roomObjData's row for roomType_; Draw and GetObjPos read offsets
		/// from that row by the same index.
		/// </summary>
		public RoomObject[] obj_;

		// roomType の部屋を列 x 行 y のマスに作る
		public Room(int roomType, int x, int y)
		{
			roomType_ = roomType;
			floorType_ = roomData[roomType][0];
			attribute_ = roomData[roomType][1];
			roomNameIndex_ = roomData[roomType][2];
			// e.g. column 2, row 1 gives (124 - 94, 94 + 63) = (30, 157).
			pos_ = new Vector2D(x * 62 - y * 94, x * 47 + y * 63);
			int[][] objData = roomObjData[roomType];
			obj_ = new RoomObject[objData.Length];
			for (int i = 0; i < obj_.Length; i++) {
				obj_[i] = new RoomObject();
				// The angle is the third table value; the fourth and fifth are offsets that Draw
				// reads again.
				obj_[i].Init(objData[i][0], objData[i][1], objData[i][2]);
			}
		}

		// 部屋の左上を (x, y) にして、壁・床・器材を描く
		public void Draw(Graphics g, int x, int y)
		{
			// A room with floor type -1 draws nothing, including its equipment.
			if (floorType_ == -1) {
				return;
			}
			// Each floor type's wall strip in roomImg image 4 is 149 pixels tall (109 + 40) and is
			// drawn 40 above the room; e.g. floor type 2 starts at source y 298. The floor comes
			// from the image whose index is the floor type.
			AppData ap = AppData.GetInstance();
			// 壁
			GraphicsEx.DrawImageEx(g, ap.roomImg.GetImg(WALL_IMG), x, y - WALL_H, 0, floorType_ * (ROOM_H + WALL_H), ROOM_W, ROOM_H + WALL_H);
			// 床
			GraphicsEx.DrawImageEx(g, ap.roomImg.GetImg(floorType_), x, y, 0, 0, ROOM_W, ROOM_H);
			// 器材
			int[][] objData = roomObjData[roomType_];
			// Expects obj_ to have no more entries than the roomObjData row for this type, since
			// the offsets come from that row.
			for (int i = 0; i < obj_.Length; i++) {
				RoomObject o = obj_[i];
				int ox = x + objData[i][3];
				int oy = y + objData[i][4];
				MySprite ms = null;
				// Fixtures use roomDrawInfo from roomImg; other kinds map objType_ to an image row
				// through objData_ and pick the column by angle_.
				if (o.defType == 4) {
					ms = RoomObject.roomDrawInfo[o.objType_];
					GraphicsEx.DrawImageEx(g, ap.roomImg.GetImg(ms.imageID), ms, ox, oy);
				} else {
					ms = RoomObject.itemDrawInfo[ap.objData_[o.defType][o.objType_].imgID_][o.angle_];
					GraphicsEx.DrawImageEx(g, ap.objImg.GetImg(ms.imageID), ms, ox, oy);
				}
				// 置いてある道具
				if (o.item_ != null) {
					// Centers a 16-pixel icon and lifts it 16 above the sprite top; for equipment
					// with y offset -32, the icon top is 48 above the foot.
					GraphicsEx.DrawImageEx(g, ap.commonImg.GetImg(20), ox - 8, oy + ms.y - 16, o.item_.u_, o.item_.v_, 16, 16);
				}
			}
		}

		/** index 番目の器材の足元（フィールドの座標） */
		public Vector2D GetObjPos(int index)
		{
			// Adds the table offset to pos_, giving the point Draw uses for that object, but in
			// field coordinates.
			return new Vector2D(pos_.x + roomObjData[roomType_][index][3], pos_.y + roomObjData[roomType_][index][4]);
		}

		// 種類、場所、器材 (defType, objType, 向き, 道具) の順に書く
		public void Save(DataOutputStream o)
		{
			MyConnection.WriteInt(o, roomType_);
			pos_.Save(o);
			MyConnection.WriteInt(o, obj_.Length);
			for (int i = 0; i < obj_.Length; i++) {
				MyConnection.WriteInt(o, obj_[i].defType);
				MyConnection.WriteInt(o, obj_[i].objType_);
				MyConnection.WriteInt(o, obj_[i].angle_);
				// A 1 flag is followed by the item's own data and a 0 by nothing; Load reads the
				// flag the same way.
				if (obj_[i].item_ != null) {
					MyConnection.WriteInt(o, 1);
					obj_[i].item_.SaveItem(o);
				} else {
					MyConnection.WriteInt(o, 0);
				}
			}
		}

		public static Room Load(DataInputStream i)
		{
			// The constructor fills pos_ and obj_ from the type as if at column 0, row 0; both are
			// replaced by stored values right after.
			Room room = new Room(MyConnection.ReadInt(i), 0, 0);
			room.pos_.Load(i);
			// The stored count decides the length, not the table.
			room.obj_ = new RoomObject[MyConnection.ReadInt(i)];
			for (int k = 0; k < room.obj_.Length; k++) {
				room.obj_[k] = new RoomObject();
				int def = MyConnection.ReadInt(i);
				int type = MyConnection.ReadInt(i);
				// Init clears item_, so the item is read and set only after this call.
				room.obj_[k].Init(def, type, MyConnection.ReadInt(i));
				if (MyConnection.ReadInt(i) != 0) {
					room.obj_[k].item_ = ObjectBase.LoadItem(i);
				}
			}
			return room;
		}

	}
}
