/*
 * Plays a five-frame flame effect for a pet and damages any Enemy-tagged collider it touches while
 * active. InitFire stores the damage and the pet, loads the frames, activates the object and
 * starts the coroutine. The coroutine swaps frames every 0.12 seconds, returns the pet to idle on
 * the last frame, then deactivates itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FireDragon : MonoBehaviour {

	private Sprite[] fire;
	private float time = 0.12f;
	private PetController pet;
    public float damgeFire;

	public void InitFire (float damge, PetController currentPet) {
		SoundManager.Instance.PlaySE("flame");
		pet = currentPet;
		damgeFire = damge;
		// Index 4 is the fifth PetList entry, and its Skill array needs at least five sprites for
		// the coroutine.
		fire = ResourcesManager.Instance.PetList[4].Skill;
		this.gameObject.SetActive (true);
		StartCoroutine (Animation ());
	}

	public IEnumerator Animation () {
		//fire 1
		GetComponent<Image> ().sprite = fire [0];
		yield return new WaitForSeconds (time);

		//fire 2
		GetComponent<Image> ().sprite = fire [1];
		yield return new WaitForSeconds (time);

		//fire 3
		GetComponent<Image> ().sprite = fire [2];
		yield return new WaitForSeconds (time);

		//fire 4
		GetComponent<Image> ().sprite = fire [3];
		yield return new WaitForSeconds (time);

		GetComponent<Image> ().sprite = fire [4];
		// The pet switches to idle before the final wait, so its idle frames resume while the last
		// flame frame is still showing.
		pet.petAnimation.CurrentAnimation = pet.petAnimation.IDLE;
		yield return new WaitForSeconds (time);
		this.gameObject.SetActive (false);
	}


	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "Enemy") {
           // Damage is applied on every trigger entry while the flame is active, so each enemy it
           // touches is hit separately.
           other.GetComponent<EnemyOntrigger>().HandleWhenGetDamge (damgeFire, false);       
		}
	}
}
