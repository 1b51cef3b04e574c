using Xunit;

namespace Game.Tests
{
	/** The game keeps singletons (AppData, Canvas, GameView): its tests run one at a time. */
	[CollectionDefinition("game", DisableParallelization = true)]
	public class GameCollection
	{
	}
}
