/*
 * Serializable record linking a level-enemy id to a stage id, with attack and hit-point increase
 * values; Clone returns a new instance with the same four values.
 */
using UnityEngine;

[System.Serializable]
public class LevelEnemyData
{
	public int LevelEnemyID;
	public int StageID;
	public int AttackIncrease;
	public int HitPointIncrease;

	public LevelEnemyData ()
	{
	}

	public LevelEnemyData(int levelEnemyID, int stageID, int attack, int hp)
	{
		this.LevelEnemyID = levelEnemyID;
		this.StageID = stageID;
		this.AttackIncrease = attack;
		this.HitPointIncrease = hp;
	}

	public LevelEnemyData Clone ()
	{
		return new LevelEnemyData {
			LevelEnemyID = this.LevelEnemyID,
			StageID = this.StageID,
			AttackIncrease = this.AttackIncrease,
			HitPointIncrease = this.HitPointIncrease
		};
	}
}
