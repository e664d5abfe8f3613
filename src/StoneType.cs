/// <summary>
/// The values are the indexes of the stone packs in the shop and in IAPComboManager's product ids.
/// </summary>
public enum StoneType {
	Stone01 = 0,
	Stone02 = 1,
	Stone03 = 2,
	Stone04 = 3
}

public enum BuyItemStatus {
	Success,
	Failed,
	Cancle
}
