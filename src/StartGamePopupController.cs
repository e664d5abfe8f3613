/*
 * Runs the popup shown before a battle, which displays the current stage-scene label and title and
 * lets the player step back or forward through scenes before confirming. Stepping changes
 * LocalStorage.StageCurrent and SceneCurrent, with 8 scenes per stage and stages capped at 16, and
 * then redraws the popup. The yes and no actions are supplied by whoever opens it.
 */
using UnityEngine;

[RequireComponent(typeof(StartGamePopupView))]
public class StartGamePopupController : MonoBehaviour {
    public StartGamePopupView View;
    public PopupAnimation StartAnimation;

    /// <summary>
    /// Back and forward are handled here. The caller's goOutFight becomes the "no" action and
    /// comeOnFight the "yes" action.
    /// </summary>
    public void InitStartPopup(CallBack goOutFight, CallBack comeOnFight) {
        gameObject.SetActive(true);
        SetViewStartPopup();
        StartAnimation.StartPopupAnimation();
        View.BackCB = GoToBack;
        View.ComeCB = GoToCome;
        View.NoCB = goOutFight;
        View.YesCB = comeOnFight;
    }

    public void SetViewStartPopup()
    {
        if (!TutorialController.IsTutorial)
            View.SetNumberText(LocalStorage.StageCurrent + "-" + LocalStorage.SceneCurrent);
        else View.SetNumberText("1-0");
        // The title index is (stage - 1) * 8 + scene - 1, so stage 2 scene 3 reads entry 10.
        View.SetMessageText(TutorialController.IsTutorial ? "チュートリアル" : Singleton<LoadJsonGameData>.Instance.ListEnemyStage[(LocalStorage.StageCurrent - 1) * 8 + LocalStorage.SceneCurrent - 1].Title + "\n戦闘を開始しますか？");

        // ArrowList[0] is used on a side with no step available and ArrowList[1] on a side with
        // one. When only 1-1 is unlocked, both arrows use ArrowList[0].
        if (LocalStorage.StageMax == 1 && LocalStorage.SceneMax == 1)
        {
            View.SetArrowBack(Singleton<ResourcesManager>.Instance.ArrowList[0]);
            View.SetArrowCome(Singleton<ResourcesManager>.Instance.ArrowList[0]);
        }
        else if (LocalStorage.StageCurrent == 1 && LocalStorage.SceneCurrent == 1)
        {
            View.SetArrowBack(Singleton<ResourcesManager>.Instance.ArrowList[0]);
            View.SetArrowCome(Singleton<ResourcesManager>.Instance.ArrowList[1]);
        }
        else if (LocalStorage.StageCurrent == LocalStorage.StageMax && LocalStorage.SceneCurrent == LocalStorage.SceneMax)
        {
            View.SetArrowBack(Singleton<ResourcesManager>.Instance.ArrowList[1]);
            View.SetArrowCome(Singleton<ResourcesManager>.Instance.ArrowList[0]);
        }
        else
        {
            View.SetArrowBack(Singleton<ResourcesManager>.Instance.ArrowList[1]);
            View.SetArrowCome(Singleton<ResourcesManager>.Instance.ArrowList[1]);
        }
    }

    /// <summary>
    /// At 1-1 only the tap sound plays. Otherwise the stage steps back, the popup is redrawn and
    /// the first enemy is shown.
    /// </summary>
    public void GoToBack() {
        if (LocalStorage.StageCurrent == 1 && LocalStorage.SceneCurrent == 1) {
            Singleton<SoundManager>.Instance.PlaySE("tap_1");
            return;
        }
        Singleton<SoundManager>.Instance.PlaySE("tap_1");

        BackSceneStage();
        SetViewStartPopup();
        Singleton<PopupController>.Instance.ShowEnemyFirst();
    }

    public void GoToCome() {
        if (LocalStorage.StageCurrent == LocalStorage.StageMax && LocalStorage.SceneCurrent == LocalStorage.SceneMax) {
            Singleton<SoundManager>.Instance.PlaySE("tap_1");
            return;
        }
        Singleton<SoundManager>.Instance.PlaySE("tap_1");

        ComeSceneStage();
        SetViewStartPopup();
        Singleton<PopupController>.Instance.ShowEnemyFirst();
    }

    /// <summary>
    /// Steps back one scene, or moves to scene 8 of the previous stage, so 3-1 becomes 2-8. At 1-1
    /// nothing changes, but the header level is still refreshed.
    /// </summary>
    public void BackSceneStage() {
        if (LocalStorage.StageCurrent >= 1)
        {
            if (LocalStorage.SceneCurrent > 1)
            {
                LocalStorage.SceneCurrent--;
            }
            else if (LocalStorage.StageCurrent != 1)
            {
                LocalStorage.StageCurrent--;
                LocalStorage.SceneCurrent = 8;
            }
            Singleton<PopupController>.Instance.HeaderGame.ShowLevelOfGame();
        }
    }


    /// <summary>
    /// Steps forward one scene, or moves to scene 1 of the next stage, so 2-8 becomes 3-1. Stage 16
    /// scene 8 stays put. The StageMax limit is enforced only by GoToCome.
    /// </summary>
    public void ComeSceneStage() {
        if (LocalStorage.StageCurrent <= 16)
        {
            if (LocalStorage.SceneCurrent < 8)
            {
                LocalStorage.SceneCurrent++;
            }
            else if (LocalStorage.StageCurrent != 16)
            {
                LocalStorage.StageCurrent++;
                LocalStorage.SceneCurrent = 1;
            }
            Singleton<PopupController>.Instance.HeaderGame.ShowLevelOfGame();
        }
    }

    public void CloseStartPopup() {
        gameObject.SetActive(false);
    }
}
