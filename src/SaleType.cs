/// <summary>
/// The values equal SaleData.SaleID.
/// </summary>
public enum SaleType {
	SaleType1 = 1,
	SaleType2 = 2,
	SaleType3 = 3,
	SaleType4 = 4,
	SaleType5 = 5,
	SaleType6 = 6
}

/// <summary>
/// SaleStart and SaleBuy both open the salesman's offer; SaleSetting opens the settings screen.
/// </summary>
public enum SalePopupType {
	SaleStart = 0,
	SaleBuy = SaleStart,
	SaleSetting = 1
}
