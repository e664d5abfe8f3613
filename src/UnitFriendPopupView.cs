/*
 * Sets the title and detail text of a friend-unit popup and holds no other state.
 */
using UnityEngine;using System.Collections;using UnityEngine.UI;

public class UnitFriendPopupView : MonoBehaviour
{
    public Text TitleTxt;
    public Text DetailTxt;

    public void SetTitleTxt(string output)
    {
        TitleTxt.text = output;
    }

    public void SetDetailTxt(string output)
    {
        DetailTxt.text = output;
    }

}
