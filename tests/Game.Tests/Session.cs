using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests {

	/// <summary>
	/// One run of the game as a player starts it: a fresh data folder (or the one of an earlier run),
	/// a stand-in server on a free loopback port, the host's scene, and the typed commands.
	/// </summary>
	public sealed class Session : IDisposable {
		public readonly string DataDir;
		public readonly GameServer Server;
		bool ownsDir;
		static int port;
		readonly StringWriter output = new StringWriter();
		readonly CommandReader reader;
		public readonly List<string> Log = new List<string>();

		/// <summary>A new run; after an earlier one, on its data folder and server (a restart).</summary>
		public Session(Session earlier = null, bool server = true) {
			ownsDir = earlier == null || earlier.ownsDir;
			if (earlier != null) {
				earlier.ownsDir = false;
				earlier.Dispose();
			}
			DataDir = earlier != null ? earlier.DataDir : Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
			if (port == 0) {
				System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
				free.Start();
				port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
				free.Stop();
				Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port);
			}
			Server = earlier != null ? earlier.Server : server ? new GameServer() : null;
			if (earlier == null && Server != null) {
				// Without a server nothing listens there: the game's requests fail at once.
				Server.Start(port);
			}
			FreshProcess();
			Engine.Logged += Log.Add;
			reader = new CommandReader(output);
			GameScene.Register();
			Engine.LoadScene(GameScene.Name);
			Engine.Step();
		}

		/// <summary>Carries out typed commands and returns what they printed.</summary>
		public string Do(params string[] lines) {
			output.GetStringBuilder().Clear();
			foreach (string line in lines) {
				reader.Execute(line);
			}
			return output.ToString();
		}

		/// <summary>Lets game time pass, a tenth of a second at a time, until the condition holds; true if it did.</summary>
		public bool WaitUntil(Func<bool> done, float seconds = 60) {
			for (int i = 0; i < seconds * 10 && !done(); i++) {
				Do("wait 0.1");
			}
			return done();
		}

		public List<string> Screen() {
			return CommandReader.Screen();
		}

		public bool Shows(string text) {
			return Screen().Any(s => s.Contains(text));
		}

		/// <summary>Starts a new game under that name and waits for the main screen.</summary>
		public Session NewGame(string name = "Taro") {
			Do("type LoadGameController.InputName " + name, "tap LoadGameController.InputNameDone", "wait 8");
			return this;
		}

		/// <summary>
		/// A returning player's game: a new game under that name with the tutorial behind it, saved
		/// (and changed as given), then the game started again on it.
		/// </summary>
		public static Session Saved(string name = "Taro", Action change = null) {
			Session first = new Session().NewGame(name);
			LocalStorage.CurrentPartTutorial = -1;
			change?.Invoke();
			return new Session(first);
		}

		public static T One<T>() where T : Component {
			return Engine.Live<T>(true).First();
		}

		public void Dispose() {
			Engine.Logged -= Log.Add;
			if (ownsDir) {
				Server?.Stop();
				if (Directory.Exists(DataDir)) {
					Directory.Delete(DataDir, true);
				}
			}
		}

		/// <summary>
		/// The game keeps static state, which a new process would start without: every static of the
		/// game's own code and of the stand-ins is put back to the value it had before anything ran
		/// (taken once, with the server address of the whole run), and the engine forgets its objects.
		/// </summary>
		static void FreshProcess() {
			Engine.Reset();
			if (initial == null) {
				initial = new Dictionary<FieldInfo, object>();
				foreach (Type type in typeof(LoadGameController).Assembly.GetTypes().Concat(typeof(Engine).Assembly.GetTypes())
					.Concat(typeof(LoadGameController).Assembly.GetTypes().Select(t => t.BaseType).Where(b => b != null && b.IsConstructedGenericType))) {
					if (type.IsGenericTypeDefinition) {
						continue;
					}
					System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
					foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (!f.IsLiteral && !f.IsInitOnly) {
							initial[f] = Copy(f.GetValue(null), new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
						}
					}
				}
			}
			foreach (KeyValuePair<FieldInfo, object> field in initial) {
				field.Key.SetValue(null, Copy(field.Value, new Dictionary<object, object>(ReferenceEqualityComparer.Instance)));
			}
		}

		static Dictionary<FieldInfo, object> initial;

		static object Copy(object value, Dictionary<object, object> done) {
			if (value == null || value is string || value is Delegate || value is Type || value is MemberInfo) {
				return value;
			}
			Type type = value.GetType();
			bool own = type.Assembly == typeof(LoadGameController).Assembly || type.Assembly == typeof(Engine).Assembly;
			bool collection = type.IsArray || (type.IsGenericType && type.Namespace == "System.Collections.Generic");
			if (type.IsPrimitive || type.IsEnum || (!own && !collection) || value is UnityEngine.Object) {
				return value;
			}
			object copy;
			if (done.TryGetValue(value, out copy)) {
				return copy;
			}
			if (type.IsArray) {
				Array from = (Array)value;
				Array array = (Array)from.Clone();
				done[value] = array;
				if (!type.GetElementType().IsPrimitive) {
					for (int i = 0; i < array.Length; i++) {
						array.SetValue(Copy(from.GetValue(i), done), i);
					}
				}
				return array;
			}
			copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
			done[value] = copy;
			for (Type t = type; t != null; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!f.FieldType.IsPrimitive) {
						f.SetValue(copy, Copy(f.GetValue(value), done));
					}
				}
			}
			return copy;
		}
	}
}
