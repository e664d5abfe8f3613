/*
 * A skill object thrown by a unit. InitRetryObject stores the room, unit ID, value and thrower,
 * picks an animated sprite for unit 10 or the unit's static skill sprite otherwise, and starts the
 * move. Unit 10 flies 120 units sideways over 0.6 s, unit 8 spins while flying 160 units, and any
 * other unit drops 120 units over 1 s. Units 10 and 8 also turn the thrower to face the throw.
 * Each recycles itself when its tween ends, when it hits a target, or when the mode is neither
 * Fight nor Prepair.
 */
using UnityEngine;

[RequireComponent(typeof(RetrySkillView))]
public class RetrySkillController : MonoBehaviour {
    public RetrySkillView View;

    private int RoomID;
    public int UnitID;
    public float ValueRetryHp;
    private Vector2 PosOfRetry;
    private UnitController Unit;
    private bool leftOrRight;

    void Update(){
        // Checked every frame, so leaving Fight and Prepair removes any skill still in flight.
        if(AppMannager.Mode != PlayMode.Fight && AppMannager.Mode != PlayMode.Prepair){
            RecycleRetry();
        }
    }

    public void InitRetryObject(int roomID, int unitID, float valueRetry, Vector2 pos, UnitController unit, bool LeftOrRight = true){
        RoomID = roomID;
        UnitID =unitID;
        ValueRetryHp = valueRetry;
        PosOfRetry = pos;
        Unit = unit;
        leftOrRight = LeftOrRight;
        if(UnitID == 10){
            View.SetRetryAnimation(Singleton<ResourcesManager>.Instance.EnemyAttackList[3]);
        }else{
            View.SetRetryNoneAnimation(Singleton<ResourcesManager>.Instance.UnitList[UnitID-1].Skill[0]);
        }
        MoveRetrySkill();
    }

    public void MoveRetrySkill(){
        if(UnitID == 10){
            // Rooms 1, 4, 7 and 10 always throw right and rooms 3, 6, 9 and 12 always throw left.
            // Any other room throws right when room RoomID + 1 holds an attacking unit, e.g. room
            // 5 checks room 6, and left otherwise.
            if (RoomID == 1 || RoomID == 4 || RoomID == 7 || RoomID == 10)
            {
                // Starts 40 units right of and 15 units below the thrower; the target is taken
                // from that new spot, so from x = 100 it starts at 140 and ends at 260.
                View.SetPositionRetry(PosOfRetry + new Vector2(40f, -15f));
                Unit.SetTrendOfUnit(true);
                LeanTween.moveLocalX(gameObject, View.RectTrans.anchoredPosition.x + 120f, 0.6f).setOnComplete(RecycleRetry);
            }
            else if (RoomID == 3 || RoomID == 6 || RoomID == 9 || RoomID == 12)
            {
                View.SetPositionRetry(PosOfRetry + new Vector2(-40f, -15f));
                Unit.SetTrendOfUnit(false);
                LeanTween.moveLocalX(gameObject, View.RectTrans.anchoredPosition.x - 120f, 0.6f).setOnComplete(RecycleRetry);
            }
            else
            {
                if (Singleton<StartGameController>.Instance.IsHaveUnitAttackInRoomID(RoomID + 1))
                {
                    View.SetPositionRetry(PosOfRetry + new Vector2(40f, -15f));
                    Unit.SetTrendOfUnit(true);
                    LeanTween.moveLocalX(gameObject, View.RectTrans.anchoredPosition.x + 120f, 0.6f).setOnComplete(RecycleRetry);
                }
                else
                {
                    View.SetPositionRetry(PosOfRetry + new Vector2(-40f, -15f));
                    Unit.SetTrendOfUnit(false);
                    LeanTween.moveLocalX(gameObject, View.RectTrans.anchoredPosition.x - 120f, 0.6f).setOnComplete(RecycleRetry);
                }
            }
        }else if(UnitID == 8){
            // Value 0 to -2 times 360 gives two full turns, reaching -720 degrees, over the same
            // 0.6 s as the flight.
            LeanTween.value(gameObject, 0f, -2f, 0.6f).setOnUpdate((value)=>{
                gameObject.GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0f, 0f, value * 360f));   
            });
            // leftOrRight true throws to the left.
            if(leftOrRight == true){
                View.SetPositionRetry(PosOfRetry + new Vector2(-40f, -15f));
                Unit.SetTrendOfUnit(false);
                LeanTween.moveLocalX(gameObject, View.RectTrans.anchoredPosition.x - 160f, 0.6f).setOnComplete(RecycleRetry);
            }else{
                View.SetPositionRetry(PosOfRetry + new Vector2(40f, -15f));
                Unit.SetTrendOfUnit(true);
                LeanTween.moveLocalX(gameObject, View.RectTrans.anchoredPosition.x + 160f, 0.6f).setOnComplete(RecycleRetry);
            }
        }else{
            // Starts 80 units below the thrower, then falls a further 120 units.
            View.SetPositionRetry(PosOfRetry + new Vector2(0f, -80f));
            LeanTween.moveLocalY(gameObject, View.RectTrans.anchoredPosition.y - 120f, 1f).setOnComplete(RecycleRetry);    
        }
    }

    public void RecycleRetry()
    {
        gameObject.Recycle();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Unit 8 skills end on an "Enemy"-tagged collider, all others on a "Unit"-tagged one.
        // Cancelling every tween on the object also stops unit 8's spin before recycling.
        if(other.tag == "Unit" && UnitID != 8){
            LeanTween.cancel(gameObject);
            RecycleRetry();
        }
        if(other.tag == "Enemy" && UnitID == 8){
            LeanTween.cancel(gameObject);
            RecycleRetry();
        }
    }
}
