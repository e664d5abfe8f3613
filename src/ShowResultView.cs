/*
 * Fills a result panel. It sets the notification sprite and writes the exp, coin and stone
 * amounts, adding '#' after coins and '$' after stones.
 */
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

	public void SetExpNumber(int exp){
		ExpNumber.text = exp.ToString();
	}

	public void SetCoinNumber(int coin){
		CoinNumber.text = coin + "#";
	}

	public void SetStoneNumber(int stone){
		StoneNumber.text = stone + "$";
	}
}
