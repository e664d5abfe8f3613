using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

namespace Game.Tests {

	/// <summary>
	/// What Unity would send that the stand-in leaves out, played by cell as the game tracks its
	/// fighters: the 2D trigger contacts of a fight (an attacker entering its floor cell, a
	/// blow or a shot reaching its target, a healing or bone skill landing, a fallen unit leaving
	/// its cell) and the scale-in animation event PopupAnimation.FinishScale, 0.5 s after a popup
	/// starts it. Tests let time pass through Run instead of "wait".
	/// </summary>
	public sealed class EngineEvents {
		readonly Dictionary<EnemyController, string> enemyCells = new Dictionary<EnemyController, string>();
		readonly Dictionary<UnitController, FloorController> unitCells = new Dictionary<UnitController, FloorController>();
		readonly Dictionary<Component, int> started = new Dictionary<Component, int>();

		/// <summary>Runs frames until the condition holds or the time is up; true if it held.</summary>
		public bool Run(float seconds, Func<bool> until = null) {
			for (int frame = 0; frame < seconds * 60; frame++) {
				if (until != null && until()) {
					return true;
				}
				Engine.Step();
				Animations();
				if (AppMannager.Mode == PlayMode.Fight) {
					Contacts(StartGameController.Instance);
				}
			}
			return until == null || until();
		}

		void Animations() {
			foreach (PopupAnimation popup in Engine.Live<PopupAnimation>()) {
				if (popup.RectTrans.localScale.x == 0.5f && Age(popup, 30)) {
					popup.ChangeZoomScale(1);
					popup.FinishScale();
				}
			}
		}

		/// <summary>True once the object has been seen for that many frames.</summary>
		bool Age(Component c, int frames) {
			int first;
			if (!started.TryGetValue(c, out first)) {
				started[c] = Engine.FrameCount;
				return false;
			}
			if (Engine.FrameCount - first < frames) {
				return false;
			}
			started.Remove(c);
			return true;
		}

		void Contacts(StartGameController game) {
			foreach (EnemyController enemy in game.ListEnemy.ToList()) {
				if (!enemy.gameObject.activeInHierarchy || enemy.IndexSpace < 0) {
					continue;
				}
				string cell = enemy.isInSideStair ? "stair" : enemy.CurrentStair + "." + enemy.IndexSpace;
				string was;
				if (!enemyCells.TryGetValue(enemy, out was) || was != cell) {
					enemyCells[enemy] = cell;
					if (!enemy.isInSideStair) {
						Component floor = enemy.CurrentStair == 0 ? (Component)game.ListFloorZero[enemy.IndexSpace] : game.ListFloor[enemy.CurrentStair - 1][enemy.IndexSpace];
						Touch(floor, enemy.GetComponentInChildren<EnemySpace>());
					}
				}
				// Between arriving and its next Update an attacker has not settled; nothing lands then.
				if (enemy.isInSideStair || (enemy.checkToAttack && !enemy.isStopMove)) {
					continue;
				}
				foreach (UnitController unit in Units(game).Where(u => u.CurrentStair == enemy.CurrentStair)) {
					if (enemy.isAttacking && enemy.indexAttack == unit.IndexSpace) {
						Touch(enemy.enemyOntrigger, unit.unitOntrigger);
					}
					if (unit.isAttacking && unit.isAttackShort && unit.IndexSpaceAttack == enemy.IndexSpace) {
						Touch(unit.unitOntrigger, enemy.enemyOntrigger);
					}
				}
				foreach (UnitAttackController shot in Engine.Live<UnitAttackController>()) {
					UnitController from = Field<UnitController>(shot, "unitController");
					if (from.CurrentStair == enemy.CurrentStair && from.IndexSpaceAttack == enemy.IndexSpace) {
						Touch(shot, enemy.enemyOntrigger);
					}
				}
			}
			foreach (RetrySkillController skill in Engine.Live<RetrySkillController>()) {
				if (!Age(skill, 20)) {
					continue;
				}
				UnitController from = Field<UnitController>(skill, "Unit");
				Component target = skill.UnitID == 8
					? game.ListEnemy.Where(e => e.CurrentStair == from.CurrentStair && !e.isInSideStair && Math.Abs(e.IndexSpace - from.IndexSpace) > 1 && Math.Abs(e.IndexSpace - from.IndexSpace) <= 3).Select(e => (Component)e.enemyOntrigger).FirstOrDefault()
					: Units(game).Where(u => u.RoomID == from.RoomID + 3).Select(u => (Component)u.unitOntrigger).FirstOrDefault();
				if (target != null) {
					Touch(target, skill);
					Touch(skill, target);
				} else {
					started[skill] = Engine.FrameCount;
				}
			}
			foreach (UnitController unit in game.ListUnit.Distinct().ToList()) {
				FloorController cell;
				if (unit.gameObject.activeInHierarchy && unit.CurrentStair > 0) {
					unitCells[unit] = game.ListFloor[unit.CurrentStair - 1][unit.IndexSpace];
				} else if (!unit.gameObject.activeInHierarchy && unitCells.TryGetValue(unit, out cell)) {
					unitCells.Remove(unit);
					Touch(cell, unit.gameObject.GetComponentsInChildren<UnitSpace>(true)[0], "OnTriggerExit2D");
				}
			}
		}

		static IEnumerable<UnitController> Units(StartGameController game) {
			return game.ListUnit.Distinct().Where(u => u.gameObject.activeInHierarchy && u.UnitBG.activeInHierarchy).ToList();
		}

		static T Field<T>(object owner, string name) {
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		/// <summary>Calls the handler's trigger message with a collider on the other object, as the engine does.</summary>
		static void Touch(Component handler, Component other, string message = "OnTriggerEnter2D") {
			// Objects put away by an earlier contact of the same frame touch nothing more.
			if (message == "OnTriggerEnter2D" && !(handler.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy)) {
				return;
			}
			BattleTouch.Send(handler, message, other);
		}
	}
}
