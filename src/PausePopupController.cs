/*
 * Runs the pause popup. InitPausePopup sets the message, hides the confirm panel and binds the
 * view's four buttons. Stop opens the confirm panel, restart resumes through the header, and no
 * hides the panel. Yes closes the popup, resets room search flags and rental status, then leaves
 * the fight.
 */
using UnityEngine;

[RequireComponent(typeof(PausePopupView))]
public class PausePopupController : MonoBehaviour
{
    public PausePopupView View;
    public PopupAnimation ConfirmAnimation;

    // Use this for initialization
    public void InitPausePopup()
    {
        gameObject.SetActive(true);
        View.SetMessage("この戦闘で死んだ住民は戻ってきません\n" + "戦闘を中止しますか？");
        ShowPopupStop(false);
        View.StopCB = GoToStop;
        View.RestartCB = GoToRestart;
        View.NoCB = GoToNo;
        View.YesCB = GoToYes;
    }
    public void GoToStop()
    {
        ShowPopupStop(true);
    }
    public void GoToRestart()
    {
        Singleton<PopupController>.Instance.HeaderGame.ResumeGame();
    }
    public void GoToNo()
    {
        ShowPopupStop(false);
    }
    public void GoToYes()
    {
        Singleton<PopupController>.Instance.CloseCurrentPopup();

        for (int i = 0; i < 12; i++)
        {
            if (LocalStorage.ListRoomData[i].UnitSearch == 1)
            {
                // Room numbers are 1-based (i + 1), and storage is reloaded after each room whose
                // UnitSearch is reset to 0.
                LocalStorage.ChangeUnitSearch(i + 1, 0);
                LocalStorage.LoadDataFromLocalStorageToStartGame();
            }
        }

        LocalStorage.StatusRentUnit = 0;
        //更新戦闘中止
        Singleton<PopupController>.Instance.HeaderGame.GoOutFight();
    }
    public void ClosePausePopup()
    {
        gameObject.SetActive(false);
    }

    public void ShowPopupStop(bool isShow)
    {
        ConfirmAnimation.gameObject.SetActive(isShow);
        if (isShow)
        {
            ConfirmAnimation.StartPopupAnimation();
        }
    }
}
