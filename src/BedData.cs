/*
 * Plain serializable record for one bed entry: an id, a LevelType level, a satisfaction amount and
 * a price, with Clone returning a new instance holding the same four values.
 */
using UnityEngine;


[System.Serializable]
public class BedData
{
	public int ID;
	public LevelType Level;
	public int Satisfy;
	public int PriceOfItem;

	public BedData ()
	{
	}

	public BedData(int id, LevelType level, int satisfy, int price)
	{
		this.ID = id;
		this.Level = level;
		this.Satisfy = satisfy;
		this.PriceOfItem = price;
	}

	public BedData Clone ()
	{
		return new BedData {
			ID = this.ID,
			Level = this.Level,
			Satisfy = this.Satisfy,
			PriceOfItem= this.PriceOfItem
		};
	}
}
