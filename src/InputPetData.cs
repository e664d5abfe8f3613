using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The five pets, indexed IdPet - 1: 1 Pixie and 2 Wisp shoot from range, 3 Cerberus and 4
/// Gargoyle fight in melee, 5 the fire dragon breathes fire. Prices are in stones; a pet unlocks
/// at unlockCondition kills made by small units.
/// </summary>
public class InputPetData
{
	public static int[] unlockCondition = new int[] { 10, 30, 60, 100, 150 };
	public static int[] prices = new int[] { 10, 20, 30, 50, 80 };
	public static int[] hps = new int[] { 60, 80, 200, 300, 400 };
	public static int[] damges = new int[] { 8, 12, 25, 30, 50 };
	// DefenseType values.
	public static int[] typeDefenses = new int[] { 4, 4, 3, 2, 1 };
	// Slots scanned from the pet's place; at most 7.
	public static int[] rangeAttacks = new int[] { 3, 5, 0, 0, 6 };
	public static string[] messagesBuy = new string[] {
		"ピクシーを仲間にしますか？",
		"ウィスプを仲間にしますか？",
		"ケルベロスを仲間にしますか？",
		"ガーゴイルを仲間にしますか？",
		"ファイアドラゴンを仲間にしますか？"
	};
	public static string[] messagesLock = new string[] {
		"小型の魔物で敵を倒すと\nピクシーが仲間になります",
		"小型の魔物で敵を倒すと\nウィスプが仲間になります",
		"小型の魔物で敵を倒すと\nケルベロスが仲間になります",
		"小型の魔物で敵を倒すと\nガーゴイルが仲間になります",
		"小型の魔物で敵を倒すと\nファイアドラゴンが仲間になります"
	};

	/// <summary>
	/// One row per stage 1 to 16: [stage - 1][0] is the HP percent and [stage - 1][1] the damage
	/// percent applied to hps and damges.
	/// </summary>
	public static int[][] DataLevelPet = new int[][] {
		new int[] { 100, 100 },
		new int[] { 125, 120 },
		new int[] { 150, 140 },
		new int[] { 175, 160 },
		new int[] { 200, 180 },
		new int[] { 225, 200 },
		new int[] { 250, 220 },
		new int[] { 275, 240 },
		new int[] { 300, 260 },
		new int[] { 325, 280 },
		new int[] { 350, 300 },
		new int[] { 375, 320 },
		new int[] { 400, 340 },
		new int[] { 425, 360 },
		new int[] { 450, 380 },
		new int[] { 475, 400 }
	};
}
