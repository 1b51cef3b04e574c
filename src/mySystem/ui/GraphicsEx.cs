/*
 * Static extension helpers that put a shared draw offset, and for text a font offset, in front of
 * the underlying Graphics calls, and that skip fills and images lying outside a fixed draw area.
 * The offset can be set directly or taken from the camera: CenterCamera moves a caller's position
 * in units of 1/4096 pixel inside the min/max area, SetCamera or SetCameraDrag stores that
 * position in pixels, and UseCamera copies it, negated, into the draw offset that every later *Ex,
 * FillRect and DrawString call adds. DrawImageEx first asks CheckReplaceImage whether a named
 * sheet region has a substitute in commonImg, and if so rescales the source rectangle to the
 * substitute before culling and drawing. Init must run once the GameView exists, and
 * SetCameraMinMaxArea must run before SetCameraDrag or GetCameraMinMaxArea.
 */
using bririlin.unity.ui;
using main;
using mySystem.lib.geom;
using mySystem.lib.graphics;

namespace mySystem.ui
{
/// <summary>
/// All state is held in static fields shared by every caller, so an offset, font offset or camera
/// set during one drawing pass stays in effect until something resets it.
/// </summary>
public static class GraphicsEx
{
	//-----------------------------------------------------------------------
	// 定数
	//-----------------------------------------------------------------------

	/** デフォルトフォントサイズ */
	public const int DEFAULT_FONT_SIZE = 12;

	/** 標準的な色指定 黒　*/
	public static readonly int DEFAULT_COLOR_BLACK = Graphics.GetColorOfRGB(30,30,30);

	/** 標準的な色指定 赤　*/
	public static readonly int DEFAULT_COLOR_RED = Graphics.GetColorOfRGB(255,0,0);

	/** 標準的な色指定 青　*/
	public static readonly int DEFAULT_COLOR_BLUE = Graphics.GetColorOfRGB(60,100,200);

	/** 標準的な色指定 グレー（灰色）　*/
	public static readonly int DEFAULT_COLOR_GRAY = Graphics.GetColorOfRGB(179,179,179);

	/** 標準的な色指定 白　*/
	public static readonly int DEFAULT_COLOR_WHITE = Graphics.GetColorOfRGB(255,255,255);

	/** デフォルトのカーソルの色　*/
	public static readonly int DEFAULT_CURSOR_COLOR = Graphics.GetColorOfRGB(239, 154, 22);


	/** カメラ機能、DrawImageExの中央配置アンカーの数値を定数化。　*/
	public static readonly int ANCHOR_WIDTH_CENTER = 0x100;
	/// <summary>
	/// GetAnchorPos tests these two bits on their own, so each one centres a single axis, while bit
	/// 2 centres both.
	/// </summary>
	public static readonly int ANCHOR_HEIGHT_CENTER = 0x200;


	//-----------------------------------------------------------------------
	// アンカー機能でDrawString、DrawImage系を使う時設定するフォントオフセット
	//-----------------------------------------------------------------------
	private static int fontOffset_ = -DEFAULT_FONT_SIZE + 1;

	/// <summary>
	/// Added to x by every *Ex call, by the string helpers and by the FillRect overloads; UseCamera
	/// sets it to the negated camera x and UnuseCamera sets it back to 0.
	/// </summary>
	private static int drawOffsetPos_x = 0;
	private static int drawOffsetPos_y = 0;

	/** DrawImageEx で実際に描画した回数 */
	private static int drawImgCount_;

	//-----------------------------------------------------------------------
	// DrawImage の描画範囲に該当する領域（これに含まれないイメージを描こうとした場合は描かない）
	//-----------------------------------------------------------------------
	private static Rectangle drawAreaRect = new Rectangle(0,0,240,480);

	//-----------------------------------------------------------------------
	// DrawAnchorString の戻り値を格納するための配列
	// 配置場所を使用する
	//-----------------------------------------------------------------------
	public static int[] fillStrArea = new int[4];

	//-----------------------------------------------------------------------
	//カメラシステム用オブジェクト
	//-----------------------------------------------------------------------
	/** カメラの位置　*/
	private static Vector2D cameraPos_ = new Vector2D();
	/** カメラの取れる領域の最小値　*/
	private static Vector2D minCameraArea_ = null;
	/** カメラの取れる領域の最大値　*/
	private static Vector2D maxCameraArea_ = null;

	/// <summary>
	/// Column layout of a replacement row: the commonImg index, the region's u/v origin and size on
	/// the source sheet, a position correction, then a size correction. DrawImageEx and
	/// CheckReplaceImage read columns 0 to 4 by number and columns 5 to 8 through these names.
	/// </summary>
	private const int REP_IMG_ID = 0;
	private const int REP_IMG_OFSX = 1;
	private const int REP_IMG_OFSY = 2;
	private const int REP_IMG_WIDTH = 3;
	private const int REP_IMG_HEIGHT = 4;
	private const int REP_CORR_U = 5;
	private const int REP_CORR_V = 6;
	private const int REP_CORR_WIDTH = 7;
	private const int REP_CORR_HEIGHT = 8;
	
	
	/// <summary>
	/// Regions of "menulist.gif"; CheckReplaceImage scans the rows in order and the first region
	/// that holds the requested u/v wins.
	/// </summary>
	private static int[][] menuListData = new int[][]
		{
		new int[]{51,24,0,80,80,0,0,0,0},
		new int[]{52,24,79,80,9,0,0,0,0},
		new int[]{54,25,129,80,30,0,0,0,0},
		new int[]{55,25,163,80,39,0,0,0,0},
		new int[]{56,0,215,240,24,0,0,0,0},
		new int[]{57,104,0,38,17,0,0,0,0},
		new int[]{58,106,17,48,10,0,0,0,0},
		new int[]{60,106,177,88,12,0,0,0,0},
		new int[]{61,104,190,22,13,0,0,0,0},
		new int[]{62,132,196,68,8,0,0,0,0},
		new int[]{63,131,203,84,9,0,0,0,0},
		new int[]{64,152,0,35,17,0,0,0,0},
		new int[]{65,152,18,14,17,0,0,0,0},
		new int[]{66,166,20,50,9,0,0,0,0},
		new int[]{67,187,33,38,20,0,0,0,0},
		new int[]{69,194,163,46,32,0,0,0,0}
		
		};

