// Reads the player's typed commands, one per line, and carries them out on the running scene:
//   tap <Type>[#n].<Method> [args]   call a public method of the n-th live instance, as a button's onClick does
//   type <Type>[#n].<Field> <text>   type text into the InputField held in that field
//   press <label>                    press the OnGUI button with that label in the next frame
//   wait <seconds>                   run that much game time (60 frames a second)
//   screen                           print every active Text as `path: text`
//   quit
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host {

	public class CommandReader {
		readonly TextWriter output;

		public CommandReader(TextWriter output) {
			this.output = output;
		}

		/// <summary>Carries out one line; false when the line asks to quit.</summary>
		public bool Execute(string line) {
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) {
				return true;
			}
			string[] parts = line.Split(new[] { ' ' }, 2);
			string rest = parts.Length > 1 ? parts[1].Trim() : "";
			try {
				switch (parts[0]) {
				case "tap":
					Tap(rest);
					break;
				case "type":
					Type(rest);
					break;
				case "press":
					Engine.Press(rest);
					Engine.Step();
					break;
				case "wait":
					Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
					break;
				case "screen":
					foreach (string shown in Screen()) {
						output.WriteLine(shown);
					}
					break;
				case "quit":
					return false;
				default:
					output.WriteLine("unknown command: " + parts[0]);
					break;
				}
			} catch (CommandException e) {
				output.WriteLine(e.Message);
			}
			return true;
		}

		/// <summary>Every active, enabled Text with something in it, as `path: text`.</summary>
		public static List<string> Screen() {
			return Engine.Live<Text>().Where(t => t.enabled && !string.IsNullOrEmpty(t.text))
				.Select(t => Engine.PathOf(t.gameObject) + ": " + t.text.Replace("\n", " / ")).ToList();
		}

		void Tap(string rest) {
			string[] words = rest.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			Component target;
			string member = Target(words[0], out target);
			string[] args = words.Length > 1 ? words[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
			MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
				.FirstOrDefault(m => m.Name == member && m.GetParameters().Length == args.Length)
				?? target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
				.FirstOrDefault(m => m.Name == member && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && m.GetParameters().Length >= args.Length);
			if (method == null) {
				throw new CommandException("no public method " + member + " taking " + args.Length + " argument(s) on " + target.GetType().Name);
			}
			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++) {
				values[i] = i < args.Length ? Convert(args[i], parameters[i].ParameterType) : parameters[i].DefaultValue;
			}
			try {
				method.Invoke(target, values);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
			}
		}

		void Type(string rest) {
			string[] words = rest.Split(new[] { ' ' }, 2);
			Component target;
			string member = Target(words[0], out target);
			FieldInfo field = target.GetType().GetField(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			InputField input = field == null ? null : field.GetValue(target) as InputField;
			if (input == null) {
				throw new CommandException("no InputField " + member + " on " + target.GetType().Name);
			}
			string text = words.Length > 1 ? words[1] : "";
			input.text = text;
			try {
				input.onEndEdit.Invoke(text);
			} catch (Exception e) {
				Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
			}
		}

		/// <summary>Finds the n-th live instance named by "Type[#n].Member" and returns the member name.</summary>
		static string Target(string spec, out Component target) {
			int dot = spec.LastIndexOf('.');
			if (dot < 0) {
				throw new CommandException("expected <Type>[#n].<Member>: " + spec);
			}
			string typeName = spec.Substring(0, dot);
			int index = 0;
			int hash = typeName.IndexOf('#');
			if (hash >= 0) {
				index = int.Parse(typeName.Substring(hash + 1));
				typeName = typeName.Substring(0, hash);
			}
			System.Type type = FindType(typeName);
			List<Component> live = Engine.Live(type);
			if (index >= live.Count) {
				throw new CommandException("no live " + typeName + " #" + index + " (" + live.Count + " on screen)");
			}
			target = live[index];
			return spec.Substring(dot + 1);
		}

		public static System.Type FindType(string name) {
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				System.Type t = a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
				if (t != null) {
					return t;
				}
			}
			throw new CommandException("no component type " + name);
		}

		static object Convert(string text, System.Type type) {
			if (type == typeof(string)) {
				return text;
			}
			if (type.IsEnum) {
				return Enum.Parse(type, text);
			}
			return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}

	public class CommandException : Exception {
		public CommandException(string message) : base(message) {
		}
	}
}
