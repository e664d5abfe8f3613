using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup 20, opened from the watcher on the fort: the stage's information, one EnemyWatchController
/// per wave of the current stage and scene. PopupController closes it.
/// </summary>
public class WatcherController : MonoBehaviour
{
	public Text TitleTxt;
	/// <summary>
	/// One slot per possible wave, so 19 (Phase0..Phase18); slots left over are hidden.
	/// </summary>
	public List<EnemyWatchController> ListEnemyWatch = new List<EnemyWatchController>();

	public void InitWatcher()
	{
		gameObject.SetActive(true);
		TitleTxt.text = MessageData.WATCHER;

		int index = 0;
		// The tutorial fight does not use the stage table: it sends enemy types 9 and 4, in waves
		// 0 and 4 (StartGameController.CreateAllEnemyOfScene), for as long as GetEnemyFirst shows
		// its enemy.
		if (TutorialController.IsTutorial && LocalStorage.CurrentPartTutorial < 46) {
			ListEnemyWatch[index++].InitEnemyWatch(InputEnemyData.ListEnemyData[8], 0);
			ListEnemyWatch[index++].InitEnemyWatch(InputEnemyData.ListEnemyData[3], 4);
		} else {
			for (int i = 0; i < Singleton<LoadJsonGameData>.Instance.ListEnemyStage.Count; i++) {
				// Stages above 16 use the stage 16 rows, as in GetEnemyData; the first matching
				// row wins.
				EnemyStageData stage = Singleton<LoadJsonGameData>.Instance.ListEnemyStage[i];
				if ((LocalStorage.StageCurrent < 16 ? LocalStorage.StageCurrent : 16) == stage.Stage && LocalStorage.SceneCurrent == stage.Scene) {
					stage.SetListPhase();
					// Phase values are 1-based enemy types and 0 means no wave; the wave index is
					// passed on as the phase, as the fight does.
					for (int phase = 0; phase < stage.ListPhases.Length; phase++) {
						if (stage.ListPhases[phase] != 0) {
							ListEnemyWatch[index++].InitEnemyWatch(InputEnemyData.ListEnemyData[stage.ListPhases[phase] - 1], phase);
						}
					}
					break;
				}
			}
		}

		for (; index < ListEnemyWatch.Count; index++) {
			ListEnemyWatch[index].HideEnemy();
		}
	}
}
