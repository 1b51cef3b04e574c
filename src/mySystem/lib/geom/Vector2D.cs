/*
 * Holds an integer x, y pair that callers change in place rather than replacing. It can be saved
 * to and loaded from a stream as two MyConnection ints.
 */
using java.io;
using mySystem.io;

namespace mySystem.lib.geom
{
	// 整数の 2 次元ベクトル（座標・速度）
	public class Vector2D
	{
		public int x;
		public int y;

		public Vector2D()
		{
			x = 0;
			y = 0;
		}

		public Vector2D(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>
		/// Copies the two components, so later changes to src do not reach this vector.
		/// </summary>
		public Vector2D(Vector2D src)
		{
			x = src.x;
			y = src.y;
		}

		public void Copy(Vector2D src)
		{
			x = src.x;
			y = src.y;
		}

		public void SetPos(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public void Add(Vector2D v)
		{
			x += v.x;
			y += v.y;
		}

		public void Add(int x, int y)
		{
			this.x += x;
			this.y += y;
		}

		/// <summary>
		/// Scales both components in place; e.g. (3, -2) times 4 gives (12, -8).
		/// </summary>
		public void Mul(int k)
		{
			x *= k;
			y *= k;
		}

		// x, y の順に書く
		public void Save(DataOutputStream o)
		{
			MyConnection.WriteInt(o, x);
			MyConnection.WriteInt(o, y);
		}

		public void Load(DataInputStream i)
		{
			x = MyConnection.ReadInt(i);
			y = MyConnection.ReadInt(i);
		}
	}
}