	/// <summary>
	/// Regions of "menulist_2.gif", used the same way as menuListData.
	/// </summary>
	private static int[][] menuListData2 = new int[][]{new int[]{70,0,0,240,43,0,0,0,0},
	new int[]{71,0,43,240,22,0,0,0,0},
	new int[]{72,1,66,183,43,-8,-4,0,0},
	new int[]{74,2,130,80,18,1,0,1,0},
	new int[]{75,4,150,29,13,0,0,0,0},
	new int[]{77,127,108,17,13,0,0,0,0},
	new int[]{79,32,149,14,18,0,0,0,0},
	new int[]{80,49,149,95,16,0,0,0,0},
	new int[]{81,70,167,49,16,0,0,0,0},
	new int[]{84,120,166,69,16,-1,0,1,0},
	new int[]{85,170,108,13,13,0,0,0,0},
	new int[]{86,183,65,46,54,0,0,0,0},
	new int[]{87,177,122,63,35,0,-7,0,0}
	};

	/// <summary>
	/// Regions of "menulist_3.gif", used the same way as menuListData.
	/// </summary>
	private static int[][] menuListData3 = new int[][]{new int[]{88,0,0,197,17,0,0,0,0},
	new int[]{89,0,17,197,20,0,0,0,0},
	new int[]{91,91,39,100,10,0,0,0,0},
	new int[]{92,60,51,178,41,0,0,0,0},
	new int[]{94,1,125,25,100,-2,-2,0,0},
	new int[]{95,29,123,27,12,0,0,0,0},
	new int[]{97,59,114,69,17,0,0,0,0},
	new int[]{99,58,144,51,34,0,0,0,0},
	new int[]{100,58,178,70,19,0,0,0,0},
	new int[]{101,129,113,16,18,0,0,0,0},
	new int[]{102,146,114,16,18,-3,-3,0,0},
	new int[]{103,114,131,47,12,0,-3,0,0},
	new int[]{104,111,147,38,14,-12,-5,0,0},
	new int[]{105,110,161,44,11,0,0,0,0},
	new int[]{106,162,114,54,54,-13,-6,0,0}
	};
	/// <summary>
	/// A single region of "common.gif".
	/// </summary>
	private static int[][] commonListData = new int[][]{
	new int[]{107,1,21,8,8,0,-4,0,0}
	};


	//-PC版の場合のみ使う、リソースを切り替えた時に変更が加えられたかをチェックする（非製品用）-
	private static bool[] debugScaleChange = new bool[200];
	/// <summary>
	/// Each entry is an index into debugScaleChange, so it must lie in 0 to 199; while the array is
	/// empty, Init marks nothing.
	/// </summary>
	private static int[] debugCheck = new int[]{};


	/** 描画の初期化。*/
	public static void Init()
		{
		// Later culling tests compare x against w and y against h, so w and h work as right and
		// bottom coordinates rather than sizes. With a 240-pixel-wide game, anything that ends
		// left of -240 or starts at 480 or beyond is skipped.
		drawAreaRect = new Rectangle(-240,
				-240,
				surface.GameView.GetInstance().GetGameWidth()*2,
				surface.GameView.GetInstance().GetGameHeight()*2);
		for(int i=0;i<debugCheck.Length;i++)
			{
			debugScaleChange[debugCheck[i]] = true;
			}
		}
		
			
		
		
	//----------------------------------------
	// 通常処理の拡張
	//----------------------------------------

	/**
		ブレンド処理を設定する
		@param g Graphics
		@param var_operator ブレンドの計算のアルゴリズム
		@param src srcds の比重 (%表示0〜100)
		@param dst src ds の比重 (%表示0〜100)
	*/
	public static void SetRenderMode2( this Graphics g, int var_operator, int src, int dst )
		{
		// Percentages are clamped to 0..100 first, so the scaled weights cannot leave 0..255.
		if( src < 0 ) src = 0;
		if( 100 < src ) src = 100;
		if( dst < 0 ) dst = 0;
		if( 100 < dst ) dst = 100;
		// Integer percent-to-255 scaling: src 50 gives 1275000/10000 = 127, and src 100 gives 255.
		src = 255*100 * src / 10000;
		dst = 255*100 * dst / 10000;
		if( 255 < src ) src = 255;
		if( 255 < dst ) dst = 255;
		
		g.SetRenderMode( var_operator, src, dst );
		}
	
	
	/** アンカー指定によるDrawString */
	public static int[] DrawAnchorString(this Graphics g, string str, int offSet_x, int offSet_y, int drawArea_w, int drawArea_h, int anchor)
		{
		// Position is computed from the current font's string width and height; the returned pos
		// excludes the draw offset and font offset, so it stays relative to the drawing area.
		int[] pos = GetAnchorPos(g.GetFont(null).StringWidth(str), g.GetFont(null).GetHeight(), offSet_x,offSet_y, drawArea_w, drawArea_h, anchor);
		// The draw offset and fontOffset_ are added only when drawing and are not part of the
		// returned coordinates.
		g.DrawString(str, pos[0] + drawOffsetPos_x, pos[1] + fontOffset_+drawOffsetPos_y);
		return pos;
		}
	
