/*
 * Serializable record of one grave slot and the dead unit buried in it: the unit's id, level,
 * experience, rank, size, skill level, a free-stone revival value and its name. AddUnitDie refills
 * a slot in place and keeps its GraveID. ConvertGraveDataToString and ConvertStringToGraveData
 * turn a record into one underscore-joined string and back.
 */
using UnityEngine;

[System.Serializable]
public class GraveData
{
	public int GraveID;
	public int RoomID;
	public int UnitDieID;
	public int UnitLevel;
	public int UnitExp;
	public int UnitRank;
	public int UnitSize;
	public int UnitLevelSkill;
	public int FreeStoneRevival;
	public string UnitNewName;

	public GraveData ()
	{
	}

	public GraveData(int tombID, int roomID,int unitDieID,int unitLevel, int unitExp, int unitRank, int unitSize, int unitLevelSkill, int freeStone, string unitName)
	{
		this.GraveID = tombID;
		this.RoomID = roomID;
		this.UnitDieID = unitDieID;
		this.UnitLevel = unitLevel;
		this.UnitExp = unitExp;
		this.UnitRank = unitRank;
		this.UnitSize = unitSize;
		this.UnitLevelSkill = unitLevelSkill;
		this.FreeStoneRevival = freeStone;
		this.UnitNewName = unitName;
	}

	public GraveData Clone ()
	{
		return new GraveData {
			GraveID = this.GraveID,
			RoomID = this.RoomID,
			UnitDieID = this.UnitDieID,
			UnitLevel = this.UnitLevel,
			UnitExp = this.UnitExp,
			UnitRank = this.UnitRank,
			UnitSize = this.UnitSize,
			UnitLevelSkill = this.UnitLevelSkill,
			FreeStoneRevival = this.FreeStoneRevival,
			UnitNewName = this.UnitNewName
		};
	}

	/// <summary>
	/// Overwrites every unit field of this slot but leaves GraveID unchanged, so the same grave can
	/// be reused for a different unit.
	/// </summary>
	public void AddUnitDie(int roomID,int unitID,int unitLevel, int unitExp, int unitRank, int unitSize, int unitLevelSkill, int freeStone, string unitName)
	{
		this.RoomID = roomID;
		this.UnitDieID = unitID;
		this.UnitLevel = unitLevel;
		this.UnitExp = unitExp;
		this.UnitRank = unitRank;
		this.UnitSize = unitSize;
		this.UnitLevelSkill = unitLevelSkill;
		// Goes through AddFreeStone, which assigns rather than adds.
		this.AddFreeStone(freeStone);
		this.UnitNewName = unitName;
	}

	/// <summary>
	/// Replaces FreeStoneRevival with the given value; calling it twice with 2 leaves 2, not 4.
	/// </summary>
	public void AddFreeStone(int freeStone)
	{
		this.FreeStoneRevival = freeStone;
	}

	/// <summary>
	/// Joins the ten fields with '_' in the order ConvertStringToGraveData reads them. For example,
	/// GraveID 1, RoomID 3, UnitDieID 12, level 5, exp 40, rank 2, size 1, skill 1, stone 0 and
	/// name "A_B" give "1_3_12_5_40_2_1_1_0_A_B". A null name is written as empty text and reads
	/// back as an empty string.
	/// </summary>
	public string ConvertGraveDataToString()
	{
		return (  this.GraveID + "_" + this.RoomID + "_"
			+this.UnitDieID + "_" + this.UnitLevel + "_" + this.UnitExp + "_"
			+this.UnitRank + "_" + this.UnitSize + "_" + this.UnitLevelSkill + "_"
			+this.FreeStoneRevival + "_" + this.UnitNewName);
	}

	/// <summary>
	/// Throws on a non-numeric field or when there are fewer than 10 parts; there is no null return
	/// here. The split stops at 10 parts, so a name that contains '_' comes back whole in items[9].
	/// </summary>
	public static GraveData ConvertStringToGraveData(string input)
	{
		GraveData outPut = new GraveData();
		// Negative numbers such as -1 parse normally, because '-' is not the separator.
		string[] items = input.Split(new char[] { '_' }, 10);
		outPut.GraveID = int.Parse(items [0]);
		outPut.RoomID = int.Parse(items [1]);
		outPut.UnitDieID = int.Parse(items [2]);
		outPut.UnitLevel = int.Parse(items [3]);
		outPut.UnitExp = int.Parse(items [4]);
		outPut.UnitRank = int.Parse(items [5]);
		outPut.UnitSize = int.Parse(items [6]);
		outPut.UnitLevelSkill = int.Parse(items [7]);
		outPut.FreeStoneRevival = int.Parse(items [8]);
		outPut.UnitNewName = items [9];
		return outPut;
	}
}
