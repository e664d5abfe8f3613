/*
 * A destructible skill object placed in a room, showing a unit's first skill sprite with its own
 * HP bar. It recycles itself once its HP reaches zero or below.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissSkillController : MonoBehaviour
{
    public Image ImgMissSkill;
    public Slider sliderHP;
    public float maxHpSkill;
    public float currentHp;
    public int IndexRoom;

    public void InitMissSkill(int indexRoom, int unitID, float valueHP, Vector2 pos){
        IndexRoom = indexRoom;
        gameObject.GetComponent<RectTransform>().anchoredPosition = pos;
        // UnitList is indexed by unitID - 1, so unit IDs start at 1.
        ImgMissSkill.sprite = Singleton<ResourcesManager>.Instance.UnitList[unitID-1].Skill[0];
        ImgMissSkill.SetNativeSize();
        maxHpSkill = valueHP;
        currentHp = valueHP;
        sliderHP.value = 1;
        gameObject.SetActive(true);
    }

    public void HandleWhenGetDamge(float damge){
        // Only 80% of each hit counts: 50 damage removes 40 HP, which on a 200 max drops the
        // slider by 0.2.
        currentHp -= damge * 0.8f;
        sliderHP.value = currentHp / maxHpSkill;
        if(currentHp <= 0) gameObject.Recycle();
    }
}
