/*
 * Shows a group of ending units. InitListUnitEnd places the object at a fixed anchored position,
 * activates it and then starts each unit's sprite loop.
 */
using UnityEngine;
using MitaVik;
using AnimationExtensions;
using System.Collections.Generic;
using UnityEngine.UI;

public class ListUnitEndController : MonoBehaviour {
	public List<UnitEndingController> listUnit;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void InitListUnitEnd () {
		this.gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (573, -311);
		this.gameObject.SetActive (true);
		// Activation must come first, because each unit's loop only runs while the unit is active
		// in the hierarchy.
		foreach (UnitEndingController unit in listUnit) {
			unit.InitUnitEnding ();
		}
	}

}
