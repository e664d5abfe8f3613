/// <summary>
/// The values equal TrapData.TrapID in InputTrapData.json. Trap01..Trap06 are the same traps
/// under their slot names.
/// </summary>
public enum TrapType {
	None = 0,
	TrapRope = 1,
	TrapBat = 2,
	TrapWall = 3,
	TrapSaw = 4,
	TrapShield = 5,
	TrapDemon = 6,
	Trap01 = TrapRope,
	Trap02 = TrapBat,
	Trap03 = TrapWall,
	Trap04 = TrapSaw,
	Trap05 = TrapShield,
	Trap06 = TrapDemon
}

/// <summary>
/// A trap's level, 1 to 8, as saved in LocalStorage.
/// </summary>
public enum TrapLevel {
	Level01 = 1,
	Level02 = 2,
	Level03 = 3,
	Level04 = 4,
	Level05 = 5,
	Level06 = 6,
	Level07 = 7,
	Level08 = 8
}
