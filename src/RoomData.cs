/*
 * Holds serializable records for rooms, furniture items, units and lookup values, and converts
 * some of them to and from underscore-separated strings. RoomData is the central record. Its Add
 * methods set fields one at a time. AddUnitExp turns gained experience into level-ups using level
 * data from LoadJsonGameData and mirrors each new level into StartGameController's room list.
 * RoomData, UnitDieData and UnitReplaceData each pair a string writer with a static parser that
 * returns null on malformed input. Where a name is stored, the parser lets it contain underscores
 * by reading the fields after it from the end of the string.
 */
using System;

/// <summary>
/// One room's state: window, assigned unit and its progress, furniture levels, machine and trap
/// IDs, and action flags. The string writer and parser carry all 23 fields.
/// </summary>
[System.Serializable]
public class RoomData{

	public int RoomID;

	/// <summary>
	/// Window state; the parser reads a stored 0 as Close and any other number as Open.
	/// </summary>
	public WindowType Type;

	public int UnitID;

	public int UnitLevel;

	public int UnitExp;

    /// <summary>
    /// Kept separate from UnitID; it is the last part of the string form.
    /// </summary>
    public int UnitIDOnServer;

    public int BedLevel;

    public int FloorLevel;

    public int TVLevel;

    public int WindownLevel;

	public int WallRightLevel;

	public int WallLeftLevel;

	public int WetMachineID;

	public int DryMachineID;

	public int AirFreshID;

	public int TrapSawID;

    public int TrapShieldID;

    /// <summary>
    /// Holds an index set directly by AddUnitSearch, unlike the 0/1 flags next to it.
    /// </summary>
    public int UnitSearch;

    public int UnitSteal;

    public int UnitTrain;

    public int UnitLevelSkill;

    /// <summary>
    /// Set to 1 by AddUnitExp whenever at least one level is gained.
    /// </summary>
    public int UnitLevelUp;

    /// <summary>
    /// The only free-text field; it may contain '_' and is stored between the level-up flag and the
    /// server ID.
    /// </summary>
    public string UnitNewName;

    
    /// <summary>
    /// Leaves every field at its default; the parser and Clone fill the fields afterwards.
    /// </summary>
    public RoomData(){

    }

    /// <summary>
    /// Parameter order differs from field order: floorLevel comes before bedLevel and unitIdServer
    /// is last, so callers must match positions carefully.
    /// </summary>
    public RoomData(int roomId,WindowType type,int unitId,int unitLevel,int unitExp,int floorLevel,int bedLevel,int tvLevel,
                    int windownLevel,int wallRightLevel,int wallLeftLevel,int wetId,int dryId,int airId,int sawId,int shieldId,
				    int search,int steal,int train,int levelSkill,int levelUp,string newName,int unitIdServer) {
		this.RoomID = roomId;
		this.Type = type;
		this.UnitID = unitId;
        this.UnitIDOnServer = unitIdServer;
        this.UnitLevel = unitLevel;
        this.UnitExp = unitExp;
        this.FloorLevel = floorLevel;
        this.BedLevel = bedLevel;
        this.TVLevel = tvLevel;
        this.WindownLevel = windownLevel;
        this.WallRightLevel = wallRightLevel;
        this.WallLeftLevel = wallLeftLevel;
        this.WetMachineID = wetId;
        this.DryMachineID = dryId;
        this.AirFreshID = airId;
        this.TrapSawID = sawId;
        this.TrapShieldID = shieldId;
        this.UnitSearch = search;
        this.UnitSteal = steal;
        this.UnitTrain = train;
        this.UnitLevelSkill = levelSkill;
        this.UnitLevelUp = levelUp;
		this.UnitNewName = newName;
    }

    #region Add Method

    public void AddUnitNewName(string newName){
		this.UnitNewName = newName;
	}

	/// <summary>
	/// These bool setters store 1 for true and 0 for false, matching the integers in the string
	/// form.
	/// </summary>
	public void AddUnitLevelUp(bool isLevelUp){
		if (isLevelUp) {
            this.UnitLevelUp = 1;

		} else {
            this.UnitLevelUp = 0;
		}
    }

	public void AddUnitTrain(bool isTrain){
		if (isTrain) {
			this.UnitTrain = 1;
		} else {
            this.UnitTrain = 0;
		}
    }

	/// <summary>
	/// Stores the window as Open or Close rather than as an integer.
	/// </summary>
	public void AddOpenWindown(bool isOpen){
		if (isOpen) {
			this.Type = WindowType.Open;
		} else {
			this.Type = WindowType.Close;
		}
    }

