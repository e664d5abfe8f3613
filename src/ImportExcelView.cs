/*
 * Holds the UI references the controller uses: writes output text, moves a RectTransform and reads
 * the typed file name.
 */
using UnityEngine;
using UnityEngine.UI;

// 顯示輸出
public class ImportExcelView : MonoBehaviour
{
    public Text TextConten;
    public RectTransform RectTrans;

    public InputField FileName;

    public void ShowText(string ouput)
    {
        this.TextConten.text = ouput;
    }

    public void SetPosistion(Vector2 vt)
    {
        this.RectTrans.anchoredPosition = vt;
    }

    public string GetFiLeName()
    {
        return this.FileName.text;
    }
}
