/*
 * Serializable record of one enemy type: id, EnemyType, name, EnemyPerforType, attack,
 * DefenseType, hit points, time and limit values and a red-stone amount.
 */
using UnityEngine;

[System.Serializable]
public class EnemyData
{
	public int EnemyID;
	public EnemyType Type;
	public string EnemyName;
	public EnemyPerforType PerforType;
	public int Attack;
	public DefenseType DefenseEnemy;
	public int HitPoint;
	public int TimeAttack;
	public int LimitAttack;
	public int RedStone;

	public EnemyData ()
	{
	}

	/// <summary>
	/// Parameters are positional and several are plain ints; attack, hp, time, limit and stone must
	/// come in exactly this order, or values land in the wrong fields with no compile error.
	/// </summary>
	public EnemyData(int id, EnemyType type, string name, EnemyPerforType perforType, int attack, DefenseType defenseType, int hp, int time, int limit, int stone)
	{
		this.EnemyID = id;
		this.Type = type;
		this.EnemyName = name;
		this.PerforType = perforType;
		this.Attack = attack;
		this.DefenseEnemy = defenseType;
		this.HitPoint = hp;
		this.TimeAttack = time;
		this.LimitAttack = limit;
		this.RedStone = stone;
	}

	/// <summary>
	/// Returns an independent copy of all ten fields, so changing the copy's stats leaves the
	/// source entry untouched.
	/// </summary>
	public EnemyData Clone ()
	{
		return new EnemyData {
			EnemyID = this.EnemyID,
			Type = this.Type,
			EnemyName = this.EnemyName,
			PerforType = this.PerforType,
			Attack = this.Attack,
			DefenseEnemy = this.DefenseEnemy,
			HitPoint = this.HitPoint,
			TimeAttack = this.TimeAttack,
			LimitAttack = this.LimitAttack,
			RedStone = this.RedStone
		};
	}
}
