/*
 * Records which of four trap kinds are set for one spot outside a room; each slot holds either its
 * TrapType value cast to int or 0 for none. The Add methods and ChangeTrapOutRoom switch slots on
 * or off. ConvertTrapOutRoomDataToString and ConvertStringToTrapOutRoomData turn the record into
 * five underscore-joined numbers and back.
 */
using UnityEngine;


[System.Serializable]
public class TrapOutRoomData
{
	public int TrapOutRoomID;
	public int TrapRopeID;
	public int TrapBatID;
	public int TrapWallID;
	public int TrapBeatenID;

	public TrapOutRoomData()
	{

	}

	public TrapOutRoomData (int trapId, int ropeId, int batId, int wallId, int beatenId)
	{
		this.TrapOutRoomID = trapId;
		this.TrapRopeID = ropeId;
		this.TrapBatID = batId;
		this.TrapWallID = wallId;
		this.TrapBeatenID = beatenId;
	}

	/// <summary>
	/// Each Add method stores one fixed TrapType value when use is true and 0 otherwise, so these
	/// calls only ever put that value or 0 in their slot.
	/// </summary>
	public void AddTrapRope(bool use)
	{
		if (use) {
			this.TrapRopeID = (int)TrapType.TrapRope;
		} else {
			this.TrapRopeID = 0;
		}
	}

	public void AddTrapBat (bool use)
	{
		if (use) {
			this.TrapBatID = (int)TrapType.TrapBat;
		} else {
			this.TrapBatID = 0;
		}
	}

	public void AddTrapWall (bool use)
	{
		if (use) {
			this.TrapWallID = (int)TrapType.TrapWall;
		} else {
			this.TrapWallID = 0;
		}
	}

	public void AddTrapBeaten (bool use)
	{
		if (use) {
			// The beaten slot stores TrapType.TrapDemon.
			this.TrapBeatenID = (int)TrapType.TrapDemon;
		} else {
			this.TrapBeatenID = 0;
		}
	}

	/// <summary>
	/// Sets all four slots in one call, so a false argument clears a trap that was on;
	/// TrapOutRoomID is left as it is.
	/// </summary>
	public void ChangeTrapOutRoom(bool useTrapRope, bool useTrapBat, bool useTrapWall, bool useTrapBeaten)
	{
		this.AddTrapRope (useTrapRope);
		this.AddTrapBat (useTrapBat);
		this.AddTrapWall (useTrapWall);
		this.AddTrapBeaten (useTrapBeaten);
	}

    public TrapOutRoomData Clone ()
    {
        return new TrapOutRoomData {
            TrapOutRoomID = this.TrapOutRoomID,
            TrapRopeID = this.TrapRopeID,
            TrapBatID = this.TrapBatID,
            TrapWallID = this.TrapWallID,
            TrapBeatenID = this.TrapBeatenID
        };
    }

    /// <summary>
    /// Any failure, such as null input, fewer than five parts or a non-numeric part, returns null
    /// instead of throwing, so callers must check for null. Parts after the fifth are ignored; for
    /// example, "7_0_0_0_0" yields ID 7 with all four traps off.
    /// </summary>
    public static TrapOutRoomData ConvertStringToTrapOutRoomData(string input)
    {
        try
        {
            TrapOutRoomData data = new TrapOutRoomData();
            string[] items = input.Split('_');
            data.TrapOutRoomID = int.Parse(items[0]);
            data.TrapRopeID = int.Parse(items[1]);
            data.TrapBatID = int.Parse(items[2]);
            data.TrapWallID = int.Parse(items[3]);
            data.TrapBeatenID = int.Parse(items[4]);
            return data;
        }
        catch (System.Exception)
        {
            return null;
        }
    }

    public string ConvertTrapOutRoomDataToString()
    {
        // Writes the fields in the order the parser reads them, so the output parses back to equal
        // values.
        return (this.TrapOutRoomID + "_" + this.TrapRopeID + "_" + this.TrapBatID + "_" + this.TrapWallID + "_" + this.TrapBeatenID);
    }
}
