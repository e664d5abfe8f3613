/*
 * Holds a pet's idle and attack frame arrays and draws one frame at a time from whichever array
 * CurrentAnimation refers to. InitAnimation loads both arrays, shows the first idle frame at
 * native size, rebinds the Animator and makes the image visible.
 */
using UnityEngine;
using MitaVik;
using UnityEngine.UI;

public class PetAnimation : MonoBehaviour {
	public Image ImagePet;
    public Sprite[] IDLE;
    public Sprite[] Attack;
    public Sprite[] CurrentAnimation;

    public void InitAnimation (int petID) {

        // petID is one-based, so pet 1 reads PetList[0].
        IDLE = ResourcesManager.Instance.PetList[petID - 1].Pet;
        Attack = ResourcesManager.Instance.PetList[petID - 1].Attack;
        ImagePet.sprite = IDLE[0];
		ImagePet.SetNativeSize ();
        CurrentAnimation = IDLE;
		GetComponent<Animator> ().Rebind ();
		ImagePet.gameObject.SetActive (true);
    }

    public void Animation (int i) {
        // i must be a valid index into whichever array CurrentAnimation currently refers to.
        ImagePet.sprite = CurrentAnimation[i];
    }
}
