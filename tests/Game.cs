using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scene afresh, with its own PlayerPrefs file and a fixed seed.</summary>
public static class Game
{
	public static Player Start(string prefs = null)
	{
		PlayerPrefs.path = prefs ?? Path.GetTempFileName();
		Random.seed = 1;
		Input.keys.Clear();
		Input.mouseButton = false;
		AudioSource.played.Clear();
		GUI.drawn.Clear();
		Engine.scenes[1] = Scene.Build;
		Engine.Load(1);
		return Find<Player>();
	}

	public static T Find<T>() where T : Component { return Object.FindObjectsOfType<T>().FirstOrDefault(); }

	public static void Frames(int n) { Program.Frames(n); }

	/// <summary>Runs frames until the condition holds, at most n.</summary>
	public static bool Until(System.Func<bool> condition, int n = 3000)
	{
		for (int i = 0; i < n && !condition(); i++) Engine.Frame();
		return condition();
	}

	/// <summary>Builds only this road segment and this enemy ahead of the plane.</summary>
	public static void Only(int road, int enemy)
	{
		TerrGenerator terrain = Find<TerrGenerator>();
		terrain.TerrPrefab = Enumerable.Repeat(terrain.TerrPrefab[road], 6).ToArray();
		terrain.EnemyPrefab = new[] { terrain.EnemyPrefab[enemy] };
	}
}
