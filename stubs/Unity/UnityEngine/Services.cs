// Stand-in for UnityEngine's static services: Time, Debug, PlayerPrefs (kept in a file under
// $GAME_DATA_DIR, outside persistentDataPath), Application, Screen, SystemInfo, GUI, the
// attributes the game uses and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine.StandIn;

namespace UnityEngine {

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime;

		public static float time { get { return Engine.GameTime; } }
		public static int frameCount { get { return Engine.FrameCount; } }
	}

	public static class Debug {
		public static void Log(object message) {
			Engine.Log(Convert.ToString(message));
		}

		public static void LogWarning(object message) {
			// Warnings and errors go into the one host log with a text prefix, whereas Unity keeps
			// them apart by log type.
			Engine.Log("Warning: " + message);
		}

		public static void LogError(object message) {
			Engine.Log("Error: " + message);
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Application.DataDir, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, object>();
					if (File.Exists(FilePath)) {
						Dictionary<string, object> read = JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath));
						foreach (KeyValuePair<string, object> pair in read) {
							values[pair.Key] = pair.Value is long ? (object)Convert.ToInt32(pair.Value) : pair.Value is double ? (object)Convert.ToSingle(pair.Value) : pair.Value;
						}
					}
				}
				return values;
			}
		}

		static void Set(string key, object value) {
			Values[key] = value;
			Directory.CreateDirectory(Application.DataDir);
			// Every set rewrites the whole file at once, whereas Unity keeps changes in memory
			// until PlayerPrefs.Save is called or the game quits.
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue) {
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue) {
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetString(string key, string value) { Set(key, value); }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		/// <summary>Reads the file again (after the data folder changed).</summary>
		internal static void Reload() {
			values = null;
		}
	}

	public enum RuntimePlatform {
		LinuxPlayer,
		Android
	}

	public static class Application {
		public static int targetFrameRate = -1;

		/// <summary>$GAME_DATA_DIR, or a folder under the user's home.</summary>
		internal static string DataDir {
			get {
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) {
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-standin");
				}
				return dir;
			}
		}

		public static string persistentDataPath {
			get {
				string path = Path.Combine(DataDir, "persistent");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>The StreamingAssets folder beside the game's assembly.</summary>
		public static string streamingAssetsPath {
			get {
				foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
					if (a.GetName().Name == "Game" && !string.IsNullOrEmpty(a.Location)) {
						return Path.Combine(Path.GetDirectoryName(a.Location), "StreamingAssets");
					}
				}
				return Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
			}
		}

		/// <summary>
		/// Always LinuxPlayer here, whereas Unity reports the platform the game really runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>There is no renderer: nothing is drawn or written.</summary>
		public static void CaptureScreenshot(string filename) {
		}
	}

	public static class Screen {
		/// <summary>
		/// A fixed 1920 here, whereas Unity gives the current screen height in pixels.
		/// </summary>
		public static int height { get { return 1920; } }
	}

	public static class SystemInfo {
		public static string deviceName { get { return Environment.MachineName; } }
	}

	public static class GUI {
		/// <summary>True once, in the frame after the host pressed this label.</summary>
		public static bool Button(Rect position, string text) {
			// The rectangle is ignored and nothing is drawn, whereas Unity draws the button there
			// and returns true when it is clicked.
			return Engine.Pressed(text);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute {
		public readonly string header;

		public HeaderAttribute(string header) {
			this.header = header;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute {
		public readonly float min;
		public readonly float max;

		public RangeAttribute(float min, float max) {
			this.min = min;
			this.max = max;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;
		public Type m_Type1;

		public RequireComponent(Type requiredComponent) {
			m_Type0 = requiredComponent;
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2) {
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		/// <summary>The scene is rebuilt by its registered builder at the start of the next frame.</summary>
		public static void LoadScene(string sceneName) {
			Engine.RequestScene(sceneName);
		}
	}
}
