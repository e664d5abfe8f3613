/*
 * Shows an attack icon as a single sprite, or cycles it through a resource's sprite array while
 * the animator plays a rotate state.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttackAnimation : MonoBehaviour
{
    public Animator AttackAnimator;
    public Image AttackIcon;

    public EnemyAttackResources AttackRs;

    int indexIncreate, sizeList, index;

    public void InitNoneAnimation(Sprite sp)
    {
        AttackIcon.sprite = sp;
        AttackIcon.SetNativeSize();
    }

    public void InitAnimation(EnemyAttackResources tempAttackRs)
    {
        AttackRs = tempAttackRs;
        sizeList = AttackRs.AttackIcon.Length;
        index = 0;
        indexIncreate = 0;
        // start
        AttackIcon.sprite = AttackRs.AttackIcon[0];
        AttackIcon.SetNativeSize();
        AttackAnimator.Rebind();
        AttackAnimator.Play("RotateIdle");
    }

    /// <summary>
    /// Needs InitAnimation first. With three sprites, calls show 0, 1, 2, 0, so the first call
    /// repeats the initial sprite.
    /// </summary>
    public void ChangeAttackIcon()
    {
        index = indexIncreate % sizeList;
        AttackIcon.sprite = AttackRs.AttackIcon[index];
        AttackIcon.SetNativeSize();
        indexIncreate++;
    }
}
