/*
 * Drives an enemy image between a walking and a stair-descent animator state, swaps its sprite
 * frames from a stair resource, and jitters the image up and down while descending. The isMove and
 * isDown flags alternate, so each state restarts only when switching from the other one.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyAnimation : MonoBehaviour 
{
    public Animator EnemyAnimator;
    public Image ImgEnemy;

    EnemyStairResources TempEnemyRs;
    
    bool isMove, isDown;

    /// <summary>
    /// Public so callers can stop the jitter; the next tween step then snaps the image back to
    /// local Y 0.
    /// </summary>
    public bool isVibrate;

    public void InitAnimation(EnemyStairResources EnemyRs)
    {
        TempEnemyRs = EnemyRs;
        isMove = true;
        isDown = true;
        isVibrate = true;
    }

    public void MoveAnimation()
    {
        if (isMove)
        {
            isMove = false;
            isDown = true;
            EnemyAnimator.Rebind();
            EnemyAnimator.Play("EnemyIdle",0,0);
        }
    }

    public void DownStairAnimation()
    {
        if (isDown)
        {
            isMove = true;
            isDown = false;
            EnemyAnimator.Rebind();
            EnemyAnimator.Play("EnemyDownIdle", 0, 0);

            isVibrate = true;
            VibrateEnemy();
        }
    }

    /// <summary>
    /// Ping-pongs with MoveIconDown every 0.06 seconds between local Y 2.4 and -1.2 for as long as
    /// isVibrate stays true.
    /// </summary>
    public void VibrateEnemy()
    {
        if (isVibrate)
        {
            LeanTween.moveLocalY(ImgEnemy.gameObject, 2.4f, 0.06f).setOnComplete(MoveIconDown);
        }
        else
        {
            LeanTween.moveLocalY(ImgEnemy.gameObject, 0f, 0);
        }
    }

    void MoveIconDown()
    {
        if (isVibrate)
        {
            LeanTween.moveLocalY(ImgEnemy.gameObject, -1.2f, 0.06f).setOnComplete(VibrateEnemy);
        }
        else
        {
            LeanTween.moveLocalY(ImgEnemy.gameObject, 0f, 0);
        }
    }

    public void ChangeImgEnemy(int index)
    {
        ImgEnemy.sprite = TempEnemyRs.EnemyIcon[index];
        ImgEnemy.SetNativeSize();
    }

    public void ChangeImgDownStair()
    {
        // Slot 2 of EnemyIcon holds the stair frame, so the array needs at least three sprites.
        ImgEnemy.sprite = TempEnemyRs.EnemyIcon[2];
        ImgEnemy.SetNativeSize();
    }

    public void ShowGray(bool isShow)
    {
        if (isShow)
        {
            ImgEnemy.color = Color.gray;
        }
        else
        {
            ImgEnemy.color = Color.white;
        }
    }
}
