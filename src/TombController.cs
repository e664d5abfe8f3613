/*
 * Shows the marker for one grave and lets the player tap it during preparation to start the
 * revival flow. InitTombObject sets the position and light icon, shows the marker only when a dead
 * unit is recorded, and hooks the tap to GoToGrave. ShowAgainGraveData repeats the visibility
 * check.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using HedgehogTeam.EasyTouch;

[RequireComponent(typeof(TombView))]
public class TombController : MonoBehaviour
{
    #region Commons
    public TombView View;

    public int GraveID;

    private TombResources TombImage;

    private string UnitName;
    #endregion

    #region InitObjects

    public void InitTombObject(GraveData Data, Vector2 pos)
    {
        this.GraveID = Data.GraveID;

        this.View.SetPositionTombOject(pos);

        SetColorGraveView(GraveType.Light);

        // UnitDieID 0 means no unit lies in this grave, so the object is hidden.
        if (Data.UnitDieID == 0)
        {
            ShowGameObject(false);
        }
        else
        {
            ShowGameObject(true);
        }

        View.TombCb = GoToGrave;
    }

    public void SetColorGraveView(GraveType graveType)
    {
        // When SaleUpgradeGraveID is 5 the second tomb set is used, otherwise the first. Light
        // picks that set's Normal sprite and Dark its Hight sprite; any other GraveType leaves the
        // icon as it was.
        if (LocalStorage.SaleUpgradeGraveID == 5)
        {
            TombImage = Singleton<ResourcesManager>.Instance.TombList[1];
        }
        else
        {
            TombImage = Singleton<ResourcesManager>.Instance.TombList[0];
        }

        if (graveType == GraveType.Light)
        {
            View.SetTombIcon(TombImage.Normal);
        }
        else if (graveType == GraveType.Dark)
        {
            View.SetTombIcon(TombImage.Hight);
        }
    }

    public void ShowAgainGraveData(GraveData Data)
    {
        if (Data.UnitDieID == 0)
        {
            ShowGameObject(false);
        }
        else
        {
            ShowGameObject(true);
        }
    }

    #endregion

    #region Event

    public void GoToGrave()
    {
        // Taps do nothing outside PlayMode.Prepair.
        if (AppMannager.Mode == PlayMode.Prepair)
        {
            Singleton<SoundManager>.Instance.PlaySE("tap_1");

            Singleton<StartGameController>.Instance.ShowUnitGraveWhenRevival(GraveID);
            if (TutorialController.IsTutorial)
            {
                Singleton<PopupController>.Instance.tutorial.InitPartTutorial();
            }
        }  
    }

    #endregion

    #region ActiveObjects

    public void ShowGameObject(bool isShow)
    {
        gameObject.SetActive(isShow);
    }

    #endregion
}
