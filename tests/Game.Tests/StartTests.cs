/*
 * Runs the mainClass start-up twice against a fresh save folder. The first run, with ROAD_SETTING
 * 2, reaches GameScene with a new game on road 2, which is then saved. The second run loads that
 * save into a new AppData, so the road 0 setting has no effect. finally clears ROAD_SETTING so
 * later tests do not inherit it.
 */
using System;
using System.IO;
using form;
using main;
using Xunit;

namespace Game.Tests
{
	[Collection("game")]
	public class StartTests
	{
		[Fact]
		public void TheStartMakesANewGameOnTheRoadAndASecondStartLoadsTheSave()
		{
			Environment.SetEnvironmentVariable("GAME_SAVE_DIR", Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N")));
			Environment.SetEnvironmentVariable(mainClass.ROAD_SETTING, "2");
			try
			{
				mainClass first = new mainClass();
				first.Start();
				first.Update();
				Assert.IsType<GameScene>(mainClass.form_);
				AppData ap = AppData.GetInstance();
				Assert.Equal(2, ap.player.myRoad_);
				ap.player.haveMoney = 4321;
				ap.SaveGameData();

				Environment.SetEnvironmentVariable(mainClass.ROAD_SETTING, "0");
				new mainClass().Start();
				Assert.NotSame(ap, AppData.GetInstance());
				Assert.Equal(2, AppData.GetInstance().player.myRoad_);
				Assert.Equal(4321, AppData.GetInstance().player.haveMoney);
			}
			finally
			{
				Environment.SetEnvironmentVariable(mainClass.ROAD_SETTING, null);
			}
		}
	}
}
