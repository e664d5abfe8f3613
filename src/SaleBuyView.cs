/*
 * Shows a sale banner: an optional logo image, an info text, and an icon animated from a
 * SaleResources set.
 */
using UnityEngine;using System.Collections;using UnityEngine.UI;

public class SaleBuyView : MonoBehaviour
{
    public Image SaleLogo;
    public Text SaleInfo;
    public SaleAnimation SaleIcon;

    public void SetSaleLogo(Sprite sp = null)
    {
        // Null, the default, hides the logo but leaves its old sprite assigned.
        if(null == sp)
        {
            SaleLogo.gameObject.SetActive(false);
        } else
        {
            SaleLogo.gameObject.SetActive(true);
            SaleLogo.sprite = sp;
        }
    }

    public void SetSaleInfo(string output)
    {
        SaleInfo.text = output;
    }

    public void SetSaleIcon(SaleResources SaleRs)
    {
        SaleIcon.StartSaleNormalAnimation(SaleRs);
    }

}