	public void AddUnitSearch(int indexSearch){
		this.UnitSearch = indexSearch;
	}

	public void AddUnitSteal(bool isSteal){
		if (isSteal) {
			this.UnitSteal = 1;
		} else {
            this.UnitSteal = 0;
		}
    }

	/// <summary>
	/// Replaces the unit outright, overwriting its ID, level, experience and skill level but
	/// leaving the flags and name as they were.
	/// </summary>
	public void AddUnitInFo(int unitID, int level, int exp,int levelSkill){
		this.UnitID = unitID;
		this.UnitLevel = level;
		this.UnitExp = exp;
		this.UnitLevelSkill = levelSkill;
	}

	public void AddUnitExpAndLevel(int level,int exp){
		this.UnitLevel = level;
		this.UnitExp = exp;
	}

	/// <summary>
	/// Adds exp, then spends it on levels while it covers the next level's cost. Example: level 3
	/// with 10 exp gains 50, making 60. If level 4 costs 40 and level 5 costs 30, 60 drops to 20 at
	/// level 4, and 20 &lt; 30 stops the loop. At AppMannager.MaxLevelUnit the exp simply
	/// accumulates.
	/// </summary>
	public void AddUnitExp(int exp){
		this.UnitExp += exp;

        LevelUnitData newLeveUnitData;
        if (this.UnitLevel < AppMannager.MaxLevelUnit)
        {
            newLeveUnitData = Singleton<LoadJsonGameData>.Instance.GetLevelUnitDataByLevel(this.UnitLevel + 1);
        }
        else
        {
            newLeveUnitData = Singleton<LoadJsonGameData>.Instance.GetLevelUnitDataByLevel(AppMannager.MaxLevelUnit);
        }

        if (this.UnitLevel < AppMannager.MaxLevelUnit) {
            while (UnitExp >= newLeveUnitData.ExperiencePay) {
                UnitExp -= newLeveUnitData.ExperiencePay;
                UnitLevel++;
                // RoomID serves as a 1-based index into ListRoom, and the new level is copied
                // there at each step so that room's currentRoom tracks this record.
                Singleton<StartGameController>.Instance.ListRoom[RoomID-1].currentRoom.UnitLevel = UnitLevel;
                AddUnitLevelUp(true);
                // Stops at the cap without fetching data beyond MaxLevelUnit; leftover exp stays
                // in UnitExp.
                if (this.UnitLevel >= AppMannager.MaxLevelUnit) {
                    break;
                } else {
                    newLeveUnitData = Singleton<LoadJsonGameData>.Instance.GetLevelUnitDataByLevel(UnitLevel+1);
                }
            }
        }
	}

	public void AddSkillUnit(){
		this.UnitLevelSkill++;
	}

	public void AddFloorLevel(int floorLevel){
		this.FloorLevel = floorLevel;
	}

	public void AddBedLevel(int bedLevel){
		this.BedLevel = bedLevel;
	}

	public void AddTvLevel(int tvLevel){
		this.TVLevel = tvLevel;
	}

	public void AddWindownLevel(int windownLevel){
		this.WindownLevel = windownLevel;
	}

	public void AddWallRightLevel(int wallRightLevel){
		this.WallRightLevel = wallRightLevel;
	}

	public void AddWallLeftLevel(int wallLeftLevel){
		this.WallLeftLevel = wallLeftLevel;
	}

	/// <summary>
	/// The machine IDs are fixed per kind: 1 for wet, 2 for dry and 3 for air freshener, with 0
	/// meaning none.
	/// </summary>
	public void AddWetID(bool use){
		if(use){
			this.WetMachineID = 1;
		}else{
			this.WetMachineID = 0;
		}
	}

	public void AddDryID(bool use){
		if(use){
			this.DryMachineID = 2;
		}else{
			this.DryMachineID = 0;
		}
	}

	public void AddAirFreshID(bool use){
		if(use){
			this.AirFreshID = 3;
		}else{
			this.AirFreshID = 0;
		}
	}

	/// <summary>
	/// Trap IDs take the TrapType value when in use and 0 otherwise.
	/// </summary>
	public void AddSawID(bool use){
		if(use){
			this.TrapSawID = (int)TrapType.TrapSaw;
		}else{
			this.TrapSawID = 0;
		}
	}

	public void AddShieldID(bool use){
		if(use){
			this.TrapShieldID = (int)TrapType.TrapShield;
		}else{
			this.TrapShieldID = 0;
		}
    }

