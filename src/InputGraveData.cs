using UnityEngine;
using System.Collections.Generic;

public class InputGraveData
{
	#region data for testing on the inspector
	/// <summary>
	/// The graves of a new game: six empty slots (UnitDieID 0), GraveID 1..6 = list index + 1.
	/// The graveyard lays them out six in a row.
	/// </summary>
	public static List<GraveData> TempListGrave = new List<GraveData> () {
		new GraveData (1, 0, 0, 0, 0, 0, 0, 0, 0, string.Empty),
		new GraveData (2, 0, 0, 0, 0, 0, 0, 0, 0, string.Empty),
		new GraveData (3, 0, 0, 0, 0, 0, 0, 0, 0, string.Empty),
		new GraveData (4, 0, 0, 0, 0, 0, 0, 0, 0, string.Empty),
		new GraveData (5, 0, 0, 0, 0, 0, 0, 0, 0, string.Empty),
		new GraveData (6, 0, 0, 0, 0, 0, 0, 0, 0, string.Empty)
	};
	#endregion
}
