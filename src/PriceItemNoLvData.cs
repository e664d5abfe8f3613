/*
 * Serializable price entry for an item, keyed by an id, a NoLvItemType and a name, with one price;
 * Clone copies all four values into a new instance.
 */
using UnityEngine;


[System.Serializable]
public class PriceItemNoLvData
{
	public int ItemID;
	public NoLvItemType Type;
	public string ItemName;
	public int PriceItem;

	public PriceItemNoLvData ()
	{
	}

	public PriceItemNoLvData(int id, NoLvItemType type, string name, int price)
	{
		this.ItemID = id;
		this.Type = type;
		this.ItemName = name;
		this.PriceItem = price;
	}

	public PriceItemNoLvData Clone ()
	{
		return new PriceItemNoLvData {
			ItemID = this.ItemID,
			Type = this.Type,
			ItemName = this.ItemName,
			PriceItem = this.PriceItem
		};
	}
}
