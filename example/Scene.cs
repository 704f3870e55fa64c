// The scene that the game's Inspector wired, built in code (engine scenes are not written); its art is blank
// placeholders named after their fields. Tiles stand 2.5 apart, at (2.5 x, 0, 2.5 y).
using System;
using System.Reflection;
using UnityEngine;

public static class Scene
{
	public static void Build()
	{
		Engine.Reset();
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraController>();

		GameObject board = Box("Board", new Vector3(0, -0.2f, 0), new Vector3(17.5f, 0.2f, 17.5f));
		GameObject[] tiles = new GameObject[49];
		for (int i = 0; i < 49; i++)
		{
			int x = i % 7 - 3, y = i / 7 - 3;
			tiles[i] = Box("Tile " + x + "," + y, new Vector3(2.5f * x, 0, 2.5f * y), new Vector3(2, 0.2f, 2));
			tiles[i].tag = "Tile";
			tiles[i].AddComponent<TileController>().position = new Vector2(x, y);
			GameObject light = Child(tiles[i], "TileLight");
			light.AddComponent<Light>();
			light.SetActive(false);
			Child(tiles[i], "particles").AddComponent<ParticleSystem>();
		}

		// A vertical wall: as thick as the gap between two tiles, as long as two tiles and the gap.
		GameObject wall = Box("Wall", Vector3.zero, new Vector3(0.5f, 1, 4.5f));
		wall.AddComponent<WallController>();
		wall.SetActive(false);

		GameObject red = Pawn("playerRed", GameController.playerOwner.PLAYER_1, "red", -12);
		GameObject blue = Pawn("playerBlue", GameController.playerOwner.PLAYER_2, "blue", 12);
		GameObject celebration = new GameObject("WinnerCelebration");
		celebration.AddComponent<WinnerCelebrationController>();
		celebration.AddComponent<AudioSource>();
		GameObject pianola = new GameObject("Pianola");
		pianola.AddComponent<PianolaController>();
		pianola.AddComponent<AudioSource>();

		GameObject gui = new GameObject("GuiController");
		GuiController guiController = gui.AddComponent<GuiController>();
		gui.AddComponent<AudioSource>();
		guiController.skin = new GUISkin();
		foreach (FieldInfo field in typeof(GuiController).GetFields())
		{
			if (field.FieldType == typeof(Texture) || field.FieldType == typeof(Font))
			{
				UnityEngine.Object art = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
				art.name = field.Name;
				field.SetValue(guiController, art);
			}
		}
		// As many walls as the HUD's row has room for: the i-th is drawn at x = 275 + 75 i, 50 wide.
		guiController.wallsRedPlayer = guiController.wallsBluePlayer = (Screen.width - 275 - 50) / 75;
		guiController.mainCamera = camera;
		guiController.winnerCelebration = celebration;
		guiController.pianola = pianola;

		GameController game = new GameObject("GameController").AddComponent<GameController>();
		guiController.gameController = game.gameObject;
		game.GuiController = gui;
		game.tiles = tiles;
		game.wallPrefab = wall;
		game.boardPrefab = board;
		game.playerRed = red;
		game.playerBlue = blue;
	}

	// A pawn waiting beside the board.
	static GameObject Pawn(string name, GameController.playerOwner owner, string color, float x)
	{
		GameObject pawn = Box(name, new Vector3(x, 1.1f, 0), new Vector3(1, 2, 1));
		pawn.tag = "Player";
		PlayerController player = pawn.AddComponent<PlayerController>();
		player.owner = owner;
		player.playerColor = color;
		pawn.AddComponent<AudioSource>();
		return pawn;
	}

	static GameObject Box(string name, Vector3 position, Vector3 size)
	{
		GameObject box = new GameObject(name);
		box.transform.position = position;
		box.AddComponent<Collider>().size = size;
		return box;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}
