// The start: builds the scene, then plays the host's part. Each line of input is one frame with that input,
// followed by frames enough for the camera's flight and a pawn's glide to end; then it prints the screen.
using System;
using UnityEngine;

public static class Program
{
	static string lastReport;

	public static void Main()
	{
		Scene.Build();
		Engine.report = line =>
		{
			if (line != lastReport)
				Console.WriteLine(line);
			lastReport = line;
		};
		string command = "";
		do
		{
			Run(command);
			Show();
		}
		while (!Engine.quit && (command = Console.ReadLine()) != null);
		Console.WriteLine(Engine.quit ? "Application.Quit: the game has ended." : "End of input.");
	}

	// click X Y, rclick X Y, point X Y (pixels from the top-left corner), key NAME, type TEXT; an empty line only waits.
	public static void Run(string command)
	{
		lastReport = null;
		string[] words = command.Split(' ', 2);
		KeyCode key = KeyCode.None;
		int button = -1;
		string typed = null;
		switch (words[0])
		{
			case "click":
			case "rclick":
			case "point":
				string[] xy = words[1].Split(' ');
				Input.mousePosition = new Vector3(float.Parse(xy[0]), Screen.height - float.Parse(xy[1]), 0);
				button = words[0] == "click" ? 0 : words[0] == "rclick" ? 1 : -1;
				break;
			case "key":
				key = Enum.Parse<KeyCode>(words[1]);
				break;
			case "type":
				typed = words.Length > 1 ? words[1] : "";
				break;
			case "":
				break;
			default:
				Console.WriteLine("Commands: click X Y, rclick X Y, point X Y, key Tab|C|Escape, type TEXT");
				return;
		}
		Engine.Frame(key, button, typed);
		for (int i = 0; i < 60 && !Engine.quit; i++)
			Engine.Frame(KeyCode.None, -1, null);
	}

	// What the GUI drew in the last frame, the camera, the board (R and B pawns, * lit tiles, top row y = 3) and the walls.
	static void Show()
	{
		Transform camera = Camera.main.transform;
		Quaternion turn = camera.rotation;
		Console.WriteLine("camera at " + Format(camera.position.x, camera.position.y, camera.position.z) + ", turned " + Format(turn.x, turn.y, turn.z, turn.w));
		foreach (string drawn in Engine.drawn)
			Console.WriteLine("  " + drawn);
		char[,] board = new char[7, 7];
		foreach (GameObject gameObject in Engine.scene)
		{
			TileController tile = gameObject.GetComponent<TileController>();
			if (tile != null)
				board[(int)tile.position.x + 3, (int)tile.position.y + 3] = tile.illuminated ? '*' : '.';
			WallController wall = gameObject.GetComponent<WallController>();
			Vector3 at = gameObject.transform.position;
			if (wall != null && gameObject.activeSelf)
				Console.WriteLine("  wall " + wall.direction + " " + Format(wall.position.x, wall.position.y) + " at " + Format(at.x, at.y, at.z));
		}
		foreach (GameObject gameObject in Engine.scene)
		{
			PlayerController pawn = gameObject.GetComponent<PlayerController>();
			int x = (int)Math.Round(gameObject.transform.position.x / 2.5) + 3, y = (int)Math.Round(gameObject.transform.position.z / 2.5) + 3;
			if (pawn != null && gameObject.activeSelf && x >= 0 && x < 7 && y >= 0 && y < 7)
				board[x, y] = char.ToUpper(pawn.playerColor[0]);
		}
		for (int y = 6; y >= 0; y--)
		{
			string row = "  ";
			for (int x = 0; x < 7; x++)
				row += board[x, y] + " ";
			Console.WriteLine(row);
		}
	}

	static string Format(params float[] values)
	{
		string[] rounded = Array.ConvertAll(values, v => (Math.Round(v, 2) + 0).ToString());
		return "(" + string.Join(", ", rounded) + ")";
	}
}