	/** アンカー指定によるDrawStringBold */
	public static int[] DrawAnchorStringBold(this Graphics g, string str, int offSet_x, int offSet_y, int drawArea_w, int drawArea_h, int anchor, int color)
		{
		// Same placement as DrawAnchorString, but the text is drawn bold with the given color.
		int[] pos = GetAnchorPos(g.GetFont(null).StringWidth(str), g.GetFont(null).GetHeight(), offSet_x,offSet_y, drawArea_w, drawArea_h, anchor);
		g.DrawStringBold(str, pos[0] + drawOffsetPos_x, pos[1] + fontOffset_+drawOffsetPos_y, color);
		return pos;
		}
	
	/** アンカー指定によるDrawString */
	public static int DrawAnchorString(this Graphics g,string str,int x,int y,int anchor)
		{
		// Only the horizontal bits are honoured and y is never moved. The tests run centre, then
		// left, then right, so a later bit wins: anchor 6 gives right alignment.
		int offSetX = 0;
		int offSetY = 0;
		
		// 横中央
		if ((anchor & 2) != 0)
		   {
		   offSetX = -g.GetFont(null).StringWidth(str) / 2;
			 }
		// 左寄せ
		if ((anchor & 1) != 0)
		   {
		   offSetX = 0;
		   }
		// 右寄せ
		if ((anchor & 4) != 0)
		   {
		   offSetX = -g.GetFont(null).StringWidth(str);
		   }
		// Returns the string width reported by DrawString, so callers can advance x.
		return DrawString(g, str, x + offSetX, y + offSetY);
		}
	
	
	/** DrawStringする */
	public static int DrawString(this Graphics g, string str,int clipX,int clipY, bool ex = false)
		{
		 // The draw offset and fontOffset_ are both added here, so callers pass positions without
		 // either applied.
		 g.DrawString(str, clipX + drawOffsetPos_x, clipY + fontOffset_+drawOffsetPos_y);
		return g.GetFont(null).StringWidth(str);
		}
	
	

	/** フォントの大きさを指定する。合わせて描画オフセットを文字の大きさに合わせて調整する */
	public static void SetFontSize(this Graphics g,int size)
		{
		Font font = g.GetFont(null);
		font.SetSize(size);
		g.SetFont(font);
		// Keeps text helpers consistent with the new size: size 12 gives -11, the same value
		// fontOffset_ starts with, which moves text up by 11 pixels.
		fontOffset_ = -size + 1;
		}
	
	public static int GetFontOffset(this Graphics g)
		{
		// The value text helpers add to y, always 1 minus the last size set through SetFontSize.
		return fontOffset_;
		}
			
	/** アンカー指定がないDrawString */
	public static void DrawStringEx(this Graphics g, string str, int clipX, int clipY)
	{
		 g.DrawString(str, clipX + drawOffsetPos_x, clipY + fontOffset_+drawOffsetPos_y);
	}
	
	/** アンカー指定つきのDrawStringEx */
	public static void DrawStringEx(this Graphics g, string str, int clipX, int clipY, int anchor)
	{
		// The anchor goes straight to the underlying DrawString; no width-based shift is computed
		// here, unlike DrawAnchorString.
		g.DrawString(str, clipX + drawOffsetPos_x, clipY + fontOffset_+drawOffsetPos_y, anchor);
	}
	
	public static void DrawStringBoldEx(this Graphics g, string str, int x, int y, int col1, int col2, int anchor = 1)
	{
		// col1 becomes the current color and col2 goes to DrawStringBold. Both offsets are
		// applied, and anchor defaults to 1.
		g.SetColor(col1);
		g.DrawStringBold(str,x + drawOffsetPos_x, y + fontOffset_+drawOffsetPos_y,col2,anchor);
	}
	
	
		
	/** 画像を描画する */
	public static void DrawImageEx(this Graphics g, Image img, int clipX, int clipY)
	{
		// Draws the whole image by using its full width and height as the source rectangle.
		DrawImageEx(g,img,clipX,clipY,0,0,img.GetWidth(),img.GetHeight());
			
	}
		
