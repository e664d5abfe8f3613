/*
 * Finds the cold-condition entry for a unit's PhysicalType by scanning a three-row static table
 * and comparing each entry's enum value, as an integer, with the argument. A type absent from the
 * table gives null, so callers must check for null before reading fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputUnitHaveColdData
{
	#region data for testing on the inspector
	public static List<UnitHaveColdData> ListUnitHaveColdData = new List<UnitHaveColdData> () {
		new UnitHaveColdData (1, PhysicalType.Choose, -2, -1, 0),
		new UnitHaveColdData (2, PhysicalType.Triangle, -1, 0, 1),
		new UnitHaveColdData (3, PhysicalType.Circle, 0, 1, 2)
	} ; 
	#endregion
	 
	 public static UnitHaveColdData GetSetisfyUnitColdByType(int type){
		for(int i = 0;i<ListUnitHaveColdData.Count;i++){
			if(type == (int)ListUnitHaveColdData[i].Type){
				return ListUnitHaveColdData[i];
			}
		}
		return null;
	}
}
