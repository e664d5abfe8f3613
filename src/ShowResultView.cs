using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShowResultView : MonoBehaviour {
	public Image NotificationImg;

	public Text ExpNumber;

	public Text CoinNumber;

	public Text StoneNumber;

	public void SetNotificationImg(Sprite sp){
		NotificationImg.sprite = sp;
	}

	public void SetExpNumber(int temp){
		ExpNumber.text = temp.ToString();
	}

	public void SetCoinNumber(int temp){
		CoinNumber.text = temp + "#";
	}

	public void SetStoneNumber(int temp){
		StoneNumber.text = temp + "$";
	}
}