	/** 画像を描画する */
	public static bool DrawImageEx( this Graphics g, Image img, int clipX, int clipY, int U, int V, int Width, int Height)
	{
		bool result = false;
		int aX = clipX + drawOffsetPos_x;
		int aY = clipY + drawOffsetPos_y;
		
		// A non-null result is the matching replacement row; the source rectangle below is
		// rewritten into that substitute image's pixel space.
		int[] replaceGroup = CheckReplaceImage(img,U,V,Width,Height);
		
		
		if(replaceGroup != null)
			{
			Image s = AppData.GetInstance().commonImg.GetImg(replaceGroup[0]);
			
			// Makes U and V relative to the region's origin on the original sheet, clamped so they
			// cannot go below 0.
			U -= replaceGroup[1];
			V -= replaceGroup[2];
			
			if(U < 0)
				U = 0;
			if(V < 0)
				V = 0;
			// Ratio of substitute size to region size. A difference of 2 pixels or less snaps to
			// 1, so near-equal sizes are not rescaled by rounding noise.
			float wR = (float)s.GetWidth()/replaceGroup[3];
			float hR = (float)s.GetHeight()/replaceGroup[4]; 
			if(System.Math.Abs(s.GetWidth() - replaceGroup[3]) <= 2)
				wR = 1;
			if(System.Math.Abs(s.GetHeight() - replaceGroup[4]) <= 2)
				hR = 1;
						
			if(wR < 0)
				wR = 0;
			if(hR < 0)
				hR = 0;
			
			// Example: row {51,24,0,80,80,...} with a substitute 160 wide gives wR 2; U 30 becomes
			// 6 and then 12, and Width 20 becomes 40.
			U =(int)(U * wR);
			V =(int)(V * hR);
			Width =(int)(Width * wR);
			Height =(int)(Height * hR);
			
			// Corrections are added after scaling, so they are in substitute-image pixels and
			// screen pixels.
			aX += replaceGroup[REP_CORR_U];
			aY += replaceGroup[REP_CORR_V];
			
			Width += replaceGroup[REP_CORR_WIDTH];
			Height += replaceGroup[REP_CORR_HEIGHT];
			
			img = s;
			}
		

		// 表示範囲外に該当する領域なら描かない
		if (drawAreaRect.x < (aX + Width)
				&& aX < drawAreaRect.w
				&& drawAreaRect.y < (aY + Height)
				&& aY < drawAreaRect.h) {
			// Reached only when the rectangle overlaps drawAreaRect; the return value tells
			// callers whether anything was drawn, and drawImgCount_ counts those draws.
			result = true;
			g.DrawImage(img, aX, aY, U, V, Width, Height);
			drawImgCount_++;
		}
		return result;
	}
		
	/** 画像を描画する */
	public static void DrawImageEx( this Graphics g, Image img, int clipX, int clipY, int[] uvwh)
	{
		// uvwh is read as u, v, w, h and must hold at least four elements.
		DrawImageEx(g,img,clipX,clipY,uvwh[0],uvwh[1],uvwh[2],uvwh[3]);
	}
		
	
	/// <summary>
	/// Each sprite picks its image from img by imageID and is placed at its own x/y plus offx/offy;
	/// both arrays must cover those indices.
	/// </summary>
	public static void DrawImageEx( this Graphics g, Image[] img, MySprite[] sp, int offx, int offy )
	{
		for( int i=0; i < sp.Length; i++ )
			{
			DrawImageEx(g,img[sp[i].imageID],sp[i],offx,offy);
			}
	}
		
	public static void DrawImageEx( this Graphics g, Image img, MySprite sp, int offx, int offy )
	{
		DrawImageEx(g,img,offx+sp.x,offy+sp.y,sp.u,sp.v,sp.w,sp.h);
	}

	
	/**
		矩形を描画する
	*/
	public static void DrawRectEx( this Graphics g, int x, int y, int w, int h )
	{
		// Unlike FillRectEx, an outline gets the draw offset but is never culled.
		x += drawOffsetPos_x;
		y += drawOffsetPos_y;
		g.DrawRect( x, y, w, h );
	}
	
	/**
		矩形を描画して塗りつぶす
	*/
	public static void FillRectEx( this Graphics g, int x, int y, int w, int h )
	{
		x += drawOffsetPos_x;
		y += drawOffsetPos_y;
		// 表示範囲外に該当する領域なら描かない
		if( drawAreaRect.x < (x+w) && x < drawAreaRect.w && drawAreaRect.y < (y+h) && y < drawAreaRect.h )
			{
			g.FillRect( x, y, w, h );
			}
	}
	
	/**
		矩形を描画して塗りつぶす
	*/
	public static void FillRectEx( this Graphics g, int x, int y, int w, int h, int cr, int cg, int cb )
	{
		x += drawOffsetPos_x;
		y += drawOffsetPos_y;
		// 表示範囲外に該当する領域なら描かない
		if( drawAreaRect.x < (x+w) && x < drawAreaRect.w && drawAreaRect.y < (y+h) && y < drawAreaRect.h )
			{
			// The color is set only when the rectangle is drawn, so a culled call leaves the
			// current color unchanged.
			g.SetColor(cr,cg,cb);
			g.FillRect( x, y, w, h );
			}
	}
	
	
	
//------------------------------------------------------------------------clip
	/**
		表示クリッピング、描画オフセットも適用
	*/
	public static void SetClipEx( this Graphics g, int x, int y, int w, int h )
	{
		x += drawOffsetPos_x;
		y += drawOffsetPos_y;
		// Clipping is enabled before the rectangle is set; ClearClipEx clears it and then disables
		// it.
		g.SetClipEnable(true);
		g.SetClip( x, y, w, h );
	}
		
