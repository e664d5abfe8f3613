/*
 * Shows one enemy's icon and name, choosing the name and stair sprites from the enemy ID and the
 * current stage and scene. A tap is passed to the header's fight transition, but only after
 * InitEnemyFirst has run, because its closing ShowGray(false) is what enables tapping.
 */
using UnityEngine;
using System.Security.Cryptography;

public class EnemyFirstController : MonoBehaviour {

	public EnemyAnimation EnemyIcon;
	public GameObject ImgTap;
	private bool canTap;

	public UnityEngine.UI.Text name;
	
	void Update(){
		// Runs every frame, so the name hides as soon as either dark popup backdrop becomes
		// active.
		if(Singleton<PopupController>.Instance.BgBlack.gameObject.activeInHierarchy || Singleton<PopupController>.Instance.BgBlackFull.gameObject.activeInHierarchy){
			this.name.gameObject.SetActive (false);
		}else{
			this.name.gameObject.SetActive (true);
		}
	}


	public void InitEnemyFirst(EnemyData enemyData){
		EnemyStairResources enemyStairResources;
		if(enemyData.EnemyID != 13){
			name.text = enemyData.EnemyName;

			if(enemyData.EnemyID <= 3){
				foreach(var x in InputEnemyData.ListNameBrave){
					// The scene key is (StageCurrent - 1) * 8 + SceneCurrent, so stage 2, scene 3
					// gives 11. The first matching entry wins.
					if(x.scene == (LocalStorage.StageCurrent - 1) * 8 + LocalStorage.SceneCurrent){
						name.text = x.name;
						break;
					}
				}
			}
			enemyStairResources = Singleton<ResourcesManager>.Instance.EnemyList[enemyData.EnemyID - 1].EnemyStair[0];
		}else{
			// Stages above 8 use half the stage with integer division, so stage 12 uses boss name
			// 6 and stair index 5.
			name.text = InputEnemyData.GetNameBoss(LocalStorage.StageCurrent <= 8 ? LocalStorage.StageCurrent : LocalStorage.StageCurrent / 2);
			enemyStairResources = Singleton<ResourcesManager>.Instance.EnemyList[enemyData.EnemyID - 1].EnemyStair[LocalStorage.StageCurrent <= 8 ? LocalStorage.StageCurrent - 1: LocalStorage.StageCurrent / 2 - 1];
		}

		this.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-285,351);

		this.gameObject.SetActive (true);
		EnemyIcon.InitAnimation (enemyStairResources);
		EnemyIcon.MoveAnimation ();
		ShowGray (false);
	}

	public void HideEnemyFirst(){
		this.gameObject.SetActive (false);

	}

	public void ShowGray(bool isShow){
		EnemyIcon.ShowGray (isShow);
		if (isShow) {
			canTap = false;
		} else {
			canTap = true;
			
		}
		
	}


	public void GoToControl(){
		if (canTap) {
			Singleton<PopupController>.Instance.HeaderGame.GoToFight();
		}
	}
}
