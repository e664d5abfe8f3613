using System.Reflection;
using UnityEngine;

namespace Game.Tests {

	/// <summary>
	/// 2D trigger contacts, which the engine stand-in does not simulate: calls a handler's
	/// OnTriggerEnter2D/Stay2D/Exit2D with the collider of the other object, as the engine would.
	/// </summary>
	static class BattleTouch {
		public static void Enter(Component handler, Component other) {
			Send(handler, "OnTriggerEnter2D", other);
		}

		public static void Stay(Component handler, Component other) {
			Send(handler, "OnTriggerStay2D", other);
		}

		public static void Exit(Component handler, Component other) {
			Send(handler, "OnTriggerExit2D", other);
		}

		public static void Send(Component handler, string message, Component other) {
			Collider2D collider = other.GetComponent<Collider2D>() ?? other.gameObject.AddComponent<BoxCollider2D>();
			try {
				handler.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(handler, new object[] { collider });
			} catch (TargetInvocationException e) {
				// As the engine does: the exception is logged and the game goes on.
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
			}
		}
	}
}
