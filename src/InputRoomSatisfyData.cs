/*
 * Turns a unit's base HP and damage into in-room values. Each is multiplied by a skill factor and
 * a percentage bonus, then doubled when indexRoom is above 8. The HP bonus comes from the table
 * row whose IndexSatisfy equals the satisfy total, and the damage bonus is the AttackBonus that
 * LoadJsonGameData returns for the unit level.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputRoomSatisfyData
{
	#region data for testing on the inspector
	public static List<RoomSatisfyData> ListRoomSatisfyData = new List<RoomSatisfyData> () {
		new RoomSatisfyData (1, 10, 200),
		new RoomSatisfyData (2, 9, 190),
		new RoomSatisfyData (3, 8, 180),
		new RoomSatisfyData (4, 7, 170),
		new RoomSatisfyData (5, 6, 160),
		new RoomSatisfyData (6, 5, 150),
		new RoomSatisfyData (7, 4, 140),
		new RoomSatisfyData (8, 3, 130),
		new RoomSatisfyData (9, 2, 120),
		new RoomSatisfyData (10, 1, 110),
        new RoomSatisfyData (11, 0, 100),
        new RoomSatisfyData (12, -1, 95),
        new RoomSatisfyData (13, -2, 90),
        new RoomSatisfyData (14, -3, 85),
		new RoomSatisfyData (15, -4, 80),
		new RoomSatisfyData (16, -5, 75),
		new RoomSatisfyData (17, -6, 70),
		new RoomSatisfyData (18, -7, 65),
		new RoomSatisfyData (19, -8, 60),
		new RoomSatisfyData (20, -9, 55),
		new RoomSatisfyData (21, -10, 50)
	} ; 
	#endregion
		
	#region RoomSatisfyData
        public static RoomSatisfyData GetBonusHpByRoomSatisfy (int index) {
            for (int i = 0; i < ListRoomSatisfyData.Count; i++) {
                if (index == ListRoomSatisfyData[i].IndexSatisfy) {
                    return ListRoomSatisfyData[i];
                }
            }
            return null;
        }
      #endregion
	
	//Hp of unit
	public static float GetHpOfUnitInRoom(float hpUnit, int sumSatisfy, int levelSkill, int indexRoom)
	{
		float skill = 1.0f;
		// Skill levels other than 1 to 3, including 0, keep the multiplier at 1.0.
		if(levelSkill == 1)
		{
			skill = 1.5f;
		}else if(levelSkill == 2)
		{
			skill = 2f;
		}else if(levelSkill == 3)
		{
			skill = 3f;
		}
		// sumSatisfy must equal some IndexSatisfy in the table, because otherwise the lookup
		// returns null and reading BonusHP throws. Example: hpUnit 100, levelSkill 2 and a BonusHP
		// of 150 give 100 × 2 × 150 / 100 = 300, or 600 when indexRoom is 9.
		float hp = hpUnit * skill * GetBonusHpByRoomSatisfy(sumSatisfy).BonusHP / 100f;
		if(indexRoom > 8)
		{
			return hp = hp * 2;
		}
		
		return hp;
	}
	// Damage of unit
	public static float GetDamageOfUnitLevel(int unitID, float damageUnit, int unitLevel, int levelSkill, int indexRoom)
	{
		float skill = 1.0f;
		if(levelSkill == 1)
		{
			skill = 1.2f;
		}else if(levelSkill == 2)
		{
			skill = 1.5f;
		}else if(levelSkill == 3)
		{
			skill = 2f;
		}
		
		float attackBonus = Singleton<LoadJsonGameData>.Instance.GetLevelUnitDataByLevel(unitLevel).AttackBonus;
		// Example: damageUnit 50, levelSkill 1 and an AttackBonus of 110 give 50 × 1.2 × 110 / 100
		// = 66.
		float damage = damageUnit * skill * attackBonus / 100f;
		if(indexRoom > 8)
		{
			damage = damage * 2;
		}
		return damage;
	}
}
