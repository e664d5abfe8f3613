/*
 * Activates a level marker, starts its icon animation and places it. It then wires the view's tap
 * callback to PopupController's GoToUnitDie; ShowLevelObject only toggles it on or off.
 */
using UnityEngine;

[RequireComponent(typeof(LevelObjectView))]
public class LevelObjectController : MonoBehaviour
{
    public LevelObjectView View;

    public void InitLevelObject(Vector2 pos){
        gameObject.SetActive(true);
        View.SetIconAnimation();
        View.SetPosLevelObject(pos);
        View.LevelCb = GoToLevel;
    }

    public void GoToLevel(){
        Singleton<PopupController>.Instance.GoToUnitDie();
    }

    public void ShowLevelObject(bool isShow){
        gameObject.SetActive(isShow);
    }
}
