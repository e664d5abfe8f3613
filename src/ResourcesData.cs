/*
 * Plain [System.Serializable] classes that only hold sprite references, so Unity stores them as
 * nested fields of the component that holds them and the inspector can edit them. None has code,
 * so every array's length and order are whatever the scene sets, and an index past the end throws.
 */
using System.Collections.Generic;
using UnityEngine;

// The sprite sets held by ResourcesManager's lists, filled in the scene.

[System.Serializable]
public class UnitResources {
	// One per skill level (UnitLevelSkill 0..3).
	public UnitLevelResources[] UnitLevel;
	public Sprite[] Skill;
	public Sprite UnitWindow;
	public Sprite Attack;
}

[System.Serializable]
public class UnitLevelResources {
	// The two idle frames.
	public Sprite UnitImg01;
	public Sprite UnitImg02;
}

[System.Serializable]
public class EnemyResources {
	/// <summary>
	/// Each entry wraps one stair's frame array, since Unity would not serialize a bare array of
	/// arrays.
	/// </summary>
	public EnemyStairResources[] EnemyStair;
}

[System.Serializable]
public class EnemyStairResources {
	// Index 2 is the down-stair frame.
	public Sprite[] EnemyIcon;
}

[System.Serializable]
public class EnemyAttackResources {
	public Sprite[] AttackIcon;
}

[System.Serializable]
public class TrapResources {
	public Sprite AreLevel;
	// One per trap level.
	public List<AnimationTrap> ListIconTrap;
}

/// <summary>
/// Wrapping each array in a class lets a list hold one frame array per trap level, since Unity does
/// not serialize an array of arrays directly.
/// </summary>
[System.Serializable]
public class AnimationTrap {
	public Sprite[] IconTrap;
}

[System.Serializable]
public class DeckResources {
	public Sprite[] Deck;
}

[System.Serializable]
public class BallResources {
	public Sprite Black;
	public Sprite Red;
}

[System.Serializable]
public class PetResources {
	public Sprite[] Pet;
	public Sprite[] Attack;
	public Sprite[] Skill;
}

[System.Serializable]
public class MaoResources {
	// Index 2 is the stair frame.
	public Sprite[] MaoIcon;
}

[System.Serializable]
public class FireResources {
	public Sprite FireBg;
	public Sprite[] FireIcon;
}

[System.Serializable]
public class SaleResources {
	public Sprite[] SaleIcon;
	public Sprite SaleLogo;
}

[System.Serializable]
public class TombResources {
	public Sprite Normal;
	public Sprite Hight;
}

[System.Serializable]
public class ButtonColorResources {
	public Sprite ButtonGray;
	public Sprite ButtonRed;
}

[System.Serializable]
public class ResultResources {
	public Sprite Win;
	public Sprite Lose;
}
