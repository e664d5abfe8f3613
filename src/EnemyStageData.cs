/*
 * Serializable record of the enemy set-up for one stage and scene: nineteen phase values, Phase0
 * to Phase18, plus a title. The separate fields hold the data as loaded or constructed, while
 * ListPhases exposes the same values by index. The two are linked only when SetListPhase runs, so
 * it must be called after the fields are filled and again after any of them change.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EnemyStageData
{
	public int Stage;
	public int Scene;
	public int Phase0;
	public int Phase1;
	public int Phase2;
	public int Phase3;
	public int Phase4;
	public int Phase5;
	public int Phase6;
	public int Phase7;
	public int Phase8;
	public int Phase9;
	public int Phase10;
	public int Phase11;
	public int Phase12;
	public int Phase13;
	public int Phase14;
	public int Phase15;
	public int Phase16;
	public int Phase17;
	public int Phase18;
	public string Title;

	/// <summary>
	/// Created with 19 slots, one per Phase field; all are zero until SetListPhase copies the
	/// fields in, since neither constructor fills the array.
	/// </summary>
	public int [] ListPhases = new int[19];
	

	public EnemyStageData ()
	{
	}

	public EnemyStageData(int stage, int scene, int phase0, int phase1, int phase2, int phase3, int phase4, int phase5, int phase6, int phase7, int phase8, int phase9, int phase10, int phase11, int phase12, int phase13, int phase14, int phase15, int phase16, int phase17, int phase18, string title)
	{
		this.Stage = stage;
		this.Scene = scene;
		this.Phase0 = phase0;
		this.Phase1 = phase1;
		this.Phase2 = phase2;
		this.Phase3 = phase3;
		this.Phase4 = phase4;
		this.Phase5 = phase5;
		this.Phase6 = phase6;
		this.Phase7 = phase7;
		this.Phase8 = phase8;
		this.Phase9 = phase9;
		this.Phase10 = phase10;
		this.Phase11 = phase11;
		this.Phase12 = phase12;
		this.Phase13 = phase13;
		this.Phase14 = phase14;
		this.Phase15 = phase15;
		this.Phase16 = phase16;
		this.Phase17 = phase17;
		this.Phase18 = phase18;
		this.Title = title;
	}

	/// <summary>
	/// Copies Phase0 to Phase18 into ListPhases[0] to ListPhases[18], so index i equals Phase i;
	/// for example, with Phase3 = 5, ListPhases[3] becomes 5. Later edits to a Phase field are not
	/// reflected until this runs again.
	/// </summary>
	public void SetListPhase()
	{
		this.ListPhases [0] = this.Phase0;
		this.ListPhases [1] = this.Phase1;
		this.ListPhases [2] = this.Phase2;
		this.ListPhases [3] = this.Phase3;
		this.ListPhases [4] = this.Phase4;
		this.ListPhases [5] = this.Phase5;
		this.ListPhases [6] = this.Phase6;
		this.ListPhases [7] = this.Phase7;
		this.ListPhases [8] = this.Phase8;
		this.ListPhases [9] = this.Phase9;
		this.ListPhases [10] = this.Phase10;
		this.ListPhases [11] = this.Phase11;
		this.ListPhases [12] = this.Phase12;
		this.ListPhases [13] = this.Phase13;
		this.ListPhases [14] = this.Phase14;
		this.ListPhases [15] = this.Phase15;
		this.ListPhases [16] = this.Phase16;
		this.ListPhases [17] = this.Phase17;
		this.ListPhases [18] = this.Phase18;
	}
}
