using UnityEngine;
using System.Collections.Generic;

public class InputLevelEnemyData
{
	#region data for testing on the inspector
	/// <summary>
	/// One row per stage 1 to 16: enemy attack and HP in percent of the base values in
	/// InputEnemyData.
	/// </summary>
	public static List<LevelEnemyData> ListLevelEnemyData = new List<LevelEnemyData> () {
		new LevelEnemyData (1, 1, 100, 100),
		new LevelEnemyData (2, 2, 120, 125),
		new LevelEnemyData (3, 3, 140, 150),
		new LevelEnemyData (4, 4, 165, 180),
		new LevelEnemyData (5, 5, 190, 210),
		new LevelEnemyData (6, 6, 220, 250),
		new LevelEnemyData (7, 7, 250, 290),
		new LevelEnemyData (8, 8, 280, 340),
		new LevelEnemyData (9, 9, 320, 400),
		new LevelEnemyData (10, 10, 360, 460),
		new LevelEnemyData (11, 11, 400, 520),
		new LevelEnemyData (12, 12, 450, 590),
		new LevelEnemyData (13, 13, 500, 660),
		new LevelEnemyData (14, 14, 560, 740),
		new LevelEnemyData (15, 15, 620, 820),
		new LevelEnemyData (16, 16, 700, 900)
	};
	#endregion

	/// <summary>
	/// Percent, used as value * percent / 100. An unknown stage gives 0.
	/// </summary>
	public static int GetAttackIncreeByStageID(int stageID){
		for(int i = 0; i < ListLevelEnemyData.Count; i++){
			if(ListLevelEnemyData[i].StageID == stageID){
				return ListLevelEnemyData[i].AttackIncrease;
			}
		}
		return 0;
	}

	public static int GetHpIncreeByStageID(int stageID){
		for(int i = 0; i < ListLevelEnemyData.Count; i++){
			if(ListLevelEnemyData[i].StageID == stageID){
				return ListLevelEnemyData[i].HitPointIncrease;
			}
		}
		return 0;
	}
}
