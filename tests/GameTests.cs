// Each job of the game, played through the example's scene and the stand-in's frames, as a user types it.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Every line Engine.report sends, repeats included; Program's console printer drops a line
	/// equal to the one before, this list does not.
	/// </summary>
	readonly List<string> heard = new List<string>();

	/// <summary>
	/// xUnit builds a new instance for each test, so this constructor gives every test a freshly
	/// built scene. Engine and Input are static and shared, which is why the assembly turns off
	/// parallel tests.
	/// </summary>
	public GameTests()
	{
		Scene.Build();
		Engine.report = heard.Add;
		// One empty command runs a frame and up to 60 more, so each test starts with the first
		// screen already drawn in Engine.drawn.
		Program.Run("");
	}

	[Fact]
	public void MainMenuShowsTitleAndButtonsWithMusicWhileTheCameraTurns()
	{
		// Read before the 61 frames of the empty command, so a larger z afterwards shows the turn
		// went on.
		float turn = Camera.main.transform.rotation.z;
		Run("");
		Assert.True(Drawn("texture texTitle") && Drawn("button \"New game\"") && Drawn("button \"Exit\""));
		Assert.Contains("sound: Pianola plays", heard);
		Assert.True(Camera.main.transform.rotation.z > turn);
	}

	/// <summary>
	/// Click pixels count from the top-left corner, like the GUI's Rects. Program turns 474 into
	/// 768 - 474 = 294 from the bottom, and GUI turns it back before testing the Rect.
	/// </summary>
	[Theory]
	[InlineData("click 512 474")]
	[InlineData("key Escape")]
	public void ExitButtonAndEscapeEndTheProgram(string command)
	{
		Assert.False(Engine.quit);
		Run(command);
		// Program.Run stops its waiting frames as soon as Engine.quit is set.
		Assert.True(Engine.quit);
	}

	[Fact]
	public void NewGameShowsTheNicknameScreenWithAClick()
	{
		Run("click 512 409");
		Assert.True(Drawn("label \"Red player nickname\"") && Drawn("field \"Player\"") && Drawn("field \"Player 2\"") && Drawn("button \"START\""));
		Assert.Contains("sound: GuiController plays", heard);
	}

	[Fact]
	public void StartFliesTheCameraAndShowsTheHud()
	{
		StartGame();
		// Exact equality holds because a tween's last step writes its end value, not an
		// interpolated one.
		Assert.Equal(new Vector3(0, 13, -30), Camera.main.transform.position);
		Assert.Equal(Quaternion.Euler(new Vector3(30, 0, 0)), Camera.main.transform.rotation);
		Assert.True(Drawn("label \"Ann\"") && Drawn("label \"Bob\"") && Drawn("texture texRedPlayer [0,0"));
		// 9 = (1024 - 275 - 50) / 75 = 699 / 75 in integer division, the count Scene.Build gives
		// each player.
		Assert.Equal(9, RedWallsInHud());
	}

	[Fact]
	public void CCyclesTheCameraThroughFiveViewsOnceTheGameHasStarted()
	{
		Run("key C");
		Assert.NotEqual(Quaternion.Euler(new Vector3(30, 0, 0)), Camera.main.transform.rotation);
		StartGame();
		Run("key C");
		Assert.Equal(new Vector3(30, 13, 0), Camera.main.transform.position);
		// The fourth press reaches the view from straight above, and the fifth returns to the
		// start view, so five views in all.
		Run("key C", "key C", "key C");
		Assert.Equal(new Vector3(0, 45, 0), Camera.main.transform.position);
		Run("key C");
		Assert.Equal(new Vector3(0, 13, -30), Camera.main.transform.position);
	}

	[Fact]
	public void PlayerControllerSaysItsColour()
	{
		Assert.Equal("I'm red", Find("playerRed").GetComponent<PlayerController>().whoAreYou());
	}

	[Fact]
	public void EachPlayerPlacesThePawnOnALitTileOfTheOwnEdge()
	{
		StartAndLookDown();
		// Lit lists tiles in scene order: y ascending, then x ascending within a row.
		Assert.Equal("-3,-3 -3,-2 -3,-1 -3,0 -3,1 -3,2 -3,3", Lit());
		Click(0, 0);
		Assert.False(Find("playerRed").activeSelf);
		Click(-3, 0);
		Assert.Equal(new Vector2(-3, 0), Find("playerRed").GetComponent<PlayerController>().position);
		Assert.Equal("3,-3 3,-2 3,-1 3,0 3,1 3,2 3,3", Lit());
		Click(3, 1);
		Assert.True(Find("playerBlue").activeSelf && Lit() == "");
	}

	[Fact]
	public void APawnClickedLightsItsMovesAndGlidesToTheLitTileClicked()
	{
		StartAndLookDown();
		Click(-3, 0);
		Click(3, 0);
		// Red is to move, so clicking blue lights nothing.
		Click(3, 0);
		Assert.Equal("", Lit());
		Click(-3, 0);
		// Only three moves are lit, because (-4, 0) is off the board.
		Assert.Equal("-3,-1 -2,0 -3,1", Lit());
		Click(-3, 0);
		Assert.Equal("", Lit());
		Move(-3, 0, -2, 0);
		// 2.5 × -2 = -5 on x; the height 1.1 is the one Scene gave the pawn.
		Assert.Equal(new Vector3(-5, 1.1f, 0), Find("playerRed").transform.position);
		Assert.Contains("sound: playerRed plays", heard);
		Assert.True(Drawn("texture texBluePlayer"));
	}

	[Fact]
	public void APawnNextToTheOtherLightsTheOthersFreeNeighbours()
	{
		StartAndLookDown();
		PlaceAndApproach();
		Click(1, 0);
		// Blue's own free neighbours, plus the three free neighbours of red at (0, 0).
		Assert.Equal("0,-1 1,-1 -1,0 2,0 0,1 1,1", Lit());
	}

	[Fact]
	public void PlacedWallsBlockMovesAndCostAWall()
	{
		StartAndLookDown();
		Click(-3, 0);
		Click(3, 0);
		Run("key Tab");
		Click(-3, 0);
		// A second Tab before any placing click leaves no wall active.
		Run("key Tab");
		Assert.Empty(Walls());
		Run("key Tab");
		Click(-3, 0, "point", 8);
		// 8 px right of the centre of tile -3 puts the wall midway to tile -2: 2.5 × -3 + 1.25 =
		// -6.25.
		Assert.Equal(-6.25f, Walls()[0].transform.position.x);
		Click(-3, 0, "click", 8);
		Assert.Equal(8, RedWallsInHud());
		Assert.True(Drawn("texture texBluePlayer"));
		Run("key Tab");
		Click(3, 0);
		Assert.Equal(2, Walls().Count);
		Click(-3, 0, "rclick", 0, 8);
		Click(-3, 0, "click", 0, 8);
		Assert.Equal(WallController.directions.HORIZONTAL, Walls()[1].direction);
		Click(-3, 0);
		// (-2, 0) is cut off by the vertical wall, and (-3, -1) by the horizontal one.
		Assert.Equal("-3,1", Lit());
	}

	[Fact]
	public void TabDoesNothingWithNoWallsLeft()
	{
		StartAndLookDown();
		Find("GuiController").GetComponent<GuiController>().wallsRedPlayer = 0;
		Run("key Tab");
		Assert.Empty(Walls());
	}

	[Fact]
	public void APawnOnTheFarColumnWins()
	{
		StartAndLookDown();
		PlaceAndApproach();
		Move(1, 0, -1, 0);
		Move(0, 0, 1, 0);
		Move(-1, 0, -2, 0);
		Move(1, 0, 2, 0);
		// Blue reaches column -3, the edge red started on; Bob is blue's nickname.
		Move(-2, 0, -3, 0);
		Assert.True(Drawn("label \"Bob WINS\"") && Drawn("label \"Game Over\""));
		Assert.Contains("sound: WinnerCelebration plays", heard);
		Assert.Contains("sound: Pianola stops", heard);
	}

	[Fact]
	public void WallsFromTheTopRowAndTheRightColumnAreSetOnTheirOwnTiles()
	{
		StartAndLookDown();
		Run("key Tab");
		Click(0, 3, "point");
		Click(0, 3);
		Assert.Equal(new Vector2(3, 5), Walls()[0].position);
		Run("key Tab");
		Click(3, 0, "rclick");
		Click(3, 0);
		// Any reported line starting with "exception" fails the test.
		Assert.DoesNotContain(heard, line => line.StartsWith("exception"));
		Assert.True(Tile(0, 3).xWallUp && Tile(0, 2).xWallUp && Tile(1, 3).xWallDown && Tile(1, 2).xWallDown);
		Assert.True(Tile(2, -1).yWallUp && Tile(3, -1).yWallUp && Tile(2, 0).yWallDown && Tile(3, 0).yWallDown);
	}

	[Fact]
	public void WallsCollideOnlyOnTheirOwnLine()
	{
		StartAndLookDown();
		Run("key Tab");
		Click(-3, 0, "point", 8);
		Click(-3, 0, "click", 8);
		Run("key Tab");
		// The new wall does not take the spot where the first one stands.
		Assert.NotEqual(-6.25f, Walls()[1].transform.position.x);
		Click(-2, 1, "point", 8);
		Assert.Equal(-3.75f, Walls()[1].transform.position.x);
		Click(-3, 1, "point", 8);
		Click(-3, 1, "click", 8);
		Assert.Equal(new Vector2(1, 4), Walls()[1].position);
	}

	static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Program.Run(command);
	}

	static bool Drawn(string what)
	{
		// Matches by prefix, so a Rect can be given in part or left out.
		return Engine.drawn.Exists(drawn => drawn.StartsWith(what));
	}

	static GameObject Find(string name)
	{
		// First object with that name, or null when there is none.
		return Engine.scene.Find(gameObject => gameObject.name == name);
	}

	static void StartGame()
	{
		// New game, red field, Ann, blue field, Bob, START: pixels of the nickname screen's
		// controls.
		Run("click 512 409", "click 512 419", "type Ann", "click 512 519", "type Bob", "click 512 574");
	}

	// From straight above, tile (x, y) is at pixel (512 + 37 x, 384 - 37 y); dx and dy point off its centre.
	static void StartAndLookDown()
	{
		StartGame();
		Run("key C", "key C", "key C", "key C");
	}

	static void Click(int x, int y, string command = "click", int dx = 0, int dy = 0)
	{
		// From (0, 45, 0) with a 60-degree view, 384 / (45 × tan 30°) ≈ 14.8 px per unit. Times
		// 2.5, that is about 37 px per tile.
		Program.Run(command + " " + (512 + 37 * x + dx) + " " + (384 - 37 * y + dy));
	}

	static void Move(int fromX, int fromY, int toX, int toY)
	{
		Click(fromX, fromY);
		Click(toX, toY);
	}

	static string Lit()
	{
		List<string> lit = new List<string>();
		foreach (GameObject gameObject in Engine.scene)
		{
			TileController tile = gameObject.GetComponent<TileController>();
			if (tile != null && tile.illuminated)
				lit.Add(tile.position.x + "," + tile.position.y);
		}
		return string.Join(" ", lit);
	}

	static TileController Tile(int x, int y)
	{
		return Find("Tile " + x + "," + y).GetComponent<TileController>();
	}

	static List<WallController> Walls()
	{
		List<WallController> walls = new List<WallController>();
		foreach (GameObject gameObject in Engine.scene)
			if (gameObject.activeSelf && gameObject.GetComponent<WallController>() != null)
				walls.Add(gameObject.GetComponent<WallController>());
		return walls;
	}

	static int RedWallsInHud()
	{
		// Counts draws at y 36 that are 50 × 20, the row of wall icons taken as red's.
		return Engine.drawn.FindAll(drawn => drawn.EndsWith(",36 50x20]")).Count;
	}

	// Red (0, 0) and blue (1, 0), side by side, blue to move.
	static void PlaceAndApproach()
	{
		Click(-3, 0);
		Click(3, 0);
		Move(-3, 0, -2, 0);
		Move(3, 0, 2, 0);
		Move(-2, 0, -1, 0);
		Move(2, 0, 1, 0);
		// Red ends at (0, 0) and blue at (1, 0).
		Move(-1, 0, 0, 0);
	}
}
