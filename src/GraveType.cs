public enum GraveType {
	Light,
	Dark
}

public enum TombType {
	Small,
	Nomal,
	Big
}