	/**
		表示クリッピング、イメージ用(描画オフセットも適用)
	*/
	public static void SetImageClipEx( this Graphics g, int x, int y, int w, int h )
	{
		x += drawOffsetPos_x;
		y += drawOffsetPos_y;
		// The image clip takes the draw offset but has no enable flag of its own.
		g.SetImageClip( x, y, w, h );
	}
	
	/**
		表示クリッピングをクリアする
	*/
	public static void ClearClipEx( this Graphics g )
	{
		g.ClearClip();
		g.SetClipEnable(false);
	}
		
	/**
		表示クリッピング(イメージ用)をクリアする
	*/
	public static void ClearImageClipEx( this Graphics g )
	{
		g.ClearImageClip();
	}
	
	
//------------------------------------------------------------------------vector
	/**
		線描画、描画オフセットも適用
	*/
	public static void DrawLineEx(this Graphics g, int start_x, int start_y, int end_x, int end_y)
	{
		g.DrawLine(start_x + drawOffsetPos_x, start_y+drawOffsetPos_y, end_x+drawOffsetPos_x, end_y+drawOffsetPos_y);
	}
	
	/**
		線描画のオーバーロード、描画オフセットも適用
	*/
	public static void DrawLineEx(this Graphics g, Line line)
	{
		// Both end points of the Line get the same draw offset.
		g.DrawLine(line.startPos.x+drawOffsetPos_x, line.startPos.y+drawOffsetPos_y, line.endPos.x+drawOffsetPos_x, line.endPos.y+drawOffsetPos_y);
	}
	/** 角丸矩形を描く */
	public static void DrawArcRect(this Graphics g, int x, int y, int w, int h, int r)
	{
		// Straight edges are shortened by r at each end and joined by four quarter arcs drawn in
		// 2r-by-2r corner boxes, each sweeping 90 degrees. With r 0 this draws a plain rectangle.
		x += drawOffsetPos_x;
		y += drawOffsetPos_y;
		//小辺
		g.DrawLine(x,y + r,x,y + h - r);
		g.DrawLine(x + w,y + r,x +  w,y + h - r);
		//大辺
		g.DrawLine(x + r,y,x + w - r,y);
		g.DrawLine(x + r,y + h,x + w - r,y + h);
		//弧
		g.DrawArc(x,y,r*2,r*2,90,90);
		g.DrawArc(x,y + h - r*2,r*2,r*2,180,90);
		g.DrawArc(x + w - r*2,y,r*2,r*2,0,90);
		g.DrawArc(x + w - r*2,y + h - r*2,r*2,r*2,270,90);
	}

	public static void IsLock(this Graphics g)
		{
		
		}
	
	public static void Unlock(this Graphics g, bool flag)
		{
		
		}

	/** 最後に描いた文字列エリアを取得 */
	public static int[] GetFillStrArea(this Graphics g)
	{
		// Returns the same array that FillString overwrites, not a copy, so read it before the
		// next FillString call.
		return fillStrArea;
	}

	/**
		文字列を描く( 塗りつぶし機能付き )
		アンカーを指定することができる②

		@param str 描く文字列
		@param x X座標
		@param y Y座標
		@param strColor 文字色
		@param fill 塗りつぶすか
		@param fillColor 塗りつぶし色
	*/
	public static void FillString(this Graphics g, string str, int x, int y, int strColor, bool fill, int fillColor)
	{
		// Left anchor, no extra padding.
		FillString(g, str, x, y, strColor, fill, fillColor, 1, 0, 0);
	}

	/**
		文字列を描く( 塗りつぶし機能付き )
		アンカーを指定することができる②

		@param str 描く文字列
		@param x X座標
		@param y Y座標
		@param strColor 文字色
		@param fill 塗りつぶすか
		@param fillColor 塗りつぶし色
		@param anchor アンカー
		@param re_w サイズを変えたかったらここを変えて広げたりすることが出来ます王さま
		@param re_h サイズを変えたかったらここを変えて広げたりすることが出来ます王さま
	*/
	public static void FillString(this Graphics g, string str, int x, int y, int strColor, bool fill, int fillColor, int anchor, int re_w, int re_h)
	{
		//文字列座標情報格納
		int str_w = g.GetFont(null).StringWidth(str);
		// With the current font's height, the box below extends from str_h above y to 2 below it.
		int str_h = g.GetFont(null).GetHeight();
		
		
		// offSetY stays 0, so only horizontal anchoring is applied, with the same precedence as
		// DrawAnchorString: centre, then left, then right.
		int offSetX = 0;
		int offSetY = 0;
		
		// 横中央
		if ((anchor & 2) != 0)
		   {
		   offSetX = -g.GetFont(null).StringWidth(str) / 2;
			 }
		// 左寄せ
		if ((anchor & 1) != 0)
		   {
		   offSetX = 0;
		   }
		// 右寄せ
		if ((anchor & 4) != 0)
		   {
		   offSetX = -str_w;
		   }
		
		// Stored whether or not fill is set, and without the draw offset. Example: str_w 30, str_h
		// 12, x 100, y 50 and no re_w/re_h give {98, 38, 34, 14}.
		fillStrArea[0] = x - 2 - re_w + offSetX;
		fillStrArea[1] = y - str_h - re_h + offSetY;
		fillStrArea[2] = str_w + 4 + re_w * 2;
		fillStrArea[3] = str_h + 2 + re_h * 2;
		
		// 塗りつぶし
		if(fill)
		{
			// Uses the extension FillRect, so the box gets the draw offset and is culled like
			// other fills.
			SetColor(g, fillColor);
			FillRect(g, x - 2 - re_w + offSetX,y - str_h - re_h + offSetY,str_w + 4 + re_w * 2,str_h + 2 + re_h * 2);
		}
		// 文字列
		SetColor(g, strColor);
		// The text color is set even when fill is false; DrawString adds fontOffset_, which lifts
		// the text into the box.
		DrawString(g,str,x + offSetX,y + offSetY, false);
	}
//------------------------------------------------------------------------drawfunc
	
