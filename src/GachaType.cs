/// <summary>
/// The values are the indexes of the draws in InputGachaData.ListGachas.
/// </summary>
public enum GachaType {
	Normal = 0,
	Advance = 1,
	Relief = 2
}

public enum GachaMode {
	Normal,
	Advance
}
