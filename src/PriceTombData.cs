/*
 * Serializable record of a tomb entry's id, TombType and price, with Clone returning a separate
 * instance holding the same three values.
 */
using UnityEngine;

[System.Serializable]
public class PriceTombData
{
	public int TombID;
	public TombType Type;
	public int PriceTomb;

	public PriceTombData ()
	{
	}

	public PriceTombData(int id, TombType type, int price)
	{
		this.TombID = id;
		this.Type = type;
		this.PriceTomb = price;
	}

	public PriceTombData Clone ()
	{
		return new PriceTombData {
			TombID = this.TombID,
			Type = this.Type,
			PriceTomb = this.PriceTomb
		};
	}
}
