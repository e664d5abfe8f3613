/*
 * Maps each DefenseType to a fixed defense rate through a static table. One lookup takes the enum
 * and the other takes its integer value, and both return the rate of the first matching row.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputDefenseData
{
	#region data for testing on the inspector
	public static List<DefenseData> ListDefenseType = new List<DefenseData> () {
		new DefenseData (1, DefenseType.S, 60),
		new DefenseData (2, DefenseType.A, 40),
		new DefenseData (3, DefenseType.B, 20),
		new DefenseData (4, DefenseType.C, 0),
		new DefenseData (5, DefenseType.D, -20)
	} ; 
	#endregion
	public static int GetDefenseRateByDefenseInt(int type){
		for(int i = 0; i < ListDefenseType.Count;i++){
			if((int)ListDefenseType[i].Type == type){
				return ListDefenseType[i].DefenseRate;
            }
		}
		// An unknown type returns 0, the same rate stored for DefenseType.C, so a miss cannot be
		// told apart from a C entry.
		return 0;
	}
	public static int GetDefenseRateByDefenseType(DefenseType type){
		for(int i = 0; i < ListDefenseType.Count;i++){
			if(ListDefenseType[i].Type == type){
				return ListDefenseType[i].DefenseRate;
            }
		}
		return 0;
	}
	

}
