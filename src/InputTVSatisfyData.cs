/*
 * Keeps a static table of TV entries with three lookups. GetTvByLevel matches the integer value of
 * Level and returns null on a miss, while PriceTvLevel and SatisfyTvLevel match ID and return 0 on
 * a miss.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputTVSatisfyData
{
	#region data for testing on the inspector
		
	/// <summary>
	/// Static and shared, so edits made at run time change every lookup's result.
	/// </summary>
	public static List<TVData> ListTVData = new List<TVData> () {
		new TVData (1, LevelType.Default, 0, 0),
		new TVData (2, LevelType.Level01, 1, 100),
		new TVData (3, LevelType.Level02, 2, 300),
		new TVData (4, LevelType.Level03, 3, 800),
		new TVData (5, LevelType.Level04, 4, 1500),
		new TVData (6, LevelType.Level05, 5, 2500)
	}; 
	#endregion
		
	#region TVData
        public static TVData GetTvByLevel (int level) {
            for (int i = 0; i < ListTVData.Count; i++) {
                if ((int) ListTVData[i].Level == level) {
                    return ListTVData[i];
                }
            }
            return null;
        }

        public static int PriceTvLevel (int level) {
            for (int i = 0; i < ListTVData.Count; i++) {
                if (ListTVData[i].ID == level) {
                    return ListTVData[i].PriceOfItem;
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads Satisfy from the same row that PriceTvLevel would price for this ID.
        /// </summary>
        public static int SatisfyTvLevel (int level) {
            for (int i = 0; i < ListTVData.Count; i++) {
                if (ListTVData[i].ID == level) {
                    return ListTVData[i].Satisfy;
                }
            }
            return 0;
        }
        #endregion
}
