/*
 * Fires a spinning pet projectile from a fixed start point. InitPetAttack picks the sprite by
 * one-based pet id, stores the damage and launches two half-second tweens at once: a full
 * 360-degree turn and a slide to x = -10. The projectile returns to its pool when the slide ends
 * or when it hits an Enemy-tagged collider. On a hit it plays a sound for pets 1 and 2 and deals
 * its damage.
 */
using UnityEngine;
using MitaVik;
using UnityEngine.UI;
using AnimationExtensions;

public class PetAttack : MonoBehaviour {
    public Sprite[] spriteAttack;
    public RectTransform rect;
    private float damgeAttack;
    private int idPet;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	
	}

    public void InitPetAttack (int idpet, float damge) {
        damgeAttack = damge;
        idPet = idpet;

        GetComponent<Image> ().sprite = spriteAttack[idPet - 1];
        // The rect is fetched again here, replacing any Inspector value, before the start position
        // is set.
        rect = GetComponent<RectTransform> ();
        rect.anchoredPosition = new Vector2 (170, -325);
        MoveAttack ();
    }

    void MoveAttack () {
		// value runs from 0 to 1 over 0.5 seconds, so the rotation goes from 0 to 360 degrees in
		// the same time as the slide.
		LeanTween.value (this.gameObject, 0, 1, 0.5f).setOnUpdate ( (float value) => {
			this.gameObject.GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0, 0, value * 360));
		});
        LeanTween.moveX (rect, -10, 0.5f).setOnComplete ( () => {
            this.gameObject.Recycle ();
        });
    }


    void OnTriggerEnter2D (Collider2D other) {
        if (other.tag == "Enemy") {
            // Pets other than 1 and 2 hit silently but still deal damage.
            if (idPet == 1) {
                SoundManager.Instance.PlaySE("magic_fire");
            } else if (idPet == 2) {
                SoundManager.Instance.PlaySE("magic_wind");
            }
             other.GetComponent<EnemyOntrigger>().HandleWhenGetDamge (damgeAttack, false);
             this.gameObject.Recycle ();
        }
    }
}
