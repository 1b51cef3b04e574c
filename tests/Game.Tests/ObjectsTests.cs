/*
 * Checks house objects: people walking between a room's walk points, where MoveStateInit places
 * them, and a room's save and load round trip. WithWalkPoints swaps AppData's static walk-point
 * tables for a tiny set, runs the test body, and restores the previous arrays in finally. That way
 * the rest of the collection sees the earlier tables again, even when an assertion throws.
 */
using System.IO;
using java.io;
using main;
using mySystem.lib.geom;
using objects;
using Xunit;

namespace Game.Tests
{
	[Collection("game")]
	public class ObjectsTests
	{
		// 部屋の種類 0 に歩行点を二つ (10 ドット離れて、互いにつながる) 置いた家で f を実行する
		private static void WithWalkPoints(Room[][] rooms, System.Action<AppData> f)
		{
			Vector2D[][] oldPos = AppData.roomWalkPos;
			int[][][] oldIndex = AppData.roomWalkPosIndex;
			try {
				AppData ap = new AppData();
				ap.room_ = rooms;
				// All 21 room types first get empty tables, so no room type other than 0 and
				// ROOM_NONE has any walk point.
				AppData.roomWalkPos = new Vector2D[21][];
				AppData.roomWalkPosIndex = new int[21][][];
				for (int i = 0; i < 21; i++) {
					AppData.roomWalkPos[i] = new Vector2D[0];
					AppData.roomWalkPosIndex[i] = new int[0][];
				}
				AppData.roomWalkPos[0] = new Vector2D[] { new Vector2D(100, 50), new Vector2D(110, 50) };
				// Each index list names the points a point links to: point 0 links to point 1, and
				// point 1 links back to 0.
				AppData.roomWalkPosIndex[0] = new int[][] { new int[] { 1 }, new int[] { 0 } };
				// 床のないマスに点があっても歩かない
				AppData.roomWalkPos[Room.ROOM_NONE] = new Vector2D[] { new Vector2D(5, 5) };
				AppData.roomWalkPosIndex[Room.ROOM_NONE] = new int[][] { new int[0] };
				f(ap);
			} finally {
				AppData.roomWalkPos = oldPos;
				AppData.roomWalkPosIndex = oldIndex;
			}
		}

		[Fact]
		public void AHumanWalksToALinkedPointThenRests()
		{
			Room room = new Room(0, 1, 0);
			WithWalkPoints(new Room[][] { new Room[] { room } }, ap => {
				Human h = new Human(3, 4, -1);
				h.MoveStateInit();
				// Positions are fixed-point with 4096 units per dot. Dividing by 4096 and
				// subtracting the room's position gives the offset inside the room, either 100 or
				// 110 here.
				int startX = h.pos_.x / 4096 - room.pos_.x;
				int otherX = startX == 100 ? 110 : 100;
				// The two points are 10 dots apart, so after nine Process calls the human has not
				// reached the other point, and the tenth call lands on it.
				for (int i = 0; i < 9; i++) {
					h.Process();
				}
				Assert.NotEqual(otherX, h.pos_.x / 4096 - room.pos_.x);
				h.Process();
				Assert.Equal(new int[] { otherX, 50 }, new int[] { h.pos_.x / 4096 - room.pos_.x, h.pos_.y / 4096 - room.pos_.y });
				// On arrival moveWait_ holds the rest length, and it must lie between REST_MIN and
				// REST_MAX.
				Assert.InRange(h.moveWait_, Human.REST_MIN, Human.REST_MAX);

				// 休んでいる間は動かず、休み終わると戻り始める
				int rest = h.moveWait_;
				int atX = h.pos_.x;
				for (int i = 0; i < rest; i++) {
					h.Process();
				}
				Assert.Equal(atX, h.pos_.x);
				h.Process();
				// The walk back moves one dot per frame toward the start. For example, from 110
				// back to 100: (100 - 110) / 10 * 4096 = -4096, one dot to the left.
				Assert.Equal(atX + (startX - otherX) / 10 * 4096, h.pos_.x);
			});
		}

		[Fact]
		public void MoveStateInitOnlyPlacesPeopleInRoomsWithAFloorAndWalkPoints()
		{
			Room room = new Room(0, 2, 0);
			// Room ROOM_NONE has a point but no floor, and type 16 has no walk points, so only the
			// third room, type 0, can receive the human. Twenty tries all land at y 50 on x 100 or
			// 110.
			Room[][] rooms = new Room[][] {
				new Room[] { new Room(Room.ROOM_NONE, 0, 0), new Room(16, 1, 0), room },
			};
			WithWalkPoints(rooms, ap => {
				Human h = new Human(0, 0, 2);
				for (int i = 0; i < 20; i++) {
					h.MoveStateInit();
					Assert.Equal(50, h.pos_.y / 4096 - room.pos_.y);
					Assert.Contains(h.pos_.x / 4096 - room.pos_.x, new int[] { 100, 110 });
				}
			});
		}

		[Fact]
		public void ARoomSavedAndLoadedKeepsItsPlaceObjectsAndTheItemLyingThere()
		{
			AppData ap = new AppData();
			ap.itemList_ = new ObjectBase[] { ObjectBase.LoadItem("眼药水,3,1,2"), ObjectBase.LoadItem("咖啡,4,2,2") };
			Room room = new Room(5, 2, 1);
			room.obj_[4].Init(2, 3, 1);
			// Only slot 4 holds an item. Item type 1 is the second entry of itemList_, so after
			// loading it must read back as 咖啡, while every other slot loads with no item.
			room.obj_[4].item_ = ObjectBase.CreateItem(1, 7, 8);

			MemoryStream mem = new MemoryStream();
			room.Save(new DataOutputStream(mem));
			Room back = Room.Load(new DataInputStream(new MemoryStream(mem.ToArray())));

			Assert.Equal(5, back.roomType_);
			Assert.Equal(new int[] { room.pos_.x, room.pos_.y }, new int[] { back.pos_.x, back.pos_.y });
			Assert.Equal(room.obj_.Length, back.obj_.Length);
			for (int i = 0; i < room.obj_.Length; i++) {
				Assert.Equal(new int[] { room.obj_[i].defType, room.obj_[i].objType_, room.obj_[i].angle_ },
					new int[] { back.obj_[i].defType, back.obj_[i].objType_, back.obj_[i].angle_ });
				if (i != 4) {
					Assert.Null(back.obj_[i].item_);
				}
			}
			Assert.Equal(1, back.obj_[4].item_.itemType_);
			Assert.Equal("咖啡", back.obj_[4].item_.name_);
		}
	}
}
