/*
 * Serializable record of one boss's id, name, BossType, attack, hit points and repair value,
 * filled through the six-argument constructor or field by field.
 */
using UnityEngine;

[System.Serializable]
public class BossData
{
    public int BossID;
    public string BossName;
    public BossType Type;
    public int Attack;
    public int HitPoint;
    public int Repair;

    public BossData ()
    {
    }

    public BossData(int id, string name, BossType type, int attack, int hp, int repair)
    {
        this.BossID = id;
        this.BossName = name;
        this.Type = type;
        this.Attack = attack;
        this.HitPoint = hp;
        this.Repair = repair;
    }

    /// <summary>
    /// Copies all six fields; the name string is shared, which is harmless because C# strings are
    /// immutable.
    /// </summary>
    public BossData Clone()
    {
        return new BossData {
            BossID = this.BossID,
            BossName = this.BossName,
            Type = this.Type,
            Attack = this.Attack,
            HitPoint = this.HitPoint,
            Repair = this.Repair
        };
    }
}
