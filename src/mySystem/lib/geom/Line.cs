/*
 * Holds a line segment as two mutable points, start and end.
 */
namespace mySystem.lib.geom
{
	// 線分（始点と終点）
	public class Line
	{
		public Vector2D startPos = new Vector2D();
		public Vector2D endPos = new Vector2D();
	}
}
