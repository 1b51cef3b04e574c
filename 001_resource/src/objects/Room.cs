using System;
using bririlin.unity.graphics;
using bririlin.unity.surface;
using bririlin.unity.ui;
using java.io;
using java.lang;
using java.util;
using main;
using mySystem.lib.counter;
using mySystem.lib.geom;
using mySystem.lib.graphics;
using mySystem.resource;
using mySystem.ui;
using objects;
using resource;
using script;
using surface;

namespace objects
{
	public class Room
	{
		public int roomType_;
		public int attribute_;
		public int floorType_;
		public int roomNameIndex_;
		public Vector2D pos_;
		public RoomObject[] obj_;
		public Room(int roomType, int x, int y)
		{
			throw new NotImplementedException();
		}

		public void Draw(Graphics g, int x, int y)
		{
			throw new NotImplementedException();
		}

	}
}