    #endregion


    /// <summary>
    /// Copies every field into a new instance, so later Add calls on either object do not affect
    /// the other.
    /// </summary>
    public RoomData Clone()
    {
        RoomData roomData = new RoomData();
        roomData.RoomID = this.RoomID;
        roomData.Type = this.Type;
        roomData.UnitID = this.UnitID;
        roomData.UnitIDOnServer = this.UnitIDOnServer;
        roomData.UnitLevel = this.UnitLevel;
        roomData.UnitExp = this.UnitExp;
        roomData.FloorLevel = this.FloorLevel;
        roomData.BedLevel = this.BedLevel;
        roomData.TVLevel = this.TVLevel;
        roomData.WindownLevel = this.WindownLevel;
        roomData.WallRightLevel = this.WallRightLevel;
        roomData.WallLeftLevel = this.WallLeftLevel;
        roomData.WetMachineID = this.WetMachineID;
        roomData.DryMachineID = this.DryMachineID;
        roomData.AirFreshID = this.AirFreshID;
        roomData.TrapSawID = this.TrapSawID;
        roomData.TrapShieldID = this.TrapShieldID;
        roomData.UnitSearch = this.UnitSearch;
        roomData.UnitSteal = this.UnitSteal;
        roomData.UnitTrain = this.UnitTrain;
        roomData.UnitLevelSkill = this.UnitLevelSkill;
        roomData.UnitLevelUp = this.UnitLevelUp;
        roomData.UnitNewName = this.UnitNewName;
        return roomData;
    }

    /// <summary>
    /// Expects 21 integer parts, then the name, then the server ID. Example: a 24-part string
    /// ending "_a_b_42" takes the name "a_b" from parts 21 and 22 and server ID 42. A missing part,
    /// a non-integer or a null input is caught and returns null.
    /// </summary>
    public static RoomData ConvertStringToRoomData(string input)
    {
        try
        {
            RoomData roomDataReturn = new RoomData();
            string[] splitString = input.Split('_');
            roomDataReturn.RoomID = int.Parse(splitString[0]);
            // Only 0 maps to Close; every other number becomes Open.
            if (int.Parse(splitString[1]) == 0)
            {
                roomDataReturn.Type = WindowType.Close;
            }
            else
            {
                roomDataReturn.Type = WindowType.Open;
            }
            roomDataReturn.UnitID = int.Parse(splitString[2]);
            roomDataReturn.UnitLevel = int.Parse(splitString[3]);
            roomDataReturn.UnitExp = int.Parse(splitString[4]);
            roomDataReturn.FloorLevel = int.Parse(splitString[5]);
            roomDataReturn.BedLevel = int.Parse(splitString[6]);
            roomDataReturn.TVLevel = int.Parse(splitString[7]);
            roomDataReturn.WindownLevel = int.Parse(splitString[8]);
            roomDataReturn.WallRightLevel = int.Parse(splitString[9]);
            roomDataReturn.WallLeftLevel = int.Parse(splitString[10]);
            roomDataReturn.WetMachineID = int.Parse(splitString[11]);
            roomDataReturn.DryMachineID = int.Parse(splitString[12]);
            roomDataReturn.AirFreshID = int.Parse(splitString[13]);
            roomDataReturn.TrapSawID = int.Parse(splitString[14]);
            roomDataReturn.TrapShieldID = int.Parse(splitString[15]);
            roomDataReturn.UnitSearch = int.Parse(splitString[16]);
            roomDataReturn.UnitSteal = int.Parse(splitString[17]);
            roomDataReturn.UnitTrain = int.Parse(splitString[18]);
            roomDataReturn.UnitLevelSkill = int.Parse(splitString[19]);
            roomDataReturn.UnitLevelUp = int.Parse(splitString[20]);
            // The name is the one free-text field and may hold '_', so it takes every field
            // between the level-up flag and the server ID, which is always last.
            roomDataReturn.UnitNewName = string.Join("_", splitString, 21, splitString.Length - 22);
            // The server ID is always the last part. With exactly 22 parts, the name above comes
            // out empty; with 21 parts, its negative count throws and the result is null.
            roomDataReturn.UnitIDOnServer = int.Parse(splitString[splitString.Length - 1]);
            return roomDataReturn;
        }
        catch(Exception)
        {
            return null;
        }
    }
	/// <summary>
	/// Writes the fields in the order the parser reads them, with Type as its integer value. A null
	/// name becomes an empty part, which parses back as an empty string.
	/// </summary>
	public string ConvertRoomDataToString()
	{
		return RoomID + "_" + (int)Type + "_" + UnitID + "_" + UnitLevel + "_" + UnitExp + "_" + FloorLevel + "_" + 
			BedLevel + "_" + TVLevel+"_" + WindownLevel+"_" + WallRightLevel+"_" + WallLeftLevel +"_"+ WetMachineID +"_"+ 
			DryMachineID +"_"+ AirFreshID +"_"+ TrapSawID + "_" + TrapShieldID + "_" + UnitSearch + "_" + UnitSteal + "_" + UnitTrain + "_" +
                    UnitLevelSkill + "_" + UnitLevelUp + "_" + UnitNewName + "_" + UnitIDOnServer;
	}
}

