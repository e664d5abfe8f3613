/*
 * Shows a number label; InitNumberUnlock activates the object before the view sets its position
 * and the number.
 */
using UnityEngine;

[RequireComponent(typeof(NumberUnlockView))]
public class NumberUnlockController : MonoBehaviour
{
    public NumberUnlockView View;

    public void InitNumberUnlock(Vector2 pos, int number)
    {
        ShowNumberController(true);
        View.SetPositionNumberUnlock(pos);
        View.SetNumber(number);
    }

    public void ShowNumberController(bool isShow)
    {
        gameObject.SetActive(isShow);
    }
}
