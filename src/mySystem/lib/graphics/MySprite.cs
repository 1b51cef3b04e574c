/*
 * Holds a rectangle's screen position, the source rectangle (u, v, w, h) in a texture, and image
 * and animation IDs, all as public mutable fields. The constructors fill common subsets of these
 * fields. The copy constructor and Copy duplicate every field, and GetCenter derives the midpoint.
 */
using mySystem.lib.geom;

namespace mySystem.lib.graphics
{
	//*****************************************************
	//・登場人物の形員とモーションを配列で保持するクラス
	//*****************************************************
	
	public class MySprite
	{
		public  int x;  //X座標
		public  int y;  //Y座標
		public  int offx;  //正規化していないX座標
		public  int offy;  //正規化していないY座標
		public  int u;   //テクスチｬU座標
		public  int v;   //テクスチｬV座標
		public  int w;   //サイズＸ
		public  int h;   //サイズＹ
		
		public  int imageID;//イメージID
		public  int animeID ;//アニメーションID

		public  int animeState ;//アニメーション状態

		public  bool drawFlag = true;
		
		/// <summary>
		/// Only the position, texture rectangle, flag and IDs are set here; offx, offy and
		/// animeState keep the int default of zero, and -1 marks no image and no animation.
		/// </summary>
		public  MySprite()
		{
			x = 0;
			y = 0;
			u = 0;
			v = 0;
			w = 0;
			h = 0;
			drawFlag = true;
			imageID = -1;
			animeID = -1;
		}
		
		public MySprite(int imageID,int animeID,int x,int y,int u,int v,
			int w,int h)
		{
			this.x = x;
			this.y = y;
			this.u = u;
			this.v = v;
			this.w = w;
			this.h = h;
			drawFlag = true;
			this.imageID = imageID;
			this.animeID = animeID;
		}

		public MySprite(int imageID,int x,int y, 
			int u, int v, int w, int h)
		{
			this.x = x;
			this.y = y;
			this.u = u;
			this.v = v;
			this.w = w;
			this.h = h;
			drawFlag = true;
			this.imageID = imageID;
			this.animeID = -1;
		}

		/// <summary>
		/// Sets only the position and texture rectangle, with both IDs left at -1;
		/// Publisher.drawInfo is built this way.
		/// </summary>
		public MySprite(int x, int y, 
			int u, int v, int w, int h)
		{
			this.x = x;
			this.y = y;
			this.u = u;
			this.v = v;
			this.w = w;
			this.h = h;
			drawFlag = true;
			this.imageID = -1;
			this.animeID = -1;
		}

		//コンストラクタ
		public  MySprite(MySprite v)
		{
			this.x = v.x;
			this.y = v.y;
			this.offx = v.offx;
			this.offy = v.offy;
			this.u = v.u;
			this.v = v.v;
			this.w = v.w;
			this.h = v.h;	
			this.drawFlag = v.drawFlag;	
			this.imageID = v.imageID;
			this.animeID = v.animeID;
			this.animeState = v.animeState;
		}

		/// <summary>
		/// Overwrites every field, including offx, offy and animeState, which the value
		/// constructors never set, so the target ends up with the same values as v while staying a
		/// separate object.
		/// </summary>
		public void Copy(MySprite  v)
		{
			x = v.x;
			y = v.y;
			offx = v.offx;
			offy = v.offy;
			u = v.u;
			this.v = v.v;
			w = v.w;
			h = v.h;	
			drawFlag = v.drawFlag;	
			imageID = v.imageID;
			animeID = v.animeID;
			animeState = v.animeState;
		}

		public Vector2D GetCenter()
		{
			Vector2D vt = new Vector2D();
			// Integer division truncates: x = 10 and w = 5 give 10 + 2 = 12.
			vt.x = x + w / 2;
			vt.y = y + h / 2;
			return vt;
		}

	}
}
