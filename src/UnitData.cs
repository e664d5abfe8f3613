/*
 * Serializable record of one unit type's fixed stats and text: ids, size, image and room numbers,
 * combat values, the values Fire, Noisy, ColdAir, Leak and Dead, skill data and four tip strings.
 * Clone copies it field by field, and the static TypeUnit turns an integer grade into a letter.
 */
using UnityEngine;

[System.Serializable]
public class UnitData
{
    public int UnitID;
    public string UnitName;
    public int Type;                                // サイズ：大中小
    public int NumberImage;                         // 画像番号
    public int RentType;                            // 対応部屋番号
    public int Properties;
    public int Attack;
    public int Limit;
    public int Defense;
    public int HitPoint;
    public int Search;
    public int Fire;
    public int Noisy;
    public int ColdAir;
    public int Leak;
    public int Dead;
    public string Skill;
    /// <summary>
    /// SkillD to SkillA are four separate ints set positionally; nothing here relates them to
    /// ProportionSkill or to Skill.
    /// </summary>
    public int ProportionSkill;
    public int SkillD;
    public int SkillC;
    public int SkillB;
    public int SkillA;
    public string DetailSkill;
    public string Tip1;
    public string Tip2;
    public string Tip3;
    public string Tip4;

    public UnitData()
    {
    }

    /// <summary>
    /// Takes twenty-seven positional parameters, twenty of them int, in the same order as the
    /// fields; sizeType is stored in Type. Swapping two neighbouring ints compiles without error
    /// and silently mislabels stats.
    /// </summary>
    public UnitData(
        int id,
        string name,
        int sizeType,
        int numberImage,
        int rentType,
        int properties,
        int attack,
        int limit,
        int defense,
        int hp,
        int search,
        int fire,
        int noisy,
        int coldAir,
        int leak,
        int dead,
        string skill,
        int proportionSkill,
        int skillD,
        int skillC,
        int skillB,
        int skillA,
        string detailSkill,
        string tip1,
        string tip2,
        string tip3,
        string tip4
    )
    {
        this.UnitID = id;
        this.UnitName = name;
        this.Type = sizeType;
        this.NumberImage = numberImage;
        this.RentType = rentType;
        this.Properties = properties;
        this.Attack = attack;
        this.Limit = limit;
        this.Defense = defense;
        this.HitPoint = hp;
        this.Search = search;
        this.Fire = fire;
        this.Noisy = noisy;
        this.ColdAir = coldAir;
        this.Leak = leak;
        this.Dead = dead;
        this.Skill = skill;
        this.ProportionSkill = proportionSkill;
        this.SkillD = skillD;
        this.SkillC = skillC;
        this.SkillB = skillB;
        this.SkillA = skillA;
        this.DetailSkill = detailSkill;
        this.Tip1 = tip1;
        this.Tip2 = tip2;
        this.Tip3 = tip3;
        this.Tip4 = tip4;
    }

    /// <summary>
    /// Copies all 27 fields; the strings are shared but immutable, so the copy is independent of
    /// the source.
    /// </summary>
    public UnitData Clone()
    {
        return new UnitData
        {
            UnitID = this.UnitID,
            UnitName = this.UnitName,
            Type = this.Type,
            NumberImage = this.NumberImage,
            RentType = this.RentType,
            Properties = this.Properties,
            Attack = this.Attack,
            Limit = this.Limit,
            Defense = this.Defense,
            HitPoint = this.HitPoint,
            Search = this.Search,
            Fire = this.Fire,
            Noisy = this.Noisy,
            ColdAir = this.ColdAir,
            Leak = this.Leak,
            Dead = this.Dead,
            Skill = this.Skill,
            ProportionSkill = this.ProportionSkill,
            SkillD = this.SkillD,
            SkillC = this.SkillC,
            SkillB = this.SkillB,
            SkillA = this.SkillA,
            DetailSkill = this.DetailSkill,
            Tip1 = this.Tip1,
            Tip2 = this.Tip2,
            Tip3 = this.Tip3,
            Tip4 = this.Tip4
        };
    }

    /// <summary>
    /// Maps 0 to E, 1 to D, 2 to C, 3 to B and 4 to A through a chain of comparisons; for example,
    /// TypeUnit(3) returns "B".
    /// </summary>
    public static string TypeUnit(int type)
    {
        if (type == 0)
            return "E";
        else if (type == 1)
            return "D";
        else if (type == 2)
            return "C";
        else if (type == 3)
            return "B";
        else if (type == 4)
            return "A";
        // Every other value, including negatives and anything above 4, falls through to "S", so
        // TypeUnit(-1) and TypeUnit(5) both return "S".
        return "S";
    }
}
