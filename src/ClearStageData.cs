/*
 * Serializable record of the clear rewards for one stage and scene (coins, a first-clear value,
 * boss coins, experience, tickets and four stair values); it has no Clone.
 */
using UnityEngine;

[System.Serializable]
public class ClearStageData
{
	public int Stage;
	public int Scene;
	public int CoinClear;
	public int FirstClear;
	public int CoinBoss;
	public int Experience;
	public int Ticket;
	public int Stair01;
	public int Stair02;
	public int Stair03;
	public int Stair04;

	public ClearStageData ()
	{
	}

	public ClearStageData(int stage, int scene, int coin, int firstClear, int protect, int experience, int ticket, int stair01, int stair02, int stair03, int stair04)
	{
		this.Stage = stage;
		this.Scene = scene;
		this.CoinClear = coin;
		this.FirstClear = firstClear;
		// The constructor parameter named protect is stored in CoinBoss, while coin goes to
		// CoinClear.
		this.CoinBoss = protect;
		this.Experience = experience;
		this.Ticket = ticket;
		this.Stair01 = stair01;
		this.Stair02 = stair02;
		this.Stair03 = stair03;
		this.Stair04 = stair04;
	}
}
