// Stand-in for the Unity player (the host program): it does Unity's part and no more. It finds the
// MonoBehaviour named Main in the game's assembly, creates a GameObject with it (Awake runs), then runs
// frames of a fixed step, applying each frame's scripted input, until the frames are done or the game quits.
//
// Usage: Player [--frames N] [--input FILE] [--data FOLDER]
//        Player --make-cities ROOT   (the editor's part: builds ROOT/cities/*.json into ROOT/src/Resources/Cities;
//                                     the game starts on the cities already there to draw the new ones' previews)
// Input file, one event a line ('#' starts a comment):
//   <frame> down|move|up <x> <y>   mouse button 0 and position, in screen pixels from the bottom left
//   <frame> key <KeyCode>          the key is pressed on that frame
//   <frame> show                   prints the text and screen position of each visible label
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Player
{
	private const float FrameStep = 1.0f / 60.0f;

	public static int Main(string[] args)
	{
		int frames = 600;
		string inputPath = null;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
				case "--frames": frames = int.Parse(args[i + 1]); break;
				case "--input": inputPath = args[i + 1]; break;
				case "--data": Host.PersistentDataPath = Path.GetFullPath(args[i + 1]); break;
				case "--make-cities": return MakeCities(Path.GetFullPath(args[i + 1]));
				default: Console.Error.WriteLine("Unknown option " + args[i]); return 2;
			}
		}
		Directory.CreateDirectory(Host.PersistentDataPath);

		Dictionary<int, List<string[]>> events = new Dictionary<int, List<string[]>>();
		if (inputPath != null)
		{
			foreach (string raw in File.ReadAllLines(inputPath))
			{
				string line = raw.Split('#')[0].Trim();
				if (line.Length == 0)
				{
					continue;
				}
				string[] words = line.Split((char[]) null, StringSplitOptions.RemoveEmptyEntries);
				int frame = int.Parse(words[0]);
				if (!events.ContainsKey(frame))
				{
					events[frame] = new List<string[]>();
				}
				events[frame].Add(words);
			}
		}

		Type main = System.Reflection.Assembly.Load("Game").GetType("Main");
		if (main == null || !typeof(MonoBehaviour).IsAssignableFrom(main))
		{
			Console.Out.WriteLine("Player: Main is not in the build yet; nothing to start.");
			return 0;
		}
		Console.Out.WriteLine("Player: starting Main.");
		new GameObject("Main").AddComponent(main);

		for (int frame = 1; frame <= frames && !Host.QuitRequested; frame++)
		{
			if (events.TryGetValue(frame, out List<string[]> frameEvents))
			{
				foreach (string[] words in frameEvents)
				{
					Apply(words);
				}
			}
			Host.Frame(FrameStep);
		}
		Host.Shutdown();
		Console.Out.WriteLine(Host.QuitRequested ? "Player: the game quit." : "Player: ran " + frames + " frames.");
		return 0;
	}

	// Each city source becomes the binary Resources file the game loads, written where the game's own writer puts it.
	// The game runs meanwhile (on a throwaway data folder), as in the editor: a city's preview is drawn by a live City.
	private static int MakeCities(string root)
	{
		Host.DataPath = Path.Combine(root, "src");
		Host.PersistentDataPath = Path.Combine(Path.GetTempPath(), "program-make-cities");
		new GameObject("Main").AddComponent<Main>();
		foreach (string source in Directory.GetFiles(Path.Combine(root, "cities"), "*.json"))
		{
			Console.Out.WriteLine("Player: made city " + CityDefinition.Build(source).Id);
		}
		return 0;
	}

	private static void Apply(string[] words)
	{
		switch (words[1])
		{
			case "down":
			case "move":
			case "up":
				bool? pressed = words[1] == "move" ? null : words[1] == "down";
				Host.SetMouse(float.Parse(words[2]), float.Parse(words[3]), pressed);
				break;
			case "key":
				Host.PressKey((KeyCode) Enum.Parse(typeof(KeyCode), words[2]));
				break;
			case "show":
				Console.Out.WriteLine("Player: show");
				foreach (string label in Futile.DescribeLabels())
				{
					Console.Out.WriteLine("  " + label);
				}
				break;
			default:
				throw new FormatException("Unknown input event: " + string.Join(" ", words));
		}
	}
}
