/*
 * Sets up one fire tile. Slot indexes below 9 use FireList[0] and the rest use FireList[1], so
 * index 8 takes the first entry and 9 the second. The view then gets its position, that entry's
 * background and icon, and starts with the icon hidden until ShowFireIcon(true) is called.
 */
using UnityEngine;

[RequireComponent(typeof(FireView))]
public class FireController : MonoBehaviour {

	public FireView View;

    private int index;

    private FireResources TempFireRs;

    public void InitFireObject(int j, Vector2 pos)
    {
        index = j;
        if (index < 9)
            TempFireRs = Singleton<ResourcesManager>.Instance.FireList[0];
        else
            TempFireRs = Singleton<ResourcesManager>.Instance.FireList[1];
        View.SetPositionFireObject(pos);
        View.SetFireBg(TempFireRs.FireBg);
        View.SetFireIcon(TempFireRs.FireIcon);
        ShowFireIcon(false);
    }

    public void ShowFireIcon(bool isShow){
        View.ShowFireIcon(isShow);
    }
}
