// Stand-in for UnityEngine's static services and small types: Time, Input, Random, Mathf, Debug,
// Application, PlayerPrefs, Resources, audio, Canvas, CanvasGroup, vectors and the Android bridge.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1f;
		public static float realtimeSinceStartup;
	}

	public enum KeyCode
	{
		None, Escape, Return, Space
	}

	public static class Input
	{
		/// <summary>The keys that the host holds down for the current frame.</summary>
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}
	}

	public static class Random
	{
		private static readonly System.Random generator = new System.Random();

		/// <summary>max is excluded.</summary>
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}

		/// <summary>Both ends included.</summary>
		public static float Range(float min, float max)
		{
			return min + (float)generator.NextDouble() * (max - min);
		}
	}

	public static class Mathf
	{
		public static float Pow(float f, float p)
		{
			return (float)Math.Pow(f, p);
		}
	}

	/// <summary>The player's log: written to standard error.</summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Log("Warning: " + message);
		}

		public static void LogWarningFormat(string format, params object[] args)
		{
			LogWarning(string.Format(format, args));
		}

		public static void LogError(object message)
		{
			Log("Error: " + message);
		}

		public static void LogFormat(string format, params object[] args)
		{
			Log(string.Format(format, args));
		}
	}

	public enum SystemLanguage
	{
		English, Portuguese, Spanish, Italian, French, German, Russian, Unknown
	}

	public enum RuntimePlatform
	{
		LinuxPlayer, IPhonePlayer
	}

	public static class Application
	{
		public static bool isEditor
		{
			get { return false; }
		}

		public static RuntimePlatform platform
		{
			// Always LinuxPlayer, whatever the machine, where Unity reports the platform the
			// player runs on.
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage language;
				// Takes the first word of the culture's English name: "English (United States)"
				// gives English, and "Invariant Language (Invariant Country)" gives Unknown. Unity
				// asks the operating system and knows many more languages.
				return Enum.TryParse(CultureInfo.CurrentCulture.EnglishName.Split(' ')[0], out language) ? language : SystemLanguage.Unknown;
			}
		}

		/// <summary>Raised by Quit; the host ends on it.</summary>
		public static event Action quitting;

		public static void OpenURL(string url)
		{
			// Only prints the address and opens nothing.
			Console.WriteLine("Open URL: " + url);
		}

		public static void Quit()
		{
			// Only raises quitting, while Unity also ends the player.
			if (quitting != null)
			{
				quitting();
			}
		}
	}

	/// <summary>Strings and ints kept in ~/.config/unity3d/prefs.json on Save, read back at the next start.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, JsonElement> values = Read();

		private static string FilePath
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "prefs.json"); }
		}

		private static Dictionary<string, JsonElement> Read()
		{
			return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
		}

		internal static void Load()
		{
			values = Read();
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			values[key] = JsonSerializer.SerializeToElement(value);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = JsonSerializer.SerializeToElement(value);
		}

		public static void DeleteAll()
		{
			values.Clear();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}
	}

	/// <summary>Reads Resources/&lt;path&gt;.json beside the program into a new T's public fields.</summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			return File.Exists(file) ? (T)Read(JsonDocument.Parse(File.ReadAllText(file)).RootElement, typeof(T)) : null;
		}

		private static object Read(JsonElement json, Type type)
		{
			if (type == typeof(Sprite))
			{
				return new Sprite(json.GetString());
			}

			if (type == typeof(string))
			{
				return json.GetString();
			}

			if (type.IsEnum)
			{
				return Enum.Parse(type, json.GetString());
			}

			if (type.IsArray)
			{
				var items = json.EnumerateArray().Select(e => Read(e, type.GetElementType())).ToArray();
				var array = Array.CreateInstance(type.GetElementType(), items.Length);
				Array.Copy(items, array, items.Length);
				return array;
			}

			if (type.IsPrimitive)
			{
				return Convert.ChangeType(json.GetDouble(), type);
			}

			var value = Activator.CreateInstance(type);
			foreach (var property in json.EnumerateObject())
			{
				var field = type.GetField(property.Name, BindingFlags.Public | BindingFlags.Instance);
				field.SetValue(value, Read(property.Value, field.FieldType));
			}

			return value;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play()
		{
			// Only sets the flag, which nothing here clears. In Unity, isPlaying is read-only and
			// turns false when the clip ends.
			isPlaying = true;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Canvas : Behaviour
	{
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
		public bool blocksRaycasts = true;
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	/// <summary>The device's Java side: calls are recorded, and startActivity prints its intent.</summary>
	public class AndroidJavaObject
	{
		public readonly string className;
		public readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Call<object>(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			calls.Add(methodName + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject o ? o.Describe() : a)) + ")");
			if (methodName == "startActivity")
			{
				Console.WriteLine("Start activity: " + args.OfType<AndroidJavaObject>().First().Describe());
			}

			// Returns this same object when T is AndroidJavaObject, and default(T) otherwise
			// (null, 0 or false). Unity returns the Java method's result.
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)this : default(T);
		}

		public T GetStatic<T>(string fieldName)
		{
			return typeof(T) == typeof(string) ? (T)(object)(className + "." + fieldName) : (T)(object)new AndroidJavaObject(className + "." + fieldName);
		}

		private string Describe()
		{
			return className + " " + string.Join(" ", calls);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
