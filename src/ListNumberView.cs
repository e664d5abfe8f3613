/*
 * Writes four counters into Text fields, each as the number followed by a fixed suffix, so 40
 * coins show as 40#.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListNumberView : MonoBehaviour {

    #region Declare gameobject
	public Text NumberStageLevel;
	public Text NumberTicket;
	public Text NumberStone;
	public Text NumberCoin;
	#endregion

    #region Initialization

    #region Set Number
    public void SetNumberStageLevel(int stageId, int levelId)
    {
        // Joins the two ids with a dash, so stage 3 and level 5 show as 3-5.
        NumberStageLevel.text = stageId + "-" + levelId;
    }

	public void SetNumberTicket(int output)
	{
		NumberTicket.text = output + "%";
	}

	public void SetNumberStone(int output)
	{
		NumberStone.text = output + "$";
	}

	public void SetNumberCoin(int output)
	{
		NumberCoin.text = output + "#";
	}
	#endregion

    #endregion
}
