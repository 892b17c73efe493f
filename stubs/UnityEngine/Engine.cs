// Stand-in for the Unity engine's core (outside code, the host program): objects, components and
// MonoBehaviours with their lifecycle, coroutines, Time, Input, Application, Debug, PlayerPrefs and
// Resources. It renders nothing. The player (stubs/Player) drives it through Host, doing Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		public static void Destroy(Object obj)
		{
			DestroyImmediate(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed)
			{
				return;
			}
			obj.destroyed = true;
			if (obj is GameObject gameObject)
			{
				foreach (Component component in gameObject.components)
				{
					DestroyImmediate(component);
				}
			}
			else if (obj is MonoBehaviour behaviour)
			{
				Host.Call(behaviour, "OnDestroy");
				Host.behaviours.Remove(behaviour);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1.0f, 1.0f, 1.0f);

		public Transform parent
		{
			get { return parentTransform; }
			set { parentTransform = value; }
		}

		public void SetParent(Transform parent)
		{
			parentTransform = parent;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.gameObjects.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T) AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component) Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				Host.behaviours.Add(behaviour);
				Host.Call(behaviour, "Awake");
				Host.Call(behaviour, "OnEnable");
			}
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return null;
		}

		public static GameObject Find(string name)
		{
			return Host.gameObjects.Find(gameObject => gameObject && gameObject.name == name);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal float resumeTime;
		internal int frame;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = this };
			coroutine.stack.Push(routine);
			Host.coroutines.Add(coroutine);
			Host.Step(coroutine);
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			Host.coroutines.RemoveAll(coroutine => coroutine.owner == this);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get { return time; } }
		public static float realtimeSinceStartup { get { return time; } }
		public static double realtimeSinceStartupAsDouble { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode
	{
		None = 0,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		A = 97,
		X = 120,
		Keypad1 = 257,
		Keypad2 = 258,
		Keypad3 = 259,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static readonly bool[] mouseHeld = new bool[3];
		internal static readonly bool[] mouseDown = new bool[3];
		internal static readonly bool[] mouseUp = new bool[3];
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }
		public static bool backButtonLeavesApp { get; set; }
		public static bool touchPressureSupported { get { return false; } }
		public static bool touchSupported { get { return false; } }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }

		public static bool GetMouseButton(int button)
		{
			return mouseHeld[button];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return mouseDown[button];
		}

		public static bool GetMouseButtonUp(int button)
		{
			return mouseUp[button];
		}

		// A key is held for the one frame it is pressed on.
		public static bool GetKey(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return false;
		}
	}

	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
	}

	public enum SystemLanguage
	{
		Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian,
		Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish,
		Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
		Hungarian = Hugarian,
	}

	public static class Application
	{
		public static string dataPath { get { return Host.DataPath; } }
		public static string persistentDataPath { get { return Host.PersistentDataPath; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void ExternalEval(string script)
		{
		}

		public static void Quit()
		{
			Host.QuitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Out.WriteLine(message);
		}

		public static void LogFormat(string format, params object[] args)
		{
			Log(string.Format(format, args));
		}

		public static void LogWarning(object message)
		{
			Log("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Log("Error: " + message);
		}
	}

	// The game keeps no preferences here: only Save is called.
	public static class PlayerPrefs
	{
		public static void Save()
		{
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		public TextAsset(byte[] bytes)
		{
			this.bytes = bytes;
		}
	}

	// Reads the files that ship in the game's Resources folder: "Trains/default" is Resources/Trains/default.*.
	public static class Resources
	{
		public static Object Load(string path)
		{
			string folder = Path.Combine(Host.DataPath, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(folder))
			{
				return null;
			}
			foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path))
				{
					return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
				}
			}
			return null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}

		public static void UnloadUnusedAssets()
		{
		}
	}

	// Not part of Unity: the player's hooks into this stand-in engine.
	public static class Host
	{
		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static string DataPath = AppContext.BaseDirectory;
		public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "program-data");
		public static bool QuitRequested;

		public static void SetMouse(float x, float y, bool? pressed)
		{
			Input.mousePosition = new Vector3(x, y, 0.0f);
			if (pressed.HasValue && pressed.Value != Input.mouseHeld[0])
			{
				Input.mouseHeld[0] = pressed.Value;
				(pressed.Value ? Input.mouseDown : Input.mouseUp)[0] = true;
			}
		}

		public static void PressKey(KeyCode key)
		{
			Input.keysDown.Add(key);
		}

		// The player types the text into the open on-screen keyboard and is done with it.
		public static void TypeOnKeyboard(string text)
		{
			TouchScreenKeyboard.Type(text);
		}

		// One frame: time moves on by deltaTime, then FixedUpdate, Update, the coroutines and LateUpdate run.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.realtimeSinceStartupAsDouble += deltaTime;
			Time.frameCount++;
			foreach (MonoBehaviour behaviour in Live())
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (string message in new[] { "FixedUpdate", "Update" })
			{
				foreach (MonoBehaviour behaviour in Live())
				{
					Call(behaviour, message);
				}
			}
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (Time.time >= coroutine.resumeTime && coroutine.frame < Time.frameCount)
				{
					Step(coroutine);
				}
			}
			foreach (MonoBehaviour behaviour in Live())
			{
				Call(behaviour, "LateUpdate");
			}
			Array.Clear(Input.mouseDown, 0, 3);
			Array.Clear(Input.mouseUp, 0, 3);
			Input.keysDown.Clear();
		}

		public static void Shutdown()
		{
			foreach (MonoBehaviour behaviour in Live())
			{
				Call(behaviour, "OnApplicationQuit");
			}
		}

		private static List<MonoBehaviour> Live()
		{
			return behaviours.FindAll(behaviour => behaviour && behaviour.enabled && behaviour.gameObject.activeSelf);
		}

		internal static void Call(MonoBehaviour behaviour, string message)
		{
			Type type = behaviour.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[(type, message)] = method;
			}
			method?.Invoke(behaviour, null);
		}

		internal static void Step(Coroutine coroutine)
		{
			coroutine.frame = Time.frameCount;
			while (coroutine.stack.Count > 0)
			{
				IEnumerator routine = coroutine.stack.Peek();
				if (!routine.MoveNext())
				{
					coroutine.stack.Pop();
					continue;
				}
				if (routine.Current is IEnumerator nested)
				{
					coroutine.stack.Push(nested);
					continue;
				}
				if (routine.Current is WaitForSeconds wait)
				{
					coroutine.resumeTime = Time.time + wait.seconds;
				}
				return;
			}
			coroutines.Remove(coroutine);
		}
	}
}
