/*
 * Looks up the wet-condition entry for a unit's PhysicalType in a static table that holds only
 * Circle and Choose rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputUnitHaveWetData
{
	#region data for testing on the inspector
	public static List<UnitHaveWetData> ListUnitHaveWetData = new List<UnitHaveWetData> () {
		new UnitHaveWetData (1, PhysicalType.Circle, 0, -2),
		new UnitHaveWetData (2, PhysicalType.Choose, -2, 0)
	} ; 
	#endregion
	 
	 public static UnitHaveWetData GetSetisfyUnitWetdByType(int type){
		for(int i = 0;i<ListUnitHaveWetData.Count;i++){
			if(type == (int)ListUnitHaveWetData[i].Type){
				return ListUnitHaveWetData[i];
			}
		}
		// Any other type, such as Triangle, returns null.
		return null;
	}
}
