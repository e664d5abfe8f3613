/*
 * Fills a watch card for one enemy: it picks the display name and the icon sprite set, shows the
 * first sprite and activates the card. EnemyID 13 takes its name and icon row from an index
 * derived from the stage and phase. Other IDs use their own name, replaced for IDs 3 or below by a
 * matching ListNameBrave entry, and the first EnemyStair row. ChangeImg changes frames only after
 * InitEnemyWatch has filled the sprite set.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyWatchController : MonoBehaviour
{
    public Text name;
    Image image;
    Sprite[] imgResource;

    public void InitEnemyWatch(EnemyData enemyData, int phase){
        // The Image is cached here, and ChangeImg uses it later.
        image = gameObject.GetComponent<Image>();
        if(enemyData.EnemyID != 13 ){
            name.text = enemyData.EnemyName;
            if(enemyData.EnemyID <= 3){
                foreach(NameBrave n in InputEnemyData.ListNameBrave)
                {
                    // Scene key = (StageCurrent - 1) * 8 + SceneCurrent, so stage 2, scene 3
                    // matches scene 11; the first match wins.
                    if (n.scene == (LocalStorage.StageCurrent - 1) * 8 + LocalStorage.SceneCurrent){
                        name.text = n.name;
                        break;
                    }
                }
            } 
            // EnemyList is indexed by EnemyID - 1, so IDs start at 1.
            imgResource = Singleton<ResourcesManager>.Instance.EnemyList[enemyData.EnemyID - 1].EnemyStair[0].EnemyIcon;
        }else{
            // Stages up to 8 use the stage itself; later stages use integer StageCurrent / 2 -
            // phase, e.g. stage 13, phase 1 gives 6 - 1 = 5.
            name.text = InputEnemyData.GetNameBoss(LocalStorage.StageCurrent <= 8 ? LocalStorage.StageCurrent : LocalStorage.StageCurrent / 2 - phase);
            // The icon row is that same index minus one, e.g. stage 5 gives row 4 and stage 13,
            // phase 1 also gives row 4.
            imgResource = Singleton<ResourcesManager>.Instance.EnemyList[enemyData.EnemyID - 1].EnemyStair[LocalStorage.StageCurrent <= 8 ?  LocalStorage.StageCurrent - 1 : LocalStorage.StageCurrent / 2 - phase - 1].EnemyIcon;
        }
        image.sprite = imgResource[0];
        gameObject.SetActive(true);
    }

    public void ChangeImg(int indexImg){
        // imgResource stays null until InitEnemyWatch runs, so an earlier call does nothing;
        // indexImg must fall inside the sprite array.
        if(imgResource != null){
            image.sprite = imgResource[indexImg];
            image.SetNativeSize();
        } 
    } 

    public void HideEnemy(){
        gameObject.SetActive(false);
    }
}
