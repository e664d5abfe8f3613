/*
 * Copies the saved ticket, stone and coin balances and the current stage and scene from
 * LocalStorage into the view whenever called.
 */
using UnityEngine;

[RequireComponent(typeof(ListNumberView))]
public class ListNumberController : MonoBehaviour {
    public ListNumberView View;

    public void InitListNumber() {
        View.SetNumberTicket(LocalStorage.TicketMoney);
        View.SetNumberStone(LocalStorage.StoneMoney);
        View.SetNumberCoin(LocalStorage.CoinMoney);
    }

    public void ReShowlevel() {
        View.SetNumberStageLevel(LocalStorage.StageCurrent, LocalStorage.SceneCurrent);
    }
}
