/*
 * Keeps a static table of bed entries and looks them up by number. GetBedByLevel matches on the
 * integer value of Level, while PriceBedLevel matches on ID, so the same number selects different
 * rows unless the LevelType values line up with the IDs.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputBedSatisfyData
{
	#region data for testing on the inspector
		
	public static List<BedData> ListBedData = new List<BedData> () {
		new BedData (1, LevelType.Default, 0, 0),
		new BedData (2, LevelType.Level01, 1, 100),
		new BedData (3, LevelType.Level02, 2, 300),
		new BedData (4, LevelType.Level03, 3, 800),
		new BedData (5, LevelType.Level04, 4, 1500),
		new BedData (6, LevelType.Level05, 5, 2500)
	}; 
	#endregion
		
	#region BedData
        public static BedData GetBedByLevel (int level) {
            for (int i = 0; i < ListBedData.Count; i++) {
                if ((int) ListBedData[i].Level == level) {
                    return ListBedData[i];
                }
            }
            return null;
        }

        public static int PriceBedLevel (int level) {
            for (int i = 0; i < ListBedData.Count; i++) {
                if (ListBedData[i].ID == level) {
                    return ListBedData[i].PriceOfItem;
                }
            }
            return 0;
        }

        public static int SatisfyBedLevel (int level) {
            // Returns 0 for any level without reading ListBedData.
            return 0;
        }
    #endregion
}
