/*
 * Serializable record giving, for an id and a SizeUnitType, a stone price and a retry count; it
 * has no Clone.
 */
using UnityEngine;

[System.Serializable]
public class PriceRetryData
{
	public int ID;
	public SizeUnitType Type;
	public int PriceStone;
	public int NumberRetry;

	public PriceRetryData ()
	{
	}

	public PriceRetryData(int id, SizeUnitType type, int price, int number)
	{
		this.ID = id;
		this.Type = type;
		this.PriceStone = price;
		this.NumberRetry = number;
	}
}
