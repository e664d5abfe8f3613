/*
 * Stores a static table of floor entries and offers three linear lookups over it. GetFloorByLevel
 * keys on the integer value of each entry's Level and returns null when nothing matches. The price
 * and satisfy lookups key on ID and fall back to 0, so callers must pass the key each method
 * expects.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputFloorSatisfyData
{
	#region data for testing on the inspector
		
	public static List<FloorData> ListFloorData = new List<FloorData> () {
		new FloorData (1, LevelType.Default, 0, 0),
		new FloorData (2, LevelType.Level01, 1, 100),
		new FloorData (3, LevelType.Level02, 2, 300),
		new FloorData (4, LevelType.Level03, 3, 800),
		new FloorData (5, LevelType.Level04, 4, 1500),
		new FloorData (6, LevelType.Level05, 5, 2500)
	}; 
	#endregion
		
	#region FloorData
        public static FloorData GetFloorByLevel(int level)
        {
            for (int i = 0; i < ListFloorData.Count;i++)
            {
                if((int)ListFloorData[i].Level == level)
                {
                    return ListFloorData[i];
                }
            }
            return null;
        }

        public static int PriceFloorLevel(int level)
        {
            for (int i = 0; i < ListFloorData.Count; i++)
            {
                if (ListFloorData[i].ID == level)
                {
                    return ListFloorData[i].PriceOfItem;
                }
            }
            return 0;
        }

        public static int SatisfyFloorLevel(int level)
        {
            // Uses the same ID key as PriceFloorLevel, so one ID reads price and satisfy from the
            // same row.
            for (int i = 0; i < ListFloorData.Count; i++)
            {
                if (ListFloorData[i].ID == level)
                {
                    return ListFloorData[i].Satisfy;
                }
            }
            return 0;
        }
       #endregion
}
