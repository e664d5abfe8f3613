/*
 * Serializable record of one trap: id, name, support type, use count, eight per-level support
 * values and eight per-level prices. Level n's values sit in SupportOfLvn and PriceOfLvn. There is
 * no array or lookup method, so callers must pick the field for a level themselves.
 */
using UnityEngine;

[System.Serializable]
public class TrapData
{
	public int TrapID;
	public string TrapName;
	public int SupportType;
	public int NumberUse;
	/// <summary>
	/// These are eight separate fields rather than an array, so adding a ninth level means adding
	/// fields here, in the constructor and in Clone.
	/// </summary>
	public int SupportOfLv1;
	public int SupportOfLv2;
	public int SupportOfLv3;
	public int SupportOfLv4;
	public int SupportOfLv5;
	public int SupportOfLv6;
	public int SupportOfLv7;
	public int SupportOfLv8;
	public int PriceOfLv1;
	public int PriceOfLv2;
	public int PriceOfLv3;
	public int PriceOfLv4;
	public int PriceOfLv5;
	public int PriceOfLv6;
	public int PriceOfLv7;
	public int PriceOfLv8;

	public TrapData ()
	{
	}

	/// <summary>
	/// The 20 parameters are positional and all but name are ints: id, name, type, number, then
	/// slv1 to slv8, then plv1 to plv8. Swapping a support value with a price compiles but stores
	/// the wrong numbers.
	/// </summary>
	public TrapData(int id, string name, int type, int number, int slv1, int slv2, int slv3, int slv4, int slv5, int slv6, int slv7, int slv8, int plv1, int plv2, int plv3, int plv4, int plv5, int plv6, int plv7, int plv8)
	{
		this.TrapID = id;
		this.TrapName = name;
		this.SupportType = type;
		this.NumberUse = number;
		this.SupportOfLv1 = slv1;
		this.SupportOfLv2 = slv2;
		this.SupportOfLv3 = slv3;
		this.SupportOfLv4 = slv4;
		this.SupportOfLv5 = slv5;
		this.SupportOfLv6 = slv6;
		this.SupportOfLv7 = slv7;
		this.SupportOfLv8 = slv8;
		this.PriceOfLv1 = plv1;
		this.PriceOfLv2 = plv2;
		this.PriceOfLv3 = plv3;
		this.PriceOfLv4 = plv4;
		this.PriceOfLv5 = plv5;
		this.PriceOfLv6 = plv6;
		this.PriceOfLv7 = plv7;
		this.PriceOfLv8 = plv8;
	}

    /// <summary>
    /// Copies all twenty fields into a new instance, so callers can change a trap's values without
    /// touching the source.
    /// </summary>
    public TrapData Clone()
    {
        return new TrapData
        {
            TrapID = this.TrapID,
            TrapName = this.TrapName,
            SupportType = this.SupportType,
            NumberUse = this.NumberUse,
            SupportOfLv1 = this.SupportOfLv1,
            SupportOfLv2 = this.SupportOfLv2,
            SupportOfLv3 = this.SupportOfLv3,
            SupportOfLv4 = this.SupportOfLv4,
            SupportOfLv5 = this.SupportOfLv5,
            SupportOfLv6 = this.SupportOfLv6,
            SupportOfLv7 = this.SupportOfLv7,
            SupportOfLv8 = this.SupportOfLv8,
            PriceOfLv1 = this.PriceOfLv1,
            PriceOfLv2 = this.PriceOfLv2,
            PriceOfLv3 = this.PriceOfLv3,
            PriceOfLv4 = this.PriceOfLv4,
            PriceOfLv5 = this.PriceOfLv5,
            PriceOfLv6 = this.PriceOfLv6,
            PriceOfLv7 = this.PriceOfLv7,
            PriceOfLv8 = this.PriceOfLv8
        };
    }
}
