/*
 * Serializable record of one unit level's attack bonus, experience cost, skill type, coin cost and
 * coins stolen, set through the constructor or the fields; it has no Clone.
 */
using UnityEngine;

[System.Serializable]
public class LevelUnitData
{
	public int UnitLevel;
	public int AttackBonus;
	public int ExperiencePay;
	public int SkillType;
	public int CoinPay;
	public int CoinStolen;

	public LevelUnitData ()
	{
	}

	public LevelUnitData(int level, int attack, int exp, int skill, int pay, int stolen)
	{
		this.UnitLevel = level;
		this.AttackBonus = attack;
		this.ExperiencePay = exp;
		this.SkillType = skill;
		this.CoinPay = pay;
		this.CoinStolen = stolen;
	}
}
