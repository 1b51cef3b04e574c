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

namespace form
{
	public partial class GameScene
	{
		public const int TOP_INFOBAR_SIZE = 24;
		public const int PINCH_SACLE_PADDING = 35;
		public AppData ap_;
		public Canvas gc_;
		public GameView view_;
		public Offscreen offscreenObject_;
		public int draw_;
		public bool refreshFlag_;
		public int errLine_;
		public bool debugWalkPointMode;
		public int moonMoveCount_;
		public Vector2D moonPos_;
		public int meetingProduction_;
		public int readingProduction_;
		public int autoSaveCount_;
		public Counter blink;
		public bool monthMoveFlag_;
		public Counter clockMoveCount_;
		public static int[] TJump;
		public int saleRate_;
		public int subRate_;
		public int comicSaleAchieveValue_;
		public int comicSaleAchieveCount_;
		public int cursorPressCnt_;
		public bool forcusCameraFlag_;
		public Rectangle mapBBox;
		public Vector2D curAPos_;
		public int cursorInvisibleCount_;
		public int adjustExeNum_;
		public Vector2D adjustOrgPos_;
		public Vector2D adjustWorkPos_;
		public void DrawMeeting(Graphics g, int offset)
		{
			throw new NotImplementedException();
		}

		public void DrawReader(Graphics g, int offset)
		{
			throw new NotImplementedException();
		}

		public bool CheckDeliveryOK()
		{
			throw new NotImplementedException();
		}

		public void DrawField(Graphics g)
		{
			throw new NotImplementedException();
		}

		public void DrawAdjustWalkPoint(Graphics g)
		{
			throw new NotImplementedException();
		}

		public void _drawRescueCar(Graphics g)
		{
			throw new NotImplementedException();
		}

		public void GetLayoutMethod(Offscreen offscreen)
		{
			throw new NotImplementedException();
		}

		public void MoveInit(int house)
		{
			throw new NotImplementedException();
		}

		public void DeadLineExe(bool delivery)
		{
			throw new NotImplementedException();
		}

	}
}
