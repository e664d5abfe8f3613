/*
 * Footer menu with Buy, Other and six deck buttons: each tap forwards to its OnTap callback when
 * set, and each deck has an Image and a Slider. SetDeckNImg uses its index to choose between
 * setting the slider, starting the Reload component on the slider, or swapping the deck image to
 * sprite 2 of that deck in ResourcesManager, while ResetImage puts all six images back to sprite
 * 1. ResourcesManager.Instance.DeckList must hold six decks of at least three sprites each for
 * these calls to stay in range.
 */
using UnityEngine;
using Excel;
using UnityEngine.UI;

public class FooterView : MonoBehaviour {

	#region Declare gameobject

	/// <summary>
	/// Any callback may be left null; its tap method then does nothing.
	/// </summary>
	public OnTap BuyCb;
	public OnTap OtherCb;
	public OnTap Deck0Cb;
	public OnTap Deck1Cb;
	public OnTap Deck2Cb;
	public OnTap Deck3Cb;
	public OnTap Deck4Cb;
	public OnTap Deck5Cb;

	//Dau ham buyimg, otherimg, deck0img, deck1img,... la dai dien cho cac button tren footer menu, daicien cho cac hinh anh tren do
	public Image BuyImg;
	public Image OtherImg;
	public Image Deck0Img;
	public Image Deck1Img;
	public Image Deck2Img;
	public Image Deck3Img;
	public Image Deck4Img;
	public Image Deck5Img;

	//Var slider la dia cho thanh slider tren cac button , co 6 thanh slider
	public Slider slider0;
	public Slider slider1;
	public Slider slider2;
	public Slider slider3;
	public Slider slider4;
	public Slider slider5;

	#endregion

	#region Initialization

	#region Function button tap

	public void TapBuyCb ()
	{
		if (BuyCb != null) {
			BuyCb ();
		}
	}

	public void TapOtherCb()
	{
		if (OtherCb != null) {
			OtherCb ();
		}
	}

	public void TapDeck0Cb()
	{
		if (Deck0Cb != null) {
			Deck0Cb();
		}
	}

	public void TapDeck1Cb()
	{
		if (Deck1Cb != null) {
			Deck1Cb();
		}
	}

	public void TapDeck2Cb()
	{
		if (Deck2Cb != null) {
			Deck2Cb();
		}
	}

	public void TapDeck3Cb()
	{
		if (Deck3Cb != null) {
			Deck3Cb();
		}
	}

	public void TapDeck4Cb()
	{
		if (Deck4Cb != null) {
			Deck4Cb();
		}
	}

	public void TapDeck5Cb()
	{
		if (Deck5Cb != null) {
			Deck5Cb();
		}
	}
	#endregion

	#region Set image button
	public void SetBuyImg(Sprite sp)
	{
		BuyImg.sprite = sp;
	}

	public void SetOtherImg(Sprite sp)
	{
		OtherImg.sprite = sp;
	}

	#endregion

	#region Set image slider

	//Set hinh anh cho cac thanh slide tren cac button
	public void SetDeck0Img(int index, bool ShowLoad = true)
	{
		// With ShowLoad false the index is used directly as the slider value, so 1 fills a slider
		// with range 0 to 1, and the image is left alone.
		if(ShowLoad == false)
		{
			slider0.value = (float)index;
			return;
		}
		// With ShowLoad true the index picks a step: 0 empties the slider, 1 starts the Reload on
		// the slider object, and any other value shows DeckList[0].Deck[2].
		if (index == 0) {
			slider0.value = 0;
		} else if(index == 1) {
			slider0.gameObject.GetComponent<Reload> ().ReloadImage (2);
		} else {
			Deck0Img.sprite = ResourcesManager.Instance.DeckList [0].Deck [2];
		}
	}

	public void SetDeck1Img(int index, bool ShowLoad = true)
	{
		if(ShowLoad == false)
		{
			slider1.value = (float)index;
			return;
		}
		if (index == 0) {
			slider1.value = 0;
		}else if (index == 1) {
			slider1.gameObject.GetComponent<Reload> ().ReloadImage (2);
		} else {
			Deck1Img.sprite = ResourcesManager.Instance.DeckList [1].Deck [2];
		}
	}

	public void SetDeck2Img(int index, bool ShowLoad = true)
	{
		if(ShowLoad == false)
		{
			slider2.value = (float)index;
			return;
		}
		if (index == 0) {
			slider2.value = 0;
		} else if (index == 1) {
			slider2.gameObject.GetComponent<Reload> ().ReloadImage (2);
		} else {
			Deck2Img.sprite = ResourcesManager.Instance.DeckList [2].Deck [2];
		}
	}

	public void SetDeck3Img(int index, bool ShowLoad = true)
	{
		if(ShowLoad == false)
		{
			slider3.value = (float)index;
			return;
		}
		if (index == 0) {
			slider3.value = 0;
		} else if(index == 1) {
			// Decks 3 and 4 pass 3 to ReloadImage and deck 5 passes 4, where decks 0 to 2 pass 2.
			slider3.gameObject.GetComponent<Reload> ().ReloadImage (3);
		} else {
			Deck3Img.sprite = ResourcesManager.Instance.DeckList [3].Deck [2];
		}
	}

	public void SetDeck4Img(int index, bool ShowLoad = true)
	{
		if (ShowLoad == false) {
			slider4.value = (float)index;
			return;
		}
		if (index == 0) {
			slider4.value = 0;
		} else if(index == 1) {
			slider4.gameObject.GetComponent<Reload> ().ReloadImage (3);
		} else {
			Deck4Img.sprite = ResourcesManager.Instance.DeckList [4].Deck [2];
		}
	}

	public void SetDeck5Img(int index, bool ShowLoad = true)
	{
		if (ShowLoad == false) {
			slider5.value = (float)index;
			return;
		}
		if (index == 0) {
			slider5.value = 0;
		} else if(index == 1) {
			slider5.gameObject.GetComponent<Reload> ().ReloadImage (4);
		} else {
			Deck5Img.sprite = ResourcesManager.Instance.DeckList [5].Deck [2];
		}
	}

	/// <summary>
	/// Sets every deck image to sprite 1 of its deck; the sliders keep their values.
	/// </summary>
	public void ResetImage()
	{
		Deck0Img.sprite = ResourcesManager.Instance.DeckList[0].Deck[1];
		Deck1Img.sprite = ResourcesManager.Instance.DeckList[1].Deck[1];
		Deck2Img.sprite = ResourcesManager.Instance.DeckList[2].Deck[1];
		Deck3Img.sprite = ResourcesManager.Instance.DeckList[3].Deck[1];
		Deck4Img.sprite = ResourcesManager.Instance.DeckList[4].Deck[1];
		Deck5Img.sprite = ResourcesManager.Instance.DeckList[5].Deck[1];
	}
	#endregion

	#region Set IsExitsActive of Img in Footer
	/// <summary>
	/// Shows or hides both buttons together; true shows them.
	/// </summary>
	public void SetHideBuyAndOtherButton(bool isShow)
	{
		BuyImg.gameObject.SetActive (isShow);
		OtherImg.gameObject.SetActive (isShow);
	}
	#endregion

	#endregion
}
