/// <summary>
/// One member per enemy; the values equal EnemyData.EnemyID.
/// </summary>
public enum EnemyType {
	EnemyType01 = 1,
	EnemyType02 = 2,
	EnemyType03 = 3,
	EnemyType04 = 4,
	EnemyType05 = 5,
	EnemyType06 = 6,
	EnemyType07 = 7,
	EnemyType08 = 8,
	EnemyType09 = 9,
	EnemyType10 = 10,
	EnemyType11 = 11,
	EnemyType12 = 12,
	EnemyType13 = 13
}

public enum EnemyPerforType {
	Normal
}

public enum BossType {
	Normal
}
