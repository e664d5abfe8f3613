/// <summary>
/// Level of a room's bed, floor or TV. Default is level 0, the value RoomData starts from.
/// </summary>
public enum LevelType {
	Default = 0,
	Level01 = 1,
	Level02 = 2,
	Level03 = 3,
	Level04 = 4,
	Level05 = 5
}

/// <summary>
/// Close is saved as 0 and anything else reads back as Open. True is the same as Open.
/// </summary>
public enum WindowType {
	Close = 0,
	Open = 1,
	True = Open
}

/// <summary>
/// Nomal and Normal are the same state; both spellings are used.
/// </summary>
public enum RoomTemperatureType {
	Normal = 0,
	Nomal = Normal,
	Cold = 1
}

public enum RoomHumidityType {
	Nomal,
	Wet
}

public enum RoomSoundType {
	Nomal,
	Noisy
}

/// <summary>
/// Which room-popup action is in progress.
/// </summary>
public enum RoomButtonType {
	None,
	Equipment,
	Move,
	Train,
	Skill,
	Search
}

/// <summary>
/// Room items without levels, in ItemID order.
/// </summary>
public enum NoLvItemType {
	WetMachine = 1,
	DryMachine = 2,
	AirFresh = 3
}