	/**
		色を設定(引数を使いやすく変更)
	*/
	public static void SetColor( this Graphics _g, int r, int g, int b )
	{
		// Packs the components with GetColorOfRGB before setting them as the current color.
		_g.SetColor(Graphics.GetColorOfRGB(r,g,b));
	}
	
	public static void SetColor(this Graphics g, int color)
	{
		g.SetColor(color);
	}
	
	/**
		矩形を描画して塗りつぶす
	*/
	public static void FillRect(this Graphics g,int x, int y, int w, int h)
	{
		// Same offset and cull rules as FillRectEx.
		x += drawOffsetPos_x;
		y += drawOffsetPos_y;
		// 表示範囲外に該当する領域なら描かない
		if( drawAreaRect.x < (x+w) && x < drawAreaRect.w && drawAreaRect.y < (y+h) && y < drawAreaRect.h )
			{
			g.FillRect( x, y, w, h );
			}
	}
	
	/**
		矩形を描画して塗りつぶす
	*/
	public static void FillRect( this Graphics g, int x, int y, int w, int h, int cr, int cg, int cb )
	{
		x += drawOffsetPos_x;
		y += drawOffsetPos_y;
		// 表示範囲外に該当する領域なら描かない
		if( drawAreaRect.x < (x+w) && x < drawAreaRect.w && drawAreaRect.y < (y+h) && y < drawAreaRect.h )
			{
			SetColor(g,cr,cg,cb);
			g.FillRect( x, y, w, h );
			}
	}
	
	
	
	/**
		文字に影を落として描画する
	*/
	public static void DrawShadowString(this Graphics g, string str, int x, int y)
	{
		// White text on a near-black shadow.
		DrawShadowString( g, str, x, y, DEFAULT_COLOR_WHITE, DEFAULT_COLOR_BLACK );
	}
	
	/**
		文字に影を落として描画する
	*/
	public static void DrawShadowString(this Graphics g, string str, int x, int y, int color1, int color2)
	{
		// The shadow is drawn first, one pixel right and down, so the main text covers it.
		g.SetColor(color2);
		DrawString(g,str, x+1, y+1, false);
		g.SetColor(color1);
		DrawString(g,str, x, y, false);
	}
//===============================================================DRAWOFFSET=============================

	/** 描画オフセットを設定する */
	public static void SetOffsetPos(int x,int y)
	{
		// Replaces the offset, while AddOffSet accumulates onto it; callers that add must undo
		// their change themselves.
		drawOffsetPos_x = x;
		drawOffsetPos_y = y;
	}

	
	/** 描画オフセットを足す */
	public static void AddOffSet(int addx,int addy)
	{
		drawOffsetPos_x += addx;
		drawOffsetPos_y += addy;
	}

	/** 描画オフセットを取得する */
	public static int[] GetOffSetPos()
	{
		// A new array on each call, so changing it does not move the offset.
		return new int[]{drawOffsetPos_x,drawOffsetPos_y};
	}

	/** 描画オフセットを取得する */
	public static int GetOffSetPosX()
	{
		return drawOffsetPos_x;
	}

	/** 描画オフセットを取得する */
	public static int GetOffSetPosY()
	{
		return drawOffsetPos_y;
	}

	/** アンカーを考慮したx y座標を算出する */
	public static int[] GetAnchorPos(int object_w,int object_h,int offSet_x, int offSet_y,int drawArea_w,int drawArea_h,int anchor)
		{
		// Checks run in a fixed order: bit 2 centres both axes, 0x100/0x200 centre one axis, 16/64
		// then override y, and 1/4 override x. An axis with no bit set stays at 0. Example: a
		// 40x12 object in a 240x30 area with anchor 2|64 gives x 100, y 18, before the offsets are
		// added.
		int[] result = new int[2];
		// 中央
		if ((anchor & 2) != 0)
		{
			result[0] = (drawArea_w - object_w) / 2;
			result[1] = (drawArea_h - object_h) / 2;
		}
		if ((anchor & ANCHOR_WIDTH_CENTER) != 0)
		{
		   result[0] = (drawArea_w - object_w) / 2;
		}
		if ((anchor & ANCHOR_HEIGHT_CENTER) != 0)
		{
		   result[1] = (drawArea_h - object_h) / 2;
		}
		// 上寄せ
		if ((anchor & 16) != 0)
		   {
		   result[1] = 0;
		   }
		// 下寄せ
		if ((anchor & 64) != 0)
		   {
		   result[1] = drawArea_h - object_h;
		   }
		// 左寄せ
		if ((anchor & 1) != 0)
		   {
		   result[0] = 0;
		   }
		// 右寄せ
		if ((anchor & 4) != 0)
		   {
		   result[0] = drawArea_w - object_w;
		   }
		result[0] += offSet_x;
		result[1] += offSet_y;
		return result;
		}

//--------------------------------------------------------------------カメラ機能の実装---------------------------------