/// <summary>
/// Plain record of an ID, a satisfaction index and a bonus HP value, set only through its
/// constructors.
/// </summary>
[System.Serializable]
public class RoomSatisfyData{
	

	public int ID;

	public int IndexSatisfy;

	public int BonusHP;

	public RoomSatisfyData(){
		
	}

    public RoomSatisfyData(int id, int index, int hp) {
		this.ID = id;
		this.IndexSatisfy = index;
		this.BonusHP = hp;
	}
}

/// <summary>
/// Plain record of a TV item's ID, level, satisfaction and price; Clone copies all four fields.
/// </summary>
[System.Serializable]
public class TVData{

	public int ID;

    public LevelType Level;

	public int Satisfy;

	public int PriceOfItem;

	public TVData(){

	}


	public TVData(int id, LevelType level, int satisfy, int price) {
		this.ID = id;
		this.Level = level;
		this.Satisfy = satisfy;
		this.PriceOfItem = price;
	}

	public TVData Clone()
	{
		TVData tvData = new TVData();
		tvData.ID = this.ID;
		tvData.Level = this.Level;
		tvData.Satisfy = this.Satisfy;
		tvData.PriceOfItem = this.PriceOfItem;
		return tvData;
	}
}


/// <summary>
/// Plain record of an ID, a level and a satisfaction value, the same shape as WetMachineData.
/// </summary>
[System.Serializable]
public class WarmMachineData{

	public int ID;

	public int Level;

	public int Satisfy;

	public WarmMachineData(){
	
	}
    public WarmMachineData(int id, int level, int satisfy) {
		this.ID = id;
        this.Level = level;
		this.Satisfy = satisfy;
	}
}


[System.Serializable]
public class WetMachineData{
	
	public int ID;
	
	public int Level;
	
	public int Satisfy;
	
	public WetMachineData(){
		
	}

	
	public WetMachineData(int id, int level, int satisfy) {
		this.ID = id;
		this.Level = level;
		this.Satisfy = satisfy;
	}
}


/// <summary>
/// Pairs a defense ID and DefenseType with a rate value.
/// </summary>
[System.Serializable]
public class DefenseData{
	
	public int DefenseID;

	public DefenseType Type;

	public int DefenseRate; 

	public DefenseData(){
		
	}

	public DefenseData(int defenseID, DefenseType type, int defenseRate) {
		this.DefenseID = defenseID;
		this.Type = type;
		this.DefenseRate = defenseRate;
	}
}


/// <summary>
/// Plain record of an ID, an experience amount and a percentage.
/// </summary>
[System.Serializable]
public class TrainUnitData{
	
	public int ID;

	public int ExpRevice;

	public int Percent;

	public TrainUnitData(){
		
	}

	public TrainUnitData(int id, int exp, int percent) {
		this.ID = id;
		this.ExpRevice = exp;
		this.Percent = percent;
	}
}

/// <summary>
/// Record of a unit with its room, level, experience, rank, size, skill level and name, plus its
/// own underscore-separated string form.
/// </summary>
[System.Serializable]
public class UnitDieData{

	
	public int UnitDieID;

	public int RoomID;

	public int UnitDieLevel;

	public int UnitDieExp;

    public int UnitRank;

    public int UnitSize;

	public int UnitLevelSkill;

    public string UnitNewName;
    
    
    public UnitDieData(){

    }

    public UnitDieData(int unitID, int roomID, int unitLevel, int unitExp, int unitRank, int unitSize, int unitLevelSkill, string unitName) {
		this.UnitDieID = unitID;
		this.RoomID = roomID;
		this.UnitDieLevel = unitLevel;
		this.UnitDieExp = unitExp;
        this.UnitRank = unitRank;
        this.UnitSize = unitSize;
		this.UnitLevelSkill = unitLevelSkill;
		this.UnitNewName = unitName;
    }

