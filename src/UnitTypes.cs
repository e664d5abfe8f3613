/// <summary>
/// The values equal UnitData.Defense in InputUnitData.json and the DefenseData IDs.
/// </summary>
public enum DefenseType {
	S = 1,
	A = 2,
	B = 3,
	C = 4,
	D = 5
}

/// <summary>
/// The values equal UnitData.ColdAir and UnitData.Leak in InputUnitData.json. RoomPopupController
/// takes Leak 1 for the unit that dislikes water (the Choose row of InputUnitHaveWetData) and Leak
/// 2 for the one that wants it (the Circle row), so Circle is 2.
/// </summary>
public enum PhysicalType {
	Choose = 1,
	Circle = 2,
	Triangle = 3
}

public enum SizeUnitType {
	Small,
	MediumMale,
	MediumFemale,
	Big
}

/// <summary>
/// RoomData.UnitSearch states: 1 is a unit out searching, away from its room until the next
/// result.
/// </summary>
public enum TypeUnitSearch {
	TypeUnitTakingCare = 1
}
