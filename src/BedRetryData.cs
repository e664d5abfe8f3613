/*
 * Serializable record pairing a bed id and LevelType with a retry count; Clone builds a separate
 * instance with the same three values.
 */
using UnityEngine;

[System.Serializable]
public class BedRetryData
{
	public int ID;
	public LevelType Level;
	public int Retry;

	public BedRetryData ()
	{
	}

	public BedRetryData(int id, LevelType level, int retry)
	{
		this.ID = id;
		this.Level = level;
		this.Retry = retry;
	}

	public BedRetryData Clone ()
	{
		return new BedRetryData {
			ID = this.ID,
			Level = this.Level,
			Retry = this.Retry
		};
	}
}
