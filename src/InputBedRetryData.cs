/*
 * Holds a fixed in-memory table of bed retry entries and two linear lookups over it. Both lookups
 * scan ListBedRetryData in order and compare the integer value of each entry's Level with the
 * argument, so the first matching row wins.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputBedRetryData
{
	#region data for testing on the inspector
		
	/// <summary>
	/// Static and mutable, so any code that adds or edits entries changes what both lookups return
	/// for the rest of the run.
	/// </summary>
	public static List<BedRetryData> ListBedRetryData = new List<BedRetryData> () {
		new BedRetryData (1, LevelType.Default, 1),
		new BedRetryData (2, LevelType.Level01, 2),
		new BedRetryData (3, LevelType.Level02, 3),
		new BedRetryData (4, LevelType.Level03, 4),
		new BedRetryData (5, LevelType.Level04, 5),
		new BedRetryData (6, LevelType.Level05, 6)
	}; 
	#endregion
		
	#region BedData
        public static BedRetryData GetBedByLevel (int level) {
            for (int i = 0; i < ListBedRetryData.Count; i++) {
                if ((int) ListBedRetryData[i].Level == level) {
                    return ListBedRetryData[i];
                }
            }
            return null;
        }

        public static int GetRetryBedLevel (int level) {
            for (int i = 0; i < ListBedRetryData.Count; i++) {
                if ((int) ListBedRetryData[i].Level == level) {
                    return ListBedRetryData[i].Retry;
                }
            }
            return 0;
        }
    #endregion
}
