/// <summary>
/// Set by the rename path before the scene reloads, so the name-entry screen opens again.
/// </summary>
public static class ConstantData {

	public static bool IsChangeUserName;
}