    public UnitDieData Clone()
    {
		UnitDieData unitDieData = new UnitDieData();
        unitDieData.UnitDieID = this.UnitDieID;
        unitDieData.RoomID = this.RoomID;
        unitDieData.UnitDieLevel = this.UnitDieLevel;
        unitDieData.UnitDieExp = this.UnitDieExp;
        unitDieData.UnitRank = this.UnitRank;
        unitDieData.UnitSize = this.UnitSize;
		unitDieData.UnitNewName = this.UnitNewName;
        unitDieData.UnitLevelSkill = this.UnitLevelSkill;
		return unitDieData;
    }


	/// <summary>
	/// Keeps the larger level and the larger experience independently, so the result can mix values
	/// from two calls. Example: stored level 5 with exp 30, then a call with (4, 80), leaves level
	/// 5 with exp 80.
	/// </summary>
	public void ReplaceUnitDie(int unitDieLevel,int unitDieExp){
		
		if(this.UnitDieLevel < unitDieLevel){
            this.UnitDieLevel = unitDieLevel;
		}
		if(this.UnitDieExp < unitDieExp){
            this.UnitDieExp = unitDieExp;

		}

	}
	/// <summary>
	/// Writes the name before the skill level, unlike the field order, so the parser can take the
	/// skill level from the end.
	/// </summary>
	public string ConvertUnitDieDataToString(){
        return UnitDieID + "_" + RoomID + "_" + UnitDieLevel + "_" + UnitDieExp + "_" + UnitRank + "_" + UnitSize + "_" + UnitNewName + "_" + UnitLevelSkill;
    }
    /// <summary>
    /// Needs at least 7 parts: six integers, a name that may span several parts, and the skill
    /// level last. Example: "3_2_10_40_1_2_x_y_5" gives the name "x_y" and skill level 5. Any parse
    /// failure, too few parts or a null input returns null.
    /// </summary>
    public static UnitDieData ConvertStringToUnitDieData(string input)
    {
		try{
			UnitDieData data = new UnitDieData();
			string[] splitString = input.Split('_');
			data.UnitDieID = int.Parse(splitString[0]);
			data.RoomID = int.Parse(splitString[1]);
			data.UnitDieLevel = int.Parse(splitString[2]);
			data.UnitDieExp = int.Parse(splitString[3]);
            data.UnitRank = int.Parse(splitString[4]);
            data.UnitSize = int.Parse(splitString[5]);
			// The name may hold '_': it takes every field before the skill level, which is last.
			data.UnitLevelSkill = int.Parse(splitString[splitString.Length - 1]);
			data.UnitNewName = string.Join("_", splitString, 6, splitString.Length - 7);
			return data;
		}catch(Exception){
			return null;
		}
		
    }
}



/// <summary>
/// Stats and skill data for a unit. The constructor fills only the ID, server ID, name, attack, HP,
/// current level and current skill, leaving the rest at their defaults.
/// </summary>
[System.Serializable]
public class UnitFriendData{
	
	public int UnitID;

    public int IDInServer;

	public string UnitName;

    public int Type;

    public int NumberImage;

    public int RentType;
    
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

    public int ProportionSkill;

    public int SkillD;

    public int SkillC;

    public int SkillB;

    public int SkillA;

    public string DetailSkill;

	public int LevelCurrent;

    public int SkillCurrent;
    
    public UnitFriendData(){
		
	}

	public UnitFriendData(int id,string name,int attack,int hp,int levelCurrent,int skillCurrent,int idInServer) {
		this.UnitID = id;
        this.IDInServer = idInServer;
		this.UnitName = name;
		this.Attack = attack;
		this.HitPoint = hp;
		this.LevelCurrent = levelCurrent;
		this.SkillCurrent = skillCurrent;
	}

