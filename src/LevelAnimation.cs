/*
 * Plays a level badge animation whose frames come from the shared level sprite list in the
 * ResourcesManager singleton, starting on frame 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelAnimation : MonoBehaviour
{
    public Animator LevelAnimator;
    public Image ImgLevel;

    public void StartLevelAnimation()
    {
        this.gameObject.SetActive(true);
        ChangeImgLevel(0);
        LevelAnimator.Rebind();
        LevelAnimator.Play("LevelIdle",0,0);
    }

    public void ChangeImgLevel(int index)
    {
        ImgLevel.sprite = ResourcesManager.Instance.LevelList[index];
        ImgLevel.SetNativeSize();
    }

    public void CloseLevelAnimation()
    {
        this.gameObject.SetActive(false);
    }
}