	/** 目的のオブジェクトにカメラをあわせる処理　nearrateは100%の位置によると引っ張られるように移動、margin以下はｙ移動がoffになる*/
	public static bool CenterCamera(Vector2D cameraPos, Vector2D target, int drawArea_w, int drawArea_h,int nearRate,int margin)
	{
		// Works in 1/4096-pixel units and updates cameraPos in place. The result is true only when
		// both axes are finished: snapped, inside the margin dead zone, or clamped.
		bool mustStopX = false;
		bool mustStopY = false;
		//----------------------初期条件設定--------------
		//スケールの設定
		drawArea_w = (int)(drawArea_w/(AppData.GetInstance().scale_/100f));
		// scale_ of 200 halves the view size in world units, so a zoomed-in view centres on a
		// smaller area.
		drawArea_h = (int)(drawArea_h/(AppData.GetInstance().scale_/100f));
		
		//表示領域の幅
		int area_w = (drawArea_w * 4096)/2;
		//表示領域の高さ
		int area_h = (drawArea_h * 4096)/2;
		
		// Camera top-left that would put the target exactly in the view's centre.
		int working_cameraPosX = target.x - area_w;
		int working_cameraPosY = target.y - area_h;
		
		// A nearRate of 100 or less snaps straight to centre and reports both axes finished.
		if(nearRate <= 100)
			{
			cameraPos.x = working_cameraPosX;
			cameraPos.y = working_cameraPosY;
			mustStopX = true;
			mustStopY = true;
			}
		else
			{
			//求められたオブジェクトの座標と、カメラの座標と、引力の中心の座標から、足して2で除した値をカメラの座標にする
			int working_playerPos = (target.x - cameraPos.x) * 100;
			
			//NEARRATEをAREA_Xと計算できる値にする
			area_w *= 100;
			//カメラポジで出来るよりも、プレイヤーのいる中心が早い場合、差分をとる
			if(area_w < working_playerPos)
				{
				// Either branch gives the signed distance of the target from the view centre,
				// times 100.
				working_playerPos -= area_w;
				}
			else
				{
				working_playerPos = -(area_w - working_playerPos);
				}
			
			//X軸
			if( margin * 4096 < java.lang.JMath.Abs(working_playerPos/100) )
				{
				// Dead zone: the axis moves only when the distance exceeds margin pixels.
				if(working_playerPos/nearRate != 0)
					{
					// Each call moves distance*100/nearRate, so nearRate 400 covers a quarter of
					// the remaining gap.
					working_playerPos /= nearRate;
					cameraPos.x += working_playerPos;
					}
				else
					{
					// When that step truncates to 0, smaller divisors are tried down to 1, so a
					// small gap still moves the camera.
					for(int i = nearRate-1;0 < i;i--)
						{
						if(working_playerPos/i != 0)
							{
							working_playerPos /= i;
							break;
							}
						}
					cameraPos.x += working_playerPos;
					}
				}
			else
				{
				//中に入ったので、おしまい
				mustStopX = true;
				}
			//求められたオブジェクトの座標と、カメラの座標と、引力の中心の座標から、足して2で除した値をカメラの座標にする
			int working_playerPos_y = (target.y - cameraPos.y) * 100;
			
			//NEARRATEをAREA_Yと計算できる値にする
			area_h *= 100;
			//カメラポジで出来るよりも、プレイヤーのいる中心が早い場合、差分をとる
			if(area_h < working_playerPos_y)
				{
				// Y repeats the X logic with the view height.
				working_playerPos_y -= area_h;
				}
			else
				{
				working_playerPos_y = -(area_h - working_playerPos_y);
				}
				
			//Y軸
			if( margin * 4096 < java.lang.JMath.Abs(working_playerPos_y/100) )
				{
				if(working_playerPos_y/nearRate != 0)
					{
					working_playerPos_y /= nearRate;
					cameraPos.y += working_playerPos_y;
					}
				else
					{
					for(int i = nearRate-1;0 < i;i--)
						{
						if(working_playerPos_y/i != 0)
							{
							working_playerPos_y /= i;
							break;
							}
						}
					cameraPos.y += working_playerPos_y;
					}
				}
			else
				{
				//中に入ったので、おしまい
				mustStopY = true;
				}
			}
		//===========カメラが特定の値より大きく動かないように制御するコード
		if(minCameraArea_ != null)
			{
			// Clamps the camera's top-left to the minimum and marks that axis finished.
			if(cameraPos.x < (minCameraArea_.x))
				{
				cameraPos.x = minCameraArea_.x;
				mustStopX = true;
				}
			if(cameraPos.y < (minCameraArea_.y))
				{
				cameraPos.y = minCameraArea_.y;
				mustStopY = true;
				}
				}
		if(maxCameraArea_ != null)
			{
			//カメラの計算のスケールで見たときに、View領域が超えるとき
			if(maxCameraArea_.x < (cameraPos.x + (drawArea_w * 4096)))
				{
				// The maximum limits the view's far edge, so the camera's top-left can reach at
				// most max minus the full view size.
				cameraPos.x = maxCameraArea_.x - (drawArea_w * 4096);
				mustStopX = true;
				}
			if(maxCameraArea_.y < (cameraPos.y + (drawArea_h * 4096)))
				{
				cameraPos.y = maxCameraArea_.y - (drawArea_h * 4096);
				mustStopY = true;
				}
				}

		// Lets callers stop calling once both axes have settled.
		return mustStopX && mustStopY;
	}

