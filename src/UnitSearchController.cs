/*
 * Places a unit icon at a given position and shows a stone count next to it; tapping hands control
 * to PopupController.GoToUnitDie.
 */
using UnityEngine;

[RequireComponent(typeof(UnitSearchView))]
public class UnitSearchController : MonoBehaviour {

	public UnitSearchView View;
	private UnitLevelResources TempUnitRs;

	public void InitUnitSearch (Vector2 pos, int unitID, int unitLevel, int unitLevelSkill, int coinSearch, int stoneSearch) {
		//activate game object
		gameObject.SetActive(true);
		//init resources for icon of unit
		TempUnitRs = ResourcesManager.Instance.UnitList[unitID - 1].UnitLevel[unitLevelSkill];
		// The icon resource is chosen by 1-based unit id and skill level, so unitID 1 maps to
		// UnitList[0].
		View.SetUnitIcon (TempUnitRs);
		// Init position
		View.SetPositionUnitSearch (pos);
		//init number of icon
		SetTextNumber (coinSearch, stoneSearch);
	}

	public void SetTextNumber (int coin, int stone) {
		View.SetNumberStone (stone);
	}

	public void GoToUnitDie () {
		PopupController.Instance.GoToUnitDie ();
	}

	public void HideUnitSearch () {
		gameObject.SetActive (false);
	}
}
