// Stands in for Unity's 2D physics in the scene "GamePlay": which colliders of the battlefield
// touch. Every collider under StartGameController or BodyController is a box around where the game
// has put its object (the cells, the stair tiles, the fighters, their shots, the traps), sized as
// the scene's colliders are: a cell holds whoever stands in it, two fighters in neighbouring cells
// touch only while one lunges at the other, and a shot touches what it flies into. The engine turns
// the pairs into OnTriggerEnter2D/Stay2D/Exit2D (Engine.RegisterContacts).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;

namespace Host {

	public static class Contacts {
		// Cells and tiles are 68 apart: a cell is a little narrower, so that a fighter walking
		// over leaves one cell as it enters the next.
		static readonly Vector2 Cell = new Vector2(30, 20);
		static readonly Vector2 StairTile = new Vector2(30, 15);
		// Where a fighter stands: the small collider that tells the cells apart.
		static readonly Vector2 Space = new Vector2(5, 5);
		// Bodies in neighbouring cells (65 or more apart) stay clear of each other until one lunges
		// (15 or 20 towards the other).
		static readonly Vector2 Body = new Vector2(30, 30);
		static readonly Vector2 Shot = new Vector2(10, 10);

		/// <summary>The overlapping pairs of active, enabled colliders on the battlefield.</summary>
		public static IEnumerable<(Collider2D, Collider2D)> Touching() {
			List<(Collider2D collider, Vector3 at, Vector2 half)> boxes = new List<(Collider2D, Vector3, Vector2)>();
			foreach (Collider2D c in Engine.Live<Collider2D>()) {
				if (c.enabled && OnBattlefield(c.transform)) {
					boxes.Add((c, c.transform.position, HalfSize(c)));
				}
			}
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					(Collider2D a, Vector3 atA, Vector2 halfA) = boxes[i];
					(Collider2D b, Vector3 atB, Vector2 halfB) = boxes[j];
					if (a.gameObject != b.gameObject && Math.Abs(atA.x - atB.x) < halfA.x + halfB.x && Math.Abs(atA.y - atB.y) < halfA.y + halfB.y) {
						yield return (a, b);
					}
				}
			}
		}

		static bool OnBattlefield(Transform t) {
			while (t.parent != null) {
				t = t.parent;
			}
			return t.GetComponent<StartGameController>() != null || t.GetComponent<BodyController>() != null;
		}

		static Vector2 HalfSize(Collider2D c) {
			switch (c.tag) {
			case "Floor0":
			case "Floor1":
			case "Floor2":
			case "Floor3":
			case "Floor4":
				return Cell;
			case "Stair":
				return StairTile;
			case "EnemySpace":
			case "UnitSpace":
			case "MaoSpace":
				return Space;
			case "SkillOfGhost":
				// The ghost haunts heroes in the cells beside its unit.
				return new Vector2(60, 30);
			}
			if (c.GetComponent<RootSkillController>() != null) {
				// Reaches down from its room to the heroes on the floor below.
				return new Vector2(30, 45);
			}
			if (c.GetComponent<FireDragon>() != null) {
				// The fire dragon's breath covers floor 4 from cell 1 to cell 6, the pet's range.
				return new Vector2(150, 30);
			}
			if (c.GetComponent<UnitAttackController>() != null || c.GetComponent<EnemyAttackController>() != null || c.GetComponent<EnemySkillController>() != null
				|| c.GetComponent<RetrySkillController>() != null || c.GetComponent<PetAttack>() != null) {
				return Shot;
			}
			return Body;
		}
	}
}
