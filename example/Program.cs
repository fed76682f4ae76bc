using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The host: registers the game's scene as level 1, starts it, and runs the typed commands, a
/// frame being 1/60 s, with a status line after each.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Engine.scenes[1] = Scene.Build;
		Engine.Load(1);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (!Run(words))
			{
				Console.WriteLine("commands: wait N | left N | right N | tap X Y N | next");
				continue;
			}
			Console.WriteLine(Status());
		}
	}

	/// <summary>Runs one command; false for one it does not know.</summary>
	public static bool Run(string[] words)
	{
		int n;
		switch (words[0])
		{
			case "wait" when words.Length == 2 && int.TryParse(words[1], out n):
				Frames(n);
				return true;
			case "left" when words.Length == 2 && int.TryParse(words[1], out n):
			case "right" when words.Length == 2 && int.TryParse(words[1], out n):
				KeyCode key = words[0] == "left" ? KeyCode.LeftArrow : KeyCode.RightArrow;
				Input.keys.Add(key);
				Frames(n);
				Input.keys.Remove(key);
				return true;
			case "tap" when words.Length == 4 && int.TryParse(words[3], out n):
				Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				Input.mouseButton = true;
				Frames(n);
				Input.mouseButton = false;
				return true;
			case "next" when words.Length == 1:
				UIButton button = Object.FindObjectsOfType<UIButton>().FirstOrDefault();
				if (button != null) button.OnClick();
				// The level loads at the end of a frame, and starts in the next one.
				Frames(2);
				return true;
		}
		return false;
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Frame();
	}

	public static string Status()
	{
		Player player = Object.FindObjectsOfType<Player>()[0];
		string state = NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss ? "lost" : player.LabelWin.activeSelf ? "won" : "playing";
		return string.Format("level {0} score {1} HP {2} x {3:F1} z {4:F1} segments {5} enemies {6} helicopter {7} {8}",
			player.labellvl.text, player.labelscore.text, player.PlayerHp, player.transform.position.x, player.transform.position.z,
			player.GetComponent<TerrGenerator>().CountCreate, Object.FindObjectsOfType<EnemyShoot>().Length,
			Object.FindObjectsOfType<FlyEmptyShoot>().Length, state);
	}
}
