/*
 * Serializable record of one sale offer: id, name, SaleType, two text fields for properties and
 * detail, and a coin amount.
 */
using UnityEngine;

[System.Serializable]
public class SaleData
{
	public int SaleID;
	public string SaleName;
	public SaleType Type;
	public string SaleProperties;
	public string SaleDetail;
	public int NumberCoin;

	public SaleData ()
	{
	}

	public SaleData(int saleID, string saleName, SaleType type, string saleProperties, string saleDetail, int numberCoin)
	{
		this.SaleID = saleID;
		this.SaleName = saleName;
		this.Type = type;
		this.SaleProperties = saleProperties;
		this.SaleDetail = saleDetail;
		this.NumberCoin = numberCoin;
	}

	/// <summary>
	/// Returns an independent copy; the strings are shared but immutable, so editing the copy's
	/// fields never changes the source.
	/// </summary>
	public SaleData Clone ()
	{
		return new SaleData {
			SaleID = this.SaleID,
			SaleName = this.SaleName,
			Type = this.Type,
			SaleProperties = this.SaleProperties,
			SaleDetail = this.SaleDetail,
			NumberCoin = this.NumberCoin
		};
	}
}
