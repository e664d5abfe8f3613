/*
 * Runs the footer: the Buy and Other buttons, six deck buttons, a 30-ball row of red or black
 * stone markers, and the cost labels. In Prepair mode each deck button opens or closes that deck's
 * popup. In Fight mode it selects the deck only when it is not reloading and enough red stones are
 * held. NumberStoneRed is the shared count: it starts at 7 or 10, grows by one every five seconds
 * in Fight mode up to 30, and is raised or lowered by the callers of IncreaseBallFollowEnemy and
 * ReShowUseBall. Each change is followed by repainting the balls and relighting the deck buttons.
 * InitFooterController must run first to wire the View callbacks and build ListButton.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Unity adds a FooterView to the same object when this component is added. The public View field
/// still has to be assigned.
/// </summary>
[RequireComponent(typeof(FooterView))]
public class FooterController : MonoBehaviour {
	public FooterView View;

	public GameObject ListBallComponent;
	public GameObject BallPrefab;
	/// <summary>
	/// Balls sit ten to a row, each row 24 units below the last. See ShowAllBallObjectBlack.
	/// </summary>
	private const float X_DISTANCE_BALL = 17f;
	private const float Y_DISTANCE_BALL = -24f;

	public GameObject ListCoinComponent;
	public GameObject NumberUnlockPrefab;
	private const float X_DISTANCE_NUMBER = 75f;
	private const float Y_DISTANCE_NUMBER = 0f;

	/// <summary>
	/// Stone cost per deck index: decks 0 to 2 cost 2, decks 3 and 4 cost 3, and deck 5 costs 4.
	/// These match the thresholds in LightButtonTrap and the GoToDeck methods. Each cost label
	/// reads its own entry, so there can be no more than six labels.
	/// </summary>
	private int[] NumberUnlockArray = { 2, 2, 2, 3, 3, 4 };

	public List<BallController> ListBallController = new List<BallController>();
	public List<NumberUnlockController> ListNumberUnlockController = new List<NumberUnlockController>();

	/// <summary>
	/// Holds the popup that was open before CloseCurrentPopup, so a second tap on the same button
	/// only closes it.
	/// </summary>
	private int CurrentButton;

	/// <summary>
	/// Red stones available to spend. Ball i is painted red while i is below this value.
	/// </summary>
	public int NumberStoneRed;
	/// <summary>
	/// -1 means no deck is selected. Values 0 to 5 are the selected deck, and tapping that deck
	/// again clears the selection.
	/// </summary>
	public int indexDeckSelected;


	private Vector2 START_POS_BALL = new Vector2(-72f,29f);
	private Vector2 START_POS_NUMBER = new Vector2(-188f, -20f);


	public List<Image> ListButton = new List<Image>();


	/// <summary>
	/// The order matters: callbacks are wired before any tap can arrive, and the stone count is
	/// reset before SetFooterViewStart paints balls from it.
	/// </summary>
	public void InitFooterController() {

		ShowFooterGame(true);

		View.SetOtherImg(Singleton<ResourcesManager>.Instance.OtherList[0]);

		View.BuyCb = new OnTap(GoToBuy);
		View.OtherCb = new OnTap(GoToOther);

		View.Deck0Cb = new OnTap(GoToDeck0);
		View.Deck1Cb = new OnTap(GoToDeck1);
		View.Deck2Cb = new OnTap(GoToDeck2);
		View.Deck3Cb = new OnTap(GoToDeck3);
		View.Deck4Cb = new OnTap(GoToDeck4);
		View.Deck5Cb = new OnTap(GoToDeck5);


		NumberStoneRed = GetNumberUnlockDefault ();
		indexDeckSelected = -1;
		SetFooterViewStart ();
		AddListButton ();

	}


	/// <summary>
	/// Sale ID 6 starts the player with 10 stones. Any other sale starts with 7.
	/// </summary>
	private int GetNumberUnlockDefault(){
		if(Singleton<AppMannager>.Instance.CurrentSaleID == 6){
			return 10;
		}else{
			return 7;
		}
	}

	/// <summary>
	/// A five-second LeanTween value tween whose completion adds one stone (capped at 30) and then
	/// calls this method again. The chain stops at the first completion that finds the mode is no
	/// longer Fight.
	/// </summary>
	private void IncreaseBallFollowTime(){
		if (AppMannager.Mode == PlayMode.Fight) {
			LeanTween.value (gameObject, 0, 1, 5).setOnComplete (() => {
				if(AppMannager.Mode == PlayMode.Fight){
					if(NumberStoneRed < 30){
						NumberStoneRed++;
						ReLoadTrapAndBall();	
					}
				}
				IncreaseBallFollowTime();
			});
		}

	}

	/// <summary>
	/// Adds and then clamps at 30, so 28 plus 5 gives 30.
	/// </summary>
	public void IncreaseBallFollowEnemy(int numberBall){
		NumberStoneRed += numberBall;
		NumberStoneRed = NumberStoneRed < 30 ? NumberStoneRed : 30;
		ReLoadTrapAndBall();
	}


	//Xu ly icon trap
	public void LightButtonTrap(){


		// Each deck follows the same rule. Below its cost it gets image 0. At or above its cost it
		// gets image 1, but only while its slider is exactly 0; otherwise the current image stays.
		if (NumberStoneRed >= 2) {
			if (View.slider0.value == 0)
				View.SetDeck0Img(1, true);
		} else {
			View.SetDeck0Img(0, true);
		}
		
		if (NumberStoneRed >= 2) {
			if (View.slider1.value == 0)
				View.SetDeck1Img(1, true);
		} else {
			View.SetDeck1Img(0, true);
		}
		
		if (NumberStoneRed >= 2) {
			if (View.slider2.value == 0)
				View.SetDeck2Img(1, true);
		} else {
			View.SetDeck2Img(0, true);
		}
		
		if (NumberStoneRed >= 3) {
			if (View.slider3.value == 0)
				View.SetDeck3Img(1, true);
		} else {
			View.SetDeck3Img(0, true);
		}
		
		if (NumberStoneRed >= 3) {
			if (View.slider4.value == 0)
				View.SetDeck4Img(1, true);
		} else {
			View.SetDeck4Img(0, true);
		}
		
		if (NumberStoneRed >= 4) {
			if (View.slider5.value == 0)
				View.SetDeck5Img(1, true);
		} else {
			View.SetDeck5Img(0, true);
		}


	}

	/// <summary>
	/// Clears the selection, hides all three kinds of trap area and restores the deck images.
	/// </summary>
	public void ResetSelectItem(){
		indexDeckSelected = -1;
		Singleton<StartGameController>.Instance.HideAllAreaTrapRope ();
		Singleton<StartGameController>.Instance.HideAllAreaTrapEnemy ();
		Singleton<StartGameController>.Instance.HideAllAreaTrapRoom ();
		View.ResetImage ();
	}

	/// <summary>
	/// Image 2 marks the selected deck. An index outside 0 to 5 changes nothing.
	/// </summary>
	public void RedButtonDecoy(int index){
		if (index == 0) {
			View.SetDeck0Img (2, true);
		} else if (index == 1) {
			View.SetDeck1Img (2, true);
		} else if (index == 2) {
			View.SetDeck2Img (2, true);
		} else if (index == 3) {
			View.SetDeck3Img (2, true);
		} else if (index == 4) {
			View.SetDeck4Img (2, true);
		} else if (index == 5) {
			View.SetDeck5Img (2, true);
		}
	}


	//xu ly so luong da de dung trap
	public void ShowAllNumberUnlock(){
		// Each label is placed at the local offset (12, -18) and shows the cost at the same index
		// in NumberUnlockArray.
		int tempLenght = ListNumberUnlockController.Count;
		for(int i = 0 ; i < tempLenght ; i ++){
			ListNumberUnlockController[i].InitNumberUnlock(new Vector2(12, -18f) , NumberUnlockArray[i]);
			ListNumberUnlockController[i].ShowNumberController(true);
		}
	}

	public NumberUnlockController CreateNewNumberUnlockController(Transform parent){
		GameObject tempArea = NumberUnlockPrefab.Spawn (parent);
		// Resets the scale after parenting so the spawned object is not left at another scale.
		tempArea.transform.localScale = Vector3.one;
		return tempArea.GetComponent<NumberUnlockController> ();
	}

	public void HideAllNumberUnlock(){
		int tempLenght = ListNumberUnlockController.Count;
		for(int i = 0 ; i < tempLenght ; i ++){
			ListNumberUnlockController[i].ShowNumberController(false);
		}
	}



	//xu ly so luong da de dung trap
	public void ShowAllBallObjectBlack(){

		// The first call builds the 30 balls. Later calls reset the stone count to the default and
		// show the existing balls black again. Both paths then repaint the red balls and start the
		// five-second growth timer.
		if (ListBallController.Count == 0) {
			for (int i = 0; i < 30; i++) {
				// Ball 13 lands at (-72 + 3 * 17, 29 - 24) = (-21, 5).
				Vector2 tempPos = START_POS_BALL + new Vector2 ((i % 10) * X_DISTANCE_BALL, (i / 10) * Y_DISTANCE_BALL);
				BallController tempController = CreateNewBallController (ListBallComponent.transform);
				tempController.InitBallObject (tempPos, Singleton<ResourcesManager>.Instance.BallList.Black);
				ListBallController.Add (tempController);
			}
		} else {

			NumberStoneRed = GetNumberUnlockDefault ();

			int tempLenght = ListBallController.Count;
			for (int i = 0; i < tempLenght; i++) {
				ListBallController [i].ShowBallController (true);
				ListBallController [i].SetAgainBallIcon (Singleton<ResourcesManager>.Instance.BallList.Black);
			}
		}

		ReLoadTrapAndBall ();
		IncreaseBallFollowTime ();
	}

	public BallController CreateNewBallController(Transform parent){
		GameObject tempArea = BallPrefab.Spawn (parent);
		tempArea.transform.localScale = Vector3.one;
		return tempArea.GetComponent<BallController> ();
	}

	/// <summary>
	/// Balls are repainted before the deck buttons are relit. Both read NumberStoneRed.
	/// </summary>
	public void ReLoadTrapAndBall(){
		ReLoadBallIcon ();
		LightButtonTrap ();
	}

	/// <summary>
	/// Only in Fight mode. With 7 stones, balls 0 to 6 turn red and the rest turn black. Each room
	/// then refreshes its unit images for the new count.
	/// </summary>
	private void ReLoadBallIcon(){
		if (AppMannager.Mode == PlayMode.Fight) {
			Sprite RedBall = Singleton<ResourcesManager>.Instance.BallList.Red;
			Sprite BlackBall = Singleton<ResourcesManager>.Instance.BallList.Black;
			for(int i = 0 ; i < ListBallController.Count ; i ++){
				if(ListBallController[i] != null){
					if(i < NumberStoneRed){
						ListBallController[i].SetAgainBallIcon(RedBall);
					}else{
						ListBallController[i].SetAgainBallIcon(BlackBall);

					}	
				}
			}
			foreach(RoomController tempRoomController in Singleton<StartGameController>.Instance.ListRoom){
				tempRoomController.ShowUnitImgFollowBall();
			}
		}
	}

	//Xu ly ve lai qua dung ban dau
	public void ShowAgainRedBall(){
		// Only turns the first NumberStoneRed balls red and never blackens any, so it relies on
		// ShowAgainBlackBall or ReLoadBallIcon for the rest.
		if (AppMannager.Mode == PlayMode.Fight) {
			Sprite RedBall = Singleton<ResourcesManager>.Instance.BallList.Red;
			for(int i = 0 ; i < ListBallController.Count ; i ++){
				if(ListBallController[i] != null){
					if(i < NumberStoneRed){
						ListBallController[i].SetAgainBallIcon(RedBall);
					}
				}
			}
		}

	}

	public void ShowAgainBlackBall(){
		if (AppMannager.Mode == PlayMode.Fight) {
			Sprite BlackBall = Singleton<ResourcesManager>.Instance.BallList.Black;
			for(int i = 0 ; i < ListBallController.Count ; i ++){
				if(ListBallController[i] != null){
					if(i < NumberStoneRed){
						ListBallController[i].SetAgainBallIcon(BlackBall);
					}
				}
			}
		}
	}

	/// <summary>
	/// Resets the stone count to the default before hiding the balls, so the next Fight start
	/// begins from it.
	/// </summary>
	public void HideAllBall(){
		NumberStoneRed = GetNumberUnlockDefault ();


		int tempLength = ListBallController.Count;
		for(int i = 0 ; i < tempLength ; i ++){
			ListBallController[i].ShowBallController(false);
		}
	}



	public void GoToBuy(){
		if(AppMannager.Mode != PlayMode.None){
			// Read before CloseCurrentPopup, because closing changes the current popup. If it was
			// already BUY, the tap just closes it and plays tap_2.
			CurrentButton = Singleton<AppMannager>.Instance.CurrentMainPopup;
			Singleton<PopupController>.Instance.CloseCurrentPopup();
			if(CurrentButton != PopupName.BUY){
				Singleton<PopupController>.Instance.OpenOnePopupButton(PopupName.BUY,TrapType.None, null,false,"window");
			}else{
				Singleton<SoundManager>.Instance.PlaySE("tap_2");
			}	
		}

	}

	public void GoToOther(){
		if(AppMannager.Mode != PlayMode.None){
			CurrentButton = Singleton<AppMannager>.Instance.CurrentMainPopup;
			Singleton<PopupController>.Instance.CloseCurrentPopup();
			if(CurrentButton != PopupName.OTHER){
				Singleton<PopupController>.Instance.OpenOnePopupButton(PopupName.OTHER,TrapType.None, null,false,"tap_1");
			}else{
				Singleton<SoundManager>.Instance.PlaySE("tap_2");
			}
		}
	}

	/// <summary>
	/// In Prepair mode this toggles the BUSH popup and passes GoToFakeDeck0 as its callback. In
	/// Fight mode a tap while the slider is reloading is ignored with no sound. Too few stones
	/// plays tap_1.
	/// </summary>
	public void GoToDeck0(){
		if(AppMannager.Mode != PlayMode.None){
			if (AppMannager.Mode == PlayMode.Prepair) {
				CurrentButton = Singleton<AppMannager>.Instance.CurrentMainPopup;
				Singleton<PopupController>.Instance.CloseCurrentPopup();
				if(CurrentButton != PopupName.BUSH){
					Singleton<PopupController>.Instance.OpenOnePopupButton(PopupName.BUSH,TrapType.TrapRope, new CallBack(GoToFakeDeck0),false,"window");
				}else{
					Singleton<SoundManager>.Instance.PlaySE("tap_2");
				}	
			} else if (AppMannager.Mode == PlayMode.Fight) {
				if (!View.slider0.GetComponent<Reload>().isReloading) {
					if (NumberStoneRed >= 2) {
						SelectDeck (0, TrapType.TrapRope, Singleton<StartGameController>.Instance.BodyGame.ShowAllAreaTrapRope);
						//Check tutorial
						if (TutorialController.IsTutorial) {
							Singleton<PopupController>.Instance.tutorial.InitPartTutorial ();
						}
					} else {

						Singleton<SoundManager>.Instance.PlaySE ("tap_1");
					}
				}
			}
		}
	}

	/// <summary>
	/// The same toggle as the Prepair branch of GoToDeck0, but it opens the popup with the flag set
	/// to true and with no callback.
	/// </summary>
	private void GoToFakeDeck0(){
		if(AppMannager.Mode != PlayMode.None){
			if (AppMannager.Mode == PlayMode.Prepair) {
				CurrentButton = Singleton<AppMannager>.Instance.CurrentMainPopup;
				Singleton<PopupController>.Instance.CloseCurrentPopup();
				if(CurrentButton != PopupName.BUSH){
					Singleton<PopupController>.Instance.OpenOnePopupButton(PopupName.BUSH,TrapType.TrapRope, null,true,"window");
				}else{
					Singleton<SoundManager>.Instance.PlaySE("tap_2");
				}	
			} 
		}
	}

	public void GoToDeck1(){
		if(AppMannager.Mode != PlayMode.None){
			if (AppMannager.Mode == PlayMode.Prepair) {
				CurrentButton = Singleton<AppMannager>.Instance.CurrentMainPopup;
				Singleton<PopupController>.Instance.CloseCurrentPopup();
				if(CurrentButton != PopupName.STOME){
					Singleton<PopupController>.Instance.OpenOnePopupButton(PopupName.STOME,TrapType.TrapBat, new CallBack(GoToFakeDeck1),false,"window");
				}else{
					Singleton<SoundManager>.Instance.PlaySE("tap_2");
				}	
			} else if (AppMannager.Mode == PlayMode.Fight) {
				if (!View.slider1.GetComponent<Reload>().isReloading) {
					if (NumberStoneRed >= 2) {
						SelectDeck (1, TrapType.TrapBat, Singleton<StartGameController>.Instance.BodyGame.ShowAllAreaTrapRope);
						//Check tutorial
						if (TutorialController.IsTutorial) {
							Singleton<PopupController>.Instance.tutorial.InitPartTutorial ();
						}
					} else {

						Singleton<SoundManager>.Instance.PlaySE ("tap_1");
					}
				}
			}
		}
	}

	public void GoToFakeDeck1(){
		if(AppMannager.Mode != PlayMode.None){
			if (AppMannager.Mode == PlayMode.Prepair) {
				CurrentButton = Singleton<AppMannager>.Instance.CurrentMainPopup;
				Singleton<PopupController>.Instance.CloseCurrentPopup();
				if(CurrentButton != PopupName.STOME){
					Singleton<PopupController>.Instance.OpenOnePopupButton(PopupName.STOME,TrapType.TrapBat, null,true,"window");
				}else{
					Singleton<SoundManager>.Instance.PlaySE("tap_2");
				}	
			}
		}
	}

	public void GoToDeck2(){
		if(AppMannager.Mode != PlayMode.None){
			if (AppMannager.Mode == PlayMode.Prepair) {
				CurrentButton = Singleton<AppMannager>.Instance.CurrentMainPopup;
				Singleton<PopupController>.Instance.CloseCurrentPopup();
				if(CurrentButton != PopupName.WAX){
					Singleton<PopupController>.Instance.OpenOnePopupButton(PopupName.WAX,TrapType.TrapWall, new CallBack(GoToFakeDeck2),false,"window");
				}else{
					Singleton<SoundManager>.Instance.PlaySE("tap_2");
				}	
			} else if (AppMannager.Mode == PlayMode.Fight) {
				if (!View.slider2.GetComponent<Reload>().isReloading) {
					if (NumberStoneRed >= 2) {
						SelectDeck (2, TrapType.TrapWall, Singleton<StartGameController>.Instance.BodyGame.ShowAllAreaTrapEnemy);
					} else {
						Singleton<SoundManager>.Instance.PlaySE ("tap_1");
					}
				}
			}
		}
	}

	public void GoToFakeDeck2(){
		if(AppMannager.Mode != PlayMode.None){
			if (AppMannager.Mode == PlayMode.Prepair) {
				CurrentButton = Singleton<AppMannager>.Instance.CurrentMainPopup;
				Singleton<PopupController>.Instance.CloseCurrentPopup();
				if(CurrentButton != PopupName.WAX){
					Singleton<PopupController>.Instance.OpenOnePopupButton(PopupName.WAX,TrapType.TrapWall, null,true,"window");
				}else{
					Singleton<SoundManager>.Instance.PlaySE("tap_2");
				}	
			}
		}
	}

	public void GoToDeck3(){
		if(AppMannager.Mode != PlayMode.None){
			if (AppMannager.Mode == PlayMode.Prepair) {
				CurrentButton = Singleton<AppMannager>.Instance.CurrentMainPopup;
				Singleton<PopupController>.Instance.CloseCurrentPopup();
				if(CurrentButton != PopupName.PIPE){
					Singleton<PopupController>.Instance.OpenOnePopupButton(PopupName.PIPE,TrapType.TrapSaw, new CallBack(GoToFakeDeck3),false,"window");
				}else{
					Singleton<SoundManager>.Instance.PlaySE("tap_2");
				}	
			} else if (AppMannager.Mode == PlayMode.Fight) {
				// A tap while reloading, or with no unit that wants a saw, plays tap_1. Selection
				// also needs 3 stones and LocalStorage.CheckUseStoneUseSaw.
				if (!View.slider3.GetComponent<Reload>().isReloading && Singleton<StartGameController>.Instance.IsHaveUnitWantSaw()) {
					if (NumberStoneRed >= 3 && LocalStorage.CheckUseStoneUseSaw()) {
						SelectDeck (3, TrapType.TrapSaw, Singleton<StartGameController>.Instance.BodyGame.ShowAllAreaTrapRoom);

						//Check tutorial
						if (TutorialController.IsTutorial) {
							Singleton<PopupController>.Instance.tutorial.InitPartTutorial ();
						}
					} else {

						Singleton<SoundManager>.Instance.PlaySE ("tap_1");
					}
				} else {
					Singleton<SoundManager>.Instance.PlaySE ("tap_1");
				}
			}
		}
	}

	public void GoToFakeDeck3(){
		if(AppMannager.Mode != PlayMode.None){
			if (AppMannager.Mode == PlayMode.Prepair) {
				CurrentButton = Singleton<AppMannager>.Instance.CurrentMainPopup;
				Singleton<PopupController>.Instance.CloseCurrentPopup();
				if(CurrentButton != PopupName.PIPE){
					Singleton<PopupController>.Instance.OpenOnePopupButton(PopupName.PIPE,TrapType.TrapSaw, null,true,"window");
				}else{
					Singleton<SoundManager>.Instance.PlaySE("tap_2");
				}	
			}
		}
	}

	public void GoToDeck4(){
		if(AppMannager.Mode != PlayMode.None){
			if (AppMannager.Mode == PlayMode.Prepair) {
				CurrentButton = Singleton<AppMannager>.Instance.CurrentMainPopup;
				Singleton<PopupController>.Instance.CloseCurrentPopup();
				if(CurrentButton != PopupName.CHAIR){
					Singleton<PopupController>.Instance.OpenOnePopupButton(PopupName.CHAIR,TrapType.TrapShield, new CallBack(GoToFakeDeck4),false,"window");
				}else{
					Singleton<SoundManager>.Instance.PlaySE("tap_2");
				}	
			} else if (AppMannager.Mode == PlayMode.Fight) {
				if (!View.slider4.GetComponent<Reload>().isReloading) {
					// The unit check sits inside the stone condition, so any failure plays tap_1,
					// but a tap while reloading stays silent.
					if (NumberStoneRed >= 3 && LocalStorage.CheckUseStoneUseShied() && Singleton<StartGameController>.Instance.IsHaveUnitWantShied()) {
						SelectDeck (4, TrapType.TrapShield, Singleton<StartGameController>.Instance.BodyGame.ShowAllAreaTrapRoom);
					} else {

						Singleton<SoundManager>.Instance.PlaySE ("tap_1");
					}
				}
			}
		}
	}

	public void GoToFakeDeck4(){
		if(AppMannager.Mode != PlayMode.None){
			if (AppMannager.Mode == PlayMode.Prepair) {
				CurrentButton = Singleton<AppMannager>.Instance.CurrentMainPopup;
				Singleton<PopupController>.Instance.CloseCurrentPopup();
				if(CurrentButton != PopupName.CHAIR){
					Singleton<PopupController>.Instance.OpenOnePopupButton(PopupName.CHAIR,TrapType.TrapShield, null,true,"window");
				}else{
					Singleton<SoundManager>.Instance.PlaySE("tap_2");
				}	
			} 
		}
	}

	public void GoToDeck5(){
		if(AppMannager.Mode != PlayMode.None){
			if (AppMannager.Mode == PlayMode.Prepair) {
				CurrentButton = Singleton<AppMannager>.Instance.CurrentMainPopup;
				Singleton<PopupController>.Instance.CloseCurrentPopup();
				if(CurrentButton != PopupName.BARREL){
					Singleton<PopupController>.Instance.OpenOnePopupButton(PopupName.BARREL,TrapType.TrapDemon, new CallBack(GoToFakeDeck5),false,"window");
				}else{
					Singleton<SoundManager>.Instance.PlaySE("tap_2");
				}	
			} else if (AppMannager.Mode == PlayMode.Fight) {
				// As with deck 3, a tap while reloading, or with no unit that wants a drink, plays
				// tap_1.
				if (!View.slider5.GetComponent<Reload>().isReloading && Singleton<StartGameController>.Instance.IsHaveUnitWantDrink()) {
					if (NumberStoneRed >= 4) {
						SelectDeck (5, TrapType.TrapDemon, Singleton<StartGameController>.Instance.BodyGame.ShowAllAreaTrapDrink);
					} else {

						Singleton<SoundManager>.Instance.PlaySE ("tap_1");
					}
				} else {
					Singleton<SoundManager>.Instance.PlaySE ("tap_1");
				}
			}
		}
	}

	public void GoToFakeDeck5(){
		if(AppMannager.Mode != PlayMode.None){
			if (AppMannager.Mode == PlayMode.Prepair) {
				CurrentButton = Singleton<AppMannager>.Instance.CurrentMainPopup;
				Singleton<PopupController>.Instance.CloseCurrentPopup();
				if(CurrentButton != PopupName.BARREL){
					Singleton<PopupController>.Instance.OpenOnePopupButton(PopupName.BARREL,TrapType.TrapDemon, null, true, "window");
				}else{
					Singleton<SoundManager>.Instance.PlaySE("tap_2");
				}	
			} 
		}
	}



	/// <summary>
	/// Choosing a new deck hides every area, records the choice, marks that deck with image 2 and
	/// shows the areas for trapType through the delegate. A null delegate is skipped. Choosing the
	/// same deck again deselects it. No stones are spent here.
	/// </summary>
	public void SelectDeck(int idDeck , TrapType trapType , ShowAllAreaTrap showAllAreaTrap){
		if (indexDeckSelected != idDeck) {
			Singleton<SoundManager>.Instance.PlaySE ("tap_1");
			Singleton<StartGameController>.Instance.HideAllAreaTrapEnemy ();
			Singleton<StartGameController>.Instance.HideAllAreaTrapRope ();
			Singleton<StartGameController>.Instance.HideAllAreaTrapRoom ();
			indexDeckSelected = idDeck;
			View.ResetImage ();
			RedButtonDecoy (idDeck);
			if (showAllAreaTrap != null) {
				showAllAreaTrap (trapType);
			}
		} else {
			Singleton<SoundManager>.Instance.PlaySE ("tap_2");
			ResetSelectItem ();
		}

	}

	/// <summary>
	/// The order is required: blacken the old count, lower it, then paint the new count red. With 9
	/// stones and 3 used, balls 0 to 8 turn black, then balls 0 to 5 turn red.
	/// </summary>
	public void ReShowUseBall(int numberBallUsed){
		ShowAgainBlackBall ();
		NumberStoneRed -= numberBallUsed;
		ShowAgainRedBall ();
		LightButtonTrap ();
		foreach(RoomController tempRoomController in Singleton<StartGameController>.Instance.ListRoom){
			tempRoomController.ShowUnitImgFollowBall();
		}
	}



	/// <summary>
	/// In Fight mode this also starts the growth timer through ShowAllBallObjectBlack. In modes
	/// other than Fight and Prepair only the deck images are reset.
	/// </summary>
	public void SetFooterViewStart(){
		SetDeckNormal ();
		if (AppMannager.Mode == PlayMode.Fight) {
			View.SetHideBuyAndOtherButton (false);
			ShowAllBallObjectBlack ();
			ShowAllNumberUnlock ();
			ShowAgainRedBall ();
		} else if (AppMannager.Mode == PlayMode.Prepair) {
			HideAllBall ();
			HideAllNumberUnlock ();
			View.SetHideBuyAndOtherButton (true);
		}
	}

	/// <summary>
	/// Puts every deck on image 1 with the flag false, before the mode-specific setup.
	/// </summary>
	public void SetDeckNormal(){
		View.SetDeck0Img (1, false);
		View.SetDeck1Img (1, false);
		View.SetDeck2Img (1, false);
		View.SetDeck3Img (1, false);
		View.SetDeck4Img (1, false);
		View.SetDeck5Img (1, false);
	}

	public void AddListButton(){
		// The list order sets the indices used by ShowOneButtonWhite: 0 is Buy, 1 is Other, and 2
		// to 7 are decks 0 to 5.
		ListButton = new List<Image> ();
		ListButton.Add (View.BuyImg);
		ListButton.Add (View.OtherImg);
		ListButton.Add (View.Deck0Img);
		ListButton.Add (View.Deck1Img);
		ListButton.Add (View.Deck2Img);
		ListButton.Add (View.Deck3Img);
		ListButton.Add (View.Deck4Img);
		ListButton.Add (View.Deck5Img);
	}


	public void ShowAllButtonWhite(){
		for(int i = 0 ; i < ListButton.Count ; i ++){
			ListButton [i].color = Color.white;
		}
	}

	public void ShowAllButtonGray(){
		for(int i = 0 ; i < ListButton.Count ; i ++){
			ListButton [i].color = Color.gray;
		}
	}

	/// <summary>
	/// Index 4 leaves only deck 2 white. An index outside the list grays every button.
	/// </summary>
	public void ShowOneButtonWhite(int index){
		for(int i = 0 ; i < ListButton.Count ; i ++){
			if(index == i){
				ListButton [i].color = Color.white;
			}else{
				ListButton [i].color = Color.gray;
			}
		}
	}

	public void ShowFooterGame(bool isShow){
		this.gameObject.SetActive (isShow);
	}



}
