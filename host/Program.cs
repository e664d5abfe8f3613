// The start: registers the scene "GamePlay" with the engine stand-in, loads it, then runs frames
// as the typed commands ask (see CommandReader).
using System;
using UnityEngine.StandIn;

namespace Host {

	public static class Program {
		public static int Main(string[] args) {
			Console.OutputEncoding = System.Text.Encoding.UTF8;
			GameScene.Register();
			Engine.LoadScene(GameScene.Name);
			// The first frame runs every Start before the player can touch anything.
			Engine.Step();
			CommandReader reader = new CommandReader(Console.Out);
			string line;
			while ((line = Console.ReadLine()) != null) {
				if (!reader.Execute(line)) {
					break;
				}
			}
			return 0;
		}
	}
}