	/** カメラの位置をセットする */
	public static void SetCamera(Vector2D camera)
	{
		//カメラをセットすることができるのがなぜか1/4096だからここで設定する
		cameraPos_.x = camera.x/4096;
		// Stored in whole pixels; integer division truncates toward zero, so negative positions
		// round up.
		cameraPos_.y = camera.y/4096;
	}

	/** カメラのドラッグ処理をする */
	public static void SetCameraDrag(int x, int y)
		{
		//切る限界で逢う範囲
		int cutMin_x = 240 * 4096;
		// A fixed 240-pixel span is kept back from the maximum. Reads minCameraArea_ and
		// maxCameraArea_, so SetCameraMinMaxArea must run first.
		int cutMin_y = 240 * 4096;
		//背景よりもとることに行か内容に最低1マス分は空けておく
		//最大位置を取得する
		int trans_x = x;
		if(trans_x > maxCameraArea_.x - cutMin_x)
			{
			trans_x = maxCameraArea_.x - cutMin_x;
			}
		//最小位置を取得する
		if(trans_x < minCameraArea_.x)
			{
			// The minimum is applied after the maximum, so it wins when the range is narrower than
			// 240 pixels.
			trans_x = minCameraArea_.x;
			}
			
		int trans_y = y;
		if(trans_y > maxCameraArea_.y - cutMin_y)
			{
			trans_y = maxCameraArea_.y - cutMin_y;
			}
		//最小位置を取得する
		if(trans_y < minCameraArea_.y)
			{
			trans_y = minCameraArea_.y;
			}
		// Input is in 1/4096 units and the stored camera is in pixels.
		cameraPos_.SetPos(trans_x/4096,trans_y/4096);
		}

	/** カメラの座標を取得する */
	public static int[] GetCamera()
	{
		return new int[]{cameraPos_.x,cameraPos_.y};
	}

	/** カメラ位置をオフセットの値として設定する */
	public static void UseCamera()
	{
		// A world point at the camera position is drawn at screen 0,0; this replaces any offset
		// set earlier.
		SetOffsetPos(-cameraPos_.x,-cameraPos_.y);
	}

	/** カメラの座標を使わないようにする */
	public static void UnuseCamera()
	{
		SetOffsetPos(0,0);
	}
	
	/** カメラの移動可能範囲を設定する */
	public static void SetCameraMinMaxArea(int minx,int miny,int maxx,int maxy)
	{
		// Vectors are created on the first call and updated in place afterwards. Pixels are stored
		// times 4096, so maxx 480 is stored as 1966080.
		if(minCameraArea_ == null || maxCameraArea_ == null)
		{
		minCameraArea_ = new Vector2D(minx*4096,miny*4096);
		maxCameraArea_ = new Vector2D(maxx*4096,maxy*4096);
		}
		else
		{
		minCameraArea_.SetPos(minx*4096,miny*4096);
		maxCameraArea_.SetPos(maxx*4096,maxy*4096);
		}
	}

	/** カメラの移動可能範囲を取得する */
	public static int[] GetCameraMinMaxArea()
	{
		// Fails if SetCameraMinMaxArea has not run, because the vectors are still null.
		return new int[]{minCameraArea_.x,minCameraArea_.y,maxCameraArea_.x,maxCameraArea_.y};
	}


//====================================================questで使うもの


	/** drawOffsetPos_x を返す */
	public static int GetDrawOffsetPosX()
	{
		return drawOffsetPos_x;
	}
	
	/** drawOffsetPos_y を返す */
	public static int GetDrawOffsetPosY()
	{
		return drawOffsetPos_y;
	}


	

	/** このリソースが置換対象かをチェックするよ */
	public static int[] CheckReplaceImage(Image img,int clipX,int clipY,int width,int height)
	{
		// An exact name match picks a table; any other image returns null before scanning.
		int[] result = null;
		int[][] replaceGroup = null;
		
		//直接指定したリソースをここで判定して置き換える。
		if(img.GetName() == "menulist.gif")
			{
			replaceGroup = menuListData;
			}
		else if(img.GetName() == "menulist_2.gif")
			{
			replaceGroup = menuListData2;
			}
		else if(img.GetName() == "menulist_3.gif")
			{
			replaceGroup = menuListData3;
			}
		else if(img.GetName() == "common.gif")
			{
			replaceGroup = commonListData;
			}
		else
			return result;
		
		//サイズごとに正しいものをreplaceresourceから持ってくる
		for(int i = 0;i < replaceGroup.Length;i++)
			{
			//該当するところに該当する大きさのものがあった
			if(clipX >= replaceGroup[i][1] &&        //uの開始位置より大きいか
				 clipX < replaceGroup[i][1] + replaceGroup[i][3] - 1 &&
				 clipY >= replaceGroup[i][2] &&      //vの開始位置
				 clipY < replaceGroup[i][2] + replaceGroup[i][4] - 1 
				 )
				{
				// The match needs u in [origin, origin+size-1) and the same for v, so the last
				// pixel row or column is excluded. For row {52,24,79,80,9}, v 79 to 86 matches and
				// 87 does not. Only the start point is tested, not the requested width or height.
				result = replaceGroup[i];
				break;
				}
			}
		return result;
	}
}
}
