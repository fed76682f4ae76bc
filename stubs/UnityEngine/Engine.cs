// Stand-in for the Unity engine's player loop and services (UnityEngine): scenes, the frame's
// messages and coroutines, time, input, screen, PlayerPrefs, Resources, Application, and the
// device and renderer calls, which only make themselves seen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The engine's side of the host: it builds the scenes that the host registers and
	/// runs them frame by frame.</summary>
	public static class Engine
	{
		/// <summary>The scenes by build index, as the host builds them.</summary>
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		internal static bool loading;
		internal static int levelToLoad = -1;
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		/// <summary>Drops the running scene, builds scene i, then wakes every object in it.</summary>
		public static void Load(int i)
		{
			foreach (GameObject go in objects.ToArray()) Kill(go);
			objects = new List<GameObject>();
			doomed.Clear();
			loading = true;
			scenes[i]();
			loading = false;
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Wake(go);
		}

		/// <summary>Keeps a template and its children out of the running scene: only its clones run.</summary>
		public static void Prefab(GameObject template) { template.isPrefab = true; }

		/// <summary>Calls Awake once on every behaviour of an active object in the tree.</summary>
		internal static void Wake(GameObject go)
		{
			if (loading || !go.activeInHierarchy || !objects.Contains(go)) return;
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
				if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
		}

		public static void Frame()
		{
			Time.deltaTime = Time.step * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			List<Behaviour> all = Active<Behaviour>();
			foreach (Behaviour b in all) if (Live(b) && b.awoken && !b.started) { b.started = true; Send(b, "Start"); }
			foreach (Behaviour b in all) if (Live(b) && b.started) Send(b, "Update");
			foreach (MonoBehaviour b in Active<Behaviour>().OfType<MonoBehaviour>()) if (!b.destroyed && b.gameObject.activeInHierarchy) b.RunCoroutines();
			if (Time.deltaTime > 0)
			{
				foreach (Behaviour b in Active<Behaviour>()) if (Live(b) && b.started) Send(b, "FixedUpdate");
				Physics.Simulate(Time.deltaTime);
			}
			foreach (Behaviour b in Active<Behaviour>()) if (Live(b) && b.started) Send(b, "OnGUI");
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (d.Value <= Time.time) { doomed.Remove(d); Kill(d.Key); }
			if (levelToLoad >= 0) { int i = levelToLoad; levelToLoad = -1; Load(i); }
		}

		static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			obj.destroyed = true;
			Component component = obj as Component;
			if (component != null) { component.gameObject.components.Remove(component); return; }
			GameObject go = (GameObject)obj;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
			go.transform.Attach(null);
			objects.Remove(go);
		}

		/// <summary>Calls the behaviour's method of that name, private ones too, as Unity's messages do;
		/// an exception is logged and the frame goes on.</summary>
		internal static void Send(Behaviour b, string message, object argument = null)
		{
			string key = b.GetType().FullName + "." + message;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
				messages[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null || b.destroyed) return;
			try { method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { argument }); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
		}

		internal static void SendToAll(GameObject go, string message, object argument)
		{
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray()) Send(b, message, argument);
		}

		internal static List<T> Active<T>() where T : Component
		{
			return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToList();
		}
	}

	public static class Time
	{
		/// <summary>One frame of the host's loop, in unscaled seconds.</summary>
		public const float step = 1 / 60f;
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		/// <summary>Scaled seconds since the program started.</summary>
		public static float time { get; internal set; }
	}

	public enum KeyCode { LeftArrow, RightArrow }

	/// <summary>Keys, the mouse button (a touch) and its position, as the host sets them.</summary>
	public static class Input
	{
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool mouseButton;
		public static Vector3 mousePosition;
		static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
		static bool lastMouseButton;

		public static bool anyKeyDown { get; private set; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }

		internal static void NextFrame()
		{
			anyKeyDown = keys.Any(k => !lastKeys.Contains(k)) || (mouseButton && !lastMouseButton);
			lastKeys = new HashSet<KeyCode>(keys);
			lastMouseButton = mouseButton;
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	/// <summary>Ints kept in a file, so that a new run of the program goes on from them.</summary>
	public static class PlayerPrefs
	{
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> ints;

		public static string path
		{
			get { return file; }
			set { file = value; ints = null; }
		}

		static Dictionary<string, int> Ints
		{
			get
			{
				if (ints == null)
					ints = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				return ints;
			}
		}

		public static int GetInt(string key)
		{
			int value;
			return Ints.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			int old;
			if (Ints.TryGetValue(key, out old) && old == value) return;
			Ints[key] = value;
			Save();
		}

		public static void DeleteKey(string key)
		{
			if (Ints.Remove(key)) Save();
		}

		static void Save() { File.WriteAllLines(file, Ints.Select(p => p.Key + "=" + p.Value)); }
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public static class Application
	{
		/// <summary>The device's language, as the host sets it.</summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;

		/// <summary>At the end of this frame the running scene is dropped and scene i is built.</summary>
		public static void LoadLevel(int index) { Engine.levelToLoad = index; }
	}

	public class TextAsset : Object { public string text; }

	public class AudioClip : Object { }

	public class Texture2D : Object { public Texture2D(int width, int height) { } }

	/// <summary>Loads from the Resources folder shipped beside the game: a .wav as an AudioClip,
	/// another file as a TextAsset; null where there is none.</summary>
	public static class Resources
	{
		public static Object Load(string name)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, name + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			if (Path.GetExtension(file) == ".wav") return new AudioClip { name = name };
			return new TextAsset { name = name, text = File.ReadAllText(file) };
		}
	}

	/// <summary>Plays nothing: each clip played is recorded.</summary>
	public class AudioSource : Behaviour
	{
		public static readonly List<string> played = new List<string>();
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { played.Add(clip.name); }
	}

	/// <summary>The device's vibration, counted.</summary>
	public static class Handheld
	{
		public static int vibrations;
		public static void Vibrate() { vibrations++; }
	}

	/// <summary>Draws nothing: each texture drawn is recorded.</summary>
	public static class GUI
	{
		public static readonly List<Texture2D> drawn = new List<Texture2D>();
		public static void DrawTexture(Rect position, Texture2D image) { drawn.Add(image); }
	}

	public static class Debug
	{
		public static int raysDrawn;
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { raysDrawn++; }
	}

	public class MeshRenderer : Component { public bool enabled = true; }
}
