// Stand-in for Unity's engine (UnityEngine.dll): the frame loop, messages, serializer defaults, and
// the host API (Host) with which a program plays Unity's part: levels, frames, pointer, screen,
// pause and quit. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Routine
		{
			public IEnumerator m_Enumerator;
			public string m_strInvoke;
			public float m_fWakeTime;
			public Coroutine m_Coroutine = new Coroutine();
		}

		internal static bool s_bLoading;
		static Dictionary<(Type, string), MethodInfo> s_vMethods = new Dictionary<(Type, string), MethodInfo>();

		// Calls a message on a script by name at any visibility up its class chain, as Unity does.
		internal static bool Call(Component target, string methodName, object value)
		{
			Type type = target.GetType();
			MethodInfo method;
			if (!s_vMethods.TryGetValue((type, methodName), out method))
			{
				for (Type t = type; method == null && t != null && t != typeof(Component); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
				s_vMethods[(type, methodName)] = method;
			}
			if (method == null)
				return false;
			try
			{
				object result = method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { value });
				if (result is IEnumerator && target is MonoBehaviour)
					((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		// Awake and OnEnable for each script of an active object that has not woken yet; when the
		// object was reactivated, OnEnable for the scripts that woke before too.
		internal static void Activate(GameObject root, bool bReactivated)
		{
			if (s_bLoading || !root.activeInHierarchy)
				return;
			foreach (GameObject go in root.Tree().ToArray())
			{
				foreach (Component c in go.m_vComponents.ToArray())
				{
					if (!go.activeInHierarchy)
						break;
					bool bNew = !c.m_bAwoken;
					if (bNew)
					{
						c.m_bAwoken = true;
						Call(c, "Awake", null);
					}
					if ((bNew || bReactivated) && go.activeInHierarchy && c.isEnabled && !c.m_bDestroyed)
						Call(c, "OnEnable", null);
				}
			}
		}

		internal static void Resume(Component owner, Routine r)
		{
			if (r.m_strInvoke != null)
			{
				owner.m_vRoutines.Remove(r);
				Call(owner, r.m_strInvoke, null);
				return;
			}
			if (!r.m_Enumerator.MoveNext())
			{
				owner.m_vRoutines.Remove(r);
				return;
			}
			// Any yielded value other than WaitForSeconds, a Coroutine included, only waits until
			// the next frame here, whereas Unity waits for a yielded coroutine to finish.
			WaitForSeconds wait = r.m_Enumerator.Current as WaitForSeconds;
			r.m_fWakeTime = Time.time + (wait != null ? wait.m_fSeconds : 0.001f);
		}

		static List<Component> Live()
		{
			return GameObject.s_vObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.m_vComponents).ToList();
		}

		internal static void Frame(float dt)
		{
			Time.deltaTime = dt;
			Time.time += dt;
			foreach (Component c in Live().Where(c => c.isEnabled && !c.m_bStarted).ToList())
			{
				c.m_bStarted = true;
				Call(c, "Start", null);
			}
			Each("Update");
			foreach (Component c in Live())
				foreach (Routine r in c.m_vRoutines.ToArray())
					if (c.m_vRoutines.Contains(r) && r.m_fWakeTime <= Time.time + 0.0001f && c.gameObject.activeInHierarchy)
						Resume(c, r);
			Each("LateUpdate");
			Input.s_bDown = Input.s_bUp = false;
			if (Host.s_nPendingLevel >= 0)
				Host.LoadLevel(Host.s_nPendingLevel);
		}

		internal static void Each(string methodName, object value = null)
		{
			foreach (Component c in Live())
				if (c.isEnabled && c.gameObject.activeInHierarchy && !c.m_bDestroyed && (c.m_bStarted || value != null))
					Call(c, methodName, value);
		}

		// What Unity's serializer leaves in a script's fields: instances of [Serializable] classes,
		// empty arrays and strings, empty curves.
		internal static void SetSerializedDefaults(object target, int depth)
		{
			if (depth > 7)
				return;
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type t = f.FieldType;
				object v = f.GetValue(target);
				if (v == null)
				{
					if (t == typeof(string))
						v = "";
					else if (t.IsArray)
						v = Array.CreateInstance(t.GetElementType(), 0);
					else if (t == typeof(AnimationCurve))
						v = new AnimationCurve();
					else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
						&& !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
						v = Activator.CreateInstance(t);
					f.SetValue(target, v);
				}
				if (v != null && t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
					SetSerializedDefaults(v, depth + 1);
			}
		}
	}

	/// <summary>
	/// The host's part: what Unity's player does around the game's scripts.
	/// </summary>
	public static class Host
	{
		public const float FrameTime = 1.0f / 30.0f;

		public static void RegisterLevel(int index, Action build)
		{
			s_vLevels[index] = build;
		}

		// Builds a scene as Unity loads one: every object and field first, then Awake and OnEnable.
		public static void Build(Action build)
		{
			Engine.s_bLoading = true;
			try
			{
				build();
			}
			finally
			{
				Engine.s_bLoading = false;
			}
			foreach (GameObject go in GameObject.s_vObjects.Where(go => go.transform.parent == null).ToArray())
				Engine.Activate(go, false);
		}

		public static void LoadLevel(int index)
		{
			s_nPendingLevel = -1;
			foreach (GameObject go in GameObject.s_vObjects.Where(go => go.transform.parent == null && !go.m_bKeep).ToArray())
				go.DestroyTree(false);
			Application.loadedLevel = index;
			Console.WriteLine("Level " + index + " loaded");
			Build(s_vLevels[index]);
		}

		public static void RegisterResource(string path, Object asset)
		{
			GameObject go = asset as GameObject;
			if (go != null)
				foreach (GameObject part in go.Tree())
					GameObject.s_vObjects.Remove(part);
			s_vResources[path] = asset;
		}

		public static void Step(float dt = FrameTime)
		{
			Engine.Frame(dt);
		}

		public static void Run(float seconds)
		{
			for (float t = 0.0f; t < seconds - 0.0001f; t += FrameTime)
				Step();
		}

		public static void Press(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0.0f);
			Input.s_bHeld = Input.s_bDown = true;
			Step();
		}

		public static void Move(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0.0f);
			Step();
		}

		public static void Release()
		{
			Input.s_bHeld = false;
			Input.s_bUp = true;
			Step();
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
			Input.deviceOrientation = width > height ? DeviceOrientation.LandscapeLeft : DeviceOrientation.Portrait;
		}

		public static void Pause()
		{
			Engine.Each("OnApplicationPause", true);
		}

		public static void Resume()
		{
			Engine.Each("OnApplicationPause", false);
		}

		public static void Quit()
		{
			Engine.Each("OnApplicationQuit", true);
			Reset();
		}

		// Ends every object, as quitting does, and starts the clock and input anew.
		public static void Reset()
		{
			foreach (GameObject go in GameObject.s_vObjects.Where(go => go.transform.parent == null).ToArray())
				go.DestroyTree(false);
			GameObject.s_vObjects.Clear();
			Time.time = 0.0f;
			Input.s_bHeld = Input.s_bDown = Input.s_bUp = false;
			s_nPendingLevel = -1;
		}

		internal static int s_nPendingLevel = -1;
		internal static Dictionary<string, Object> s_vResources = new Dictionary<string, Object>();
		static Dictionary<int, Action> s_vLevels = new Dictionary<int, Action>();
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = Host.FrameTime;
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
		public static DeviceOrientation deviceOrientation { get; internal set; } = DeviceOrientation.Portrait;

		/// <summary>
		/// Only button 0 is ever reported in this stub, while Unity also reports the other mouse
		/// buttons.
		/// </summary>
		public static bool GetMouseButton(int button)
		{
			return button == 0 && s_bHeld;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && s_bDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && s_bUp;
		}

		internal static bool s_bHeld, s_bDown, s_bUp;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 640 by 1136 until the host calls SetScreen, not the device's real size as in
		/// Unity.
		/// </summary>
		public static int width { get; internal set; } = 640;
		public static int height { get; internal set; } = 1136;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
	}

	public enum ScreenOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight
	}

	public enum DeviceOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight,
		FaceUp,
		FaceDown
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(int index)
		{
			Host.s_nPendingLevel = index;
		}
	}

	public static class Resources
	{
		// What the host registered, else a text file under the program's Resources folder.
		public static Object Load(string path)
		{
			Object asset;
			if (Host.s_vResources.TryGetValue(path, out asset))
				return asset;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (path == "" || !File.Exists(file))
				return null;
			return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
	}

	/// <summary>
	/// Kept in a plain text file, PlayerPrefs.txt, in the folder the program runs in.
	/// </summary>
	public static class PlayerPrefs
	{
		public static int GetInt(string key, int defaultValue = 0)
		{
			string v;
			// A key stored by SetFloat, for example "1.5", makes int.Parse throw here, whereas
			// Unity returns defaultValue for a key of another type.
			return Values.TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0.0f)
		{
			string v;
			return Values.TryGetValue(key, out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static void SetString(string key, string value)
		{
			Set(key, value);
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static void Save()
		{
			File.WriteAllLines(FileName, Values.Select(kv => kv.Key + "=" + kv.Value));
		}

		/// <summary>
		/// Writes the whole file on every change, where Unity keeps changes in memory until Save or
		/// quit.
		/// </summary>
		static void Set(string key, string value)
		{
			Values[key] = value;
			Save();
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_vValues == null)
				{
					s_vValues = new Dictionary<string, string>();
					if (File.Exists(FileName))
						foreach (string line in File.ReadAllLines(FileName).Where(l => l.Contains('=')))
							s_vValues[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
				return s_vValues;
			}
		}

		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> s_vValues;
	}

	public static class Debug
	{
		/// <summary>
		/// The context argument is ignored in this stub.
		/// </summary>
		public static void Log(object message, Object context = null)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Random
	{
		public static int Range(int min, int max)
		{
			return max <= min ? min : s_Random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			// NextDouble stays below 1, so max itself never comes out, while Unity's float Range
			// includes max.
			return min + (float)s_Random.NextDouble() * (max - min);
		}

		static System.Random s_Random = new System.Random();
	}
}
