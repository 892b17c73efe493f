using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;

// The program as the player runs it, started once per test process (its singletons live once): Main on an empty
// data folder, so the first run plays the tutorial (its first screen is kept for StartTests). Tests then take it where
// they need it the program's own ways (Main.StartMenu, Main.StartGame) and drive it by the mouse and keys, reading the
// screen as the player's `show` does.
static class TestProgram
{
	private const float FrameStep = 1.0f / 60.0f;

	// Before any test: the data folder (Application.persistentDataPath) is a fresh one.
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void UseFreshDataFolder()
	{
		Host.PersistentDataPath = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Host.PersistentDataPath);
	}

	// The program's log (Debug.Log writes to the standard output), since the last AtHome or StartLondon.
	public static readonly StringWriter Log = new StringWriter();

	// The labels on the first run's screen once the tutorial's tips show, and the log until then.
	public static List<string> FirstScreen { get; private set; }
	public static string FirstLog { get; private set; }

	private static void Start()
	{
		if (Main.Instance != null)
		{
			return;
		}
		Console.SetOut(Log);
		new GameObject("Main").AddComponent<Main>();
		for (int frame = 0; frame < 1200 && !Labels().Contains("Release on another\\nstation to build the\\nline."); frame++)
		{
			Run(1);
		}
		FirstScreen = Labels();
		FirstLog = Log.ToString();
	}

	// The menu's Home screen, reached the player's way: a game is left through its pause screen's exit to the menu
	// (Escape, then X), which opens the city screen; Escape goes back towards Home.
	public static void AtHome()
	{
		Start();
		if (Main.Instance.IsInGame)
		{
			Press(KeyCode.Escape, 90);
			Press(KeyCode.X, 300);
		}
		for (int i = 0; i < 4 && !Labels().Contains("Daily Challenge"); i++)
		{
			Back();
		}
		Log.GetStringBuilder().Clear();
	}

	// A London game, as the city screen's Play starts one from the menu (Menu.StartGame with the transitions skipped).
	public static Game StartLondon()
	{
		AtHome();
		City city = new City(CityDatabase.Instance["london"], null, 0, false, true);
		Game game = new Game(Profile.Instance.GameMode, null, city, null, false);
		Main.Instance.StartGame(game);
		Run(10);
		Log.GetStringBuilder().Clear();
		return game;
	}

	public static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Host.Frame(FrameStep);
		}
	}

	// The visible labels' texts, as `show` lists them.
	public static List<string> Labels()
	{
		return Futile.DescribeLabels().ConvertAll(line => line.Split(' ', 3)[2]);
	}

	// Where a node sits on the screen, in the player's pixels (as `show` reports labels; Main sets the origin at the centre).
	public static Vector2 OnScreen(FNode node, Vector2 local = default)
	{
		Vector2 global = node.LocalToGlobal(local);
		return new Vector2(global.x * Futile.displayScale + 0.5f * Futile.screen.pixelWidth,
			global.y * Futile.displayScale + 0.5f * Futile.screen.pixelHeight);
	}

	// The middle of the visible label with this text, on the screen (where the player would click it).
	public static Vector2 Label(string text, FContainer within = null)
	{
		foreach (FContainer root in within != null ? new[] { within } : new FContainer[] { Main.Instance.Scene.CityStage, Main.Instance.Scene.OverlayStage })
		{
			FLabel label = FindLabel(root, text);
			if (label != null)
			{
				return OnScreen(label, label.textRect.center);
			}
		}
		throw new Xunit.Sdk.XunitException("No label \"" + text + "\" on the screen: " + string.Join(" | ", Futile.DescribeLabels()));
	}

	private static FLabel FindLabel(FContainer container, string text)
	{
		for (int i = 0; i < container.GetChildCount(); i++)
		{
			FNode node = container.GetChildAt(i);
			if (!node.isVisible || node.alpha <= 0)
			{
				continue;
			}
			FLabel found = node is FLabel label && label.GetText() == text ? label : node is FContainer inner ? FindLabel(inner, text) : null;
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	public static T Child<T>(FContainer container, Predicate<T> match) where T : FNode
	{
		for (int i = 0; i < container.GetChildCount(); i++)
		{
			if (container.GetChildAt(i) is T node && match(node))
			{
				return node;
			}
			if (container.GetChildAt(i) is FContainer inner && Child(inner, match) is T found)
			{
				return found;
			}
		}
		return null;
	}

	// The mouse pressed at the first point on the screen, moved through the others in steps and let go at the last.
	public static void Drag(Vector2[] points, int steps = 10)
	{
		Vector2 a = points[0];
		Host.SetMouse(a.x, a.y, true);
		Run(2);
		for (int k = 1; k < points.Length; k++)
		{
			for (int i = 1; i <= steps; i++)
			{
				Vector2 p = a + (points[k] - a) * ((float)i / steps);
				Host.SetMouse(p.x, p.y, null);
				Run(1);
			}
			a = points[k];
		}
		Host.SetMouse(a.x, a.y, false);
		Run(2);
	}

	// Presses and releases the mouse on the label showing the text, then lets the screen's transition run.
	public static void Click(string text, int framesAfter = 150)
	{
		ClickAt(Label(text), framesAfter);
	}

	public static void ClickAt(Vector2 at, int framesAfter = 150)
	{
		Host.SetMouse(at.x, at.y, true);
		Run(2);
		Host.SetMouse(at.x, at.y, false);
		Run(framesAfter);
	}

	public static void Press(KeyCode key, int framesAfter = 150)
	{
		Host.PressKey(key);
		Run(framesAfter);
	}

	public static void Back()
	{
		Press(KeyCode.Escape);
	}

	// The program started once more, as the player starts it again on this data folder (a copy, for the program of the
	// other tests keeps the folder), for what can't be undone within one run such as quitting. It runs in an assembly load
	// context of its own, so that its singletons (Main, Futile, the databases, the engine's Host) are its own.
	public sealed class Again
	{
		private readonly Type host;
		private readonly Type futile;

		public Again()
		{
			AssemblyLoadContext context = new Context();
			Assembly stubs = context.LoadFromAssemblyName(new AssemblyName("Stubs"));
			host = stubs.GetType("UnityEngine.Host");
			futile = stubs.GetType("Futile");
			string data = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(data);
			foreach (string file in Directory.GetFiles(Host.PersistentDataPath))
			{
				File.Copy(file, Path.Combine(data, Path.GetFileName(file)));
			}
			host.GetField("PersistentDataPath").SetValue(null, data);
			object main = Activator.CreateInstance(stubs.GetType("UnityEngine.GameObject"), "Main");
			main.GetType().GetMethod("AddComponent", new[] { typeof(Type) })
				.Invoke(main, new object[] { context.LoadFromAssemblyName(new AssemblyName("Game")).GetType("Main") });
		}

		public bool QuitRequested
		{
			get { return (bool) host.GetField("QuitRequested").GetValue(null); }
		}

		public void Run(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				host.GetMethod("Frame").Invoke(null, new object[] { FrameStep });
			}
		}

		// The window's size as this start opened it.
		public (int, int) ScreenSize
		{
			get
			{
				Type screen = host.Assembly.GetType("UnityEngine.Screen");
				return ((int) screen.GetProperty("width").GetValue(null), (int) screen.GetProperty("height").GetValue(null));
			}
		}

		public List<string> Labels()
		{
			return ((List<string>) futile.GetMethod("DescribeLabels").Invoke(null, null)).ConvertAll(line => line.Split(' ', 3)[2]);
		}

		// Once the label shows, the mouse presses and releases where the program of the other tests shows it.
		public void ClickAt(string label, Vector2 at, int framesAfter = 150)
		{
			for (int frame = 0; frame < 1200 && !Labels().Contains(label); frame++)
			{
				Run(1);
			}
			MethodInfo setMouse = host.GetMethod("SetMouse");
			setMouse.Invoke(null, new object[] { at.x, at.y, true });
			Run(2);
			setMouse.Invoke(null, new object[] { at.x, at.y, false });
			Run(framesAfter);
		}

		// The game's assemblies and their libraries afresh from the tests' folder; the framework's are shared.
		private sealed class Context : AssemblyLoadContext
		{
			protected override Assembly Load(AssemblyName name)
			{
				string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
				return File.Exists(path) && name.Name != "Tests" ? LoadFromAssemblyPath(path) : null;
			}
		}
	}
}
