/*
 * Places one stair image: InitStairObject sets its position and picks the sprite by index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using HedgehogTeam.EasyTouch;

[RequireComponent(typeof(StairView))]
public class StairController : MonoBehaviour
{
    #region Commons
    public StairView View;

    private int tempIndex;
    #endregion

    #region InitObject

    public void InitStairObject(int i, Vector2 pos)
    {
        this.tempIndex = i;

        this.View.SetPositionStairObject(pos);

        // i indexes StairList directly (0-based), so it must be within that list.
        this.View.SetStairIcon(Singleton<ResourcesManager>.Instance.StairList[tempIndex]);
    }

    #endregion

    #region ActiveObjects

    public void HideGameObject(bool isHide)
    {
        // The flag is inverted: true hides the object.
        this.gameObject.SetActive(!isHide);
    }

    #endregion

}