	/// <summary>
	/// Copies all 26 fields, including those the constructor leaves unset.
	/// </summary>
	public UnitFriendData Clone()
	{
		UnitFriendData data = new UnitFriendData();
		data.UnitID = this.UnitID;
        data.IDInServer = this.IDInServer;
		data.UnitName = this.UnitName;
        data.Type = this.Type;
        data.NumberImage = this.NumberImage;
        data.RentType = this.RentType;
        data.Properties = this.Properties;
		data.Attack = this.Attack;
        data.Limit = this.Limit;
        data.Defense = this.Defense;
		data.HitPoint = this.HitPoint;
        data.Search = this.Search;
		data.Fire = this.Fire;
		data.Noisy = this.Noisy;
		data.ColdAir = this.ColdAir;
		data.Leak = this.Leak;
		data.Dead = this.Dead;
		data.Skill = this.Skill;
        data.ProportionSkill = this.ProportionSkill;
        data.SkillD = this.SkillD;
        data.SkillC = this.SkillC;
        data.SkillB = this.SkillB;
        data.SkillA = this.SkillA;
        data.DetailSkill = this.DetailSkill;
		data.LevelCurrent = this.LevelCurrent;
		data.SkillCurrent = this.SkillCurrent;
		return data;
	}
}

/// <summary>
/// Satisfaction values for cold, cool and normal conditions, keyed by ID and PhysicalType.
/// </summary>
[System.Serializable]
public class UnitHaveColdData{
	
	public int ID;

	public PhysicalType Type;

	public int SatisfyCold;

	public int SatisfyCool;

	public int SatisfyNormal;

	public UnitHaveColdData(){
		
	}

	
	public UnitHaveColdData(int id, PhysicalType type, int cold, int cool, int normal) {
		this.ID = id;
		this.Type = type;
		this.SatisfyCold = cold;
		this.SatisfyCool = cool;
		this.SatisfyNormal = normal;
	}
}


/// <summary>
/// Satisfaction values with and without water, keyed by ID and PhysicalType.
/// </summary>
[System.Serializable]
public class UnitHaveWetData{
	
	public int ID;

	public PhysicalType Type;

	public int SatisfyHaveWater;

	public int SatisfyNoWater;
	
	public UnitHaveWetData(){
		
	}

	
	public UnitHaveWetData(int id, PhysicalType type, int haveWater, int noWater) {
		this.ID = id;
		this.Type = type;
		this.SatisfyHaveWater = haveWater;
		this.SatisfyNoWater = noWater;
	}
}


/// <summary>
/// Record of a unit's ID, room, level and experience, with a four-part underscore-separated string
/// form.
/// </summary>
[System.Serializable]
public class UnitReplaceData{

	
	public int UnitReplaceID;

	public int RoomID;

	public int UnitReplaceLevel;

	public int UnitReplaceExp;
    
    public UnitReplaceData(){

    }

    public UnitReplaceData(int unitID,int roomID,int unitLevel,int unitExp) {
		this.UnitReplaceID = unitID;
		this.RoomID = roomID;
		this.UnitReplaceLevel = unitLevel;
		this.UnitReplaceExp = unitExp;
    }

    public UnitReplaceData Clone()
    {
		UnitReplaceData unitReplaceData = new UnitReplaceData();
        unitReplaceData.UnitReplaceID = this.UnitReplaceID;
        unitReplaceData.RoomID = this.RoomID;
        unitReplaceData.UnitReplaceLevel = this.UnitReplaceLevel;
        unitReplaceData.UnitReplaceExp = this.UnitReplaceExp;
        return unitReplaceData;
    }


	/// <summary>
	/// Same rule as ReplaceUnitDie: level and experience each keep the larger of the stored and the
	/// given value.
	/// </summary>
	public void ReplaceUnit(int unitReplaceLevel,int unitReplaceExp){
		
		if(this.UnitReplaceLevel < unitReplaceLevel){
            this.UnitReplaceLevel = unitReplaceLevel;
		}
		if(this.UnitReplaceExp < unitReplaceExp){
            this.UnitReplaceExp = unitReplaceExp;

		}

	}
	public string ConvertUnitReplaceDataToString(){
        return UnitReplaceID + "_" + RoomID + "_" + UnitReplaceLevel + "_" + UnitReplaceExp;
    }
    /// <summary>
    /// Reads four integers in writer order. Parts beyond the fourth are ignored, and fewer parts, a
    /// non-integer or a null input return null.
    /// </summary>
    public static UnitReplaceData ConvertStringToUnitReplaceData(string input)
    {
		try{
			UnitReplaceData data = new UnitReplaceData();
			string[] splitString = input.Split('_');
			data.UnitReplaceID = int.Parse(splitString[0]);
			data.RoomID = int.Parse(splitString[1]);
			data.UnitReplaceLevel = int.Parse(splitString[2]);
			data.UnitReplaceExp = int.Parse(splitString[3]);
			return data;
		}catch(Exception){
			return null;
		}
		
    }
}
