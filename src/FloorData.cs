/*
 * Serializable record for one floor entry, shaped like BedData (id, LevelType level, satisfaction
 * amount and price), with Clone returning a new instance holding the same values.
 */
using UnityEngine;

[System.Serializable]
public class FloorData
{
	public int ID;
	public LevelType Level;
	public int Satisfy;
	public int PriceOfItem;

	public FloorData ()
	{
	}

	public FloorData(int id, LevelType level, int satisfy, int price)
	{
		this.ID = id;
		this.Level = level;
		this.Satisfy = satisfy;
		this.PriceOfItem = price;
	}

	public FloorData Clone ()
	{
		return new FloorData {
			ID = this.ID,
			Level = this.Level,
			Satisfy = this.Satisfy,
			PriceOfItem = this.PriceOfItem
		};
	}
}
