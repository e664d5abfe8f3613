/*
 * Shows a sale badge in a normal or special animator state; both starters store the sprite
 * resource that later frame changes read from.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaleAnimation : MonoBehaviour
{
    public Animator SaleAnimator;
    public Image ImgSale;

    SaleResources TempSaleRs;

    public void StartSaleNormalAnimation(SaleResources Rs)
    {
        this.gameObject.SetActive(true);
        TempSaleRs = Rs;
        SaleAnimator.Rebind();
        SaleAnimator.Play("SaleIdle", 0, 0);
    }

    public void StartSaleSpecialAnimation(SaleResources Rs)
    {
        this.gameObject.SetActive(true);
        TempSaleRs = Rs;
        SaleAnimator.Rebind();
        SaleAnimator.Play("SaleSpecial", 0, 0);
    }

    /// <summary>
    /// Needs one of the Start methods first, since they set the resource this reads.
    /// </summary>
    public void ChangeImgSale(int index)
    {
        ImgSale.sprite = TempSaleRs.SaleIcon[index];
        ImgSale.SetNativeSize();
    }

    public void HideSaleAnimation()
    {
        this.gameObject.SetActive(false);
    }
}
