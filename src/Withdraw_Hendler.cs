/*
 * Opening the panel tweens it in through GS and sends two requests, one for the withdraw details
 * and one for the transactions. SET_DATA fills the withdrawable and pending texts.
 * SET_TRANSECTION_LIST rebuilds one row per transaction. Cells keeps every spawned row so that a
 * refresh or a close can destroy them all before new rows are added.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Withdraw panel: the withdraw details, a request from the amount field and the transaction list,
/// one PFB_Transection row each.
/// </summary>
public class Withdraw_Hendler : MonoBehaviour
{
    public static Withdraw_Hendler Inst;
    [SerializeField] Text Txt_Withdrawable, Txt_Pending;
    [SerializeField] InputField Input_Amount;
    [SerializeField] PFB_Transection PFB_TRANSECTION;
    [SerializeField] RectTransform ContentParent;
    /// <summary>
    /// Holds the row GameObjects spawned by SET_TRANSECTION_LIST, and only those; DE_cells destroys
    /// and forgets them.
    /// </summary>
    List<GameObject> Cells = new List<GameObject>();

    void Awake()
    {
        Inst = this;
    }
    public void OPEN_WITHDRAW()
    {
        GS.Inst.iTwin_Open(gameObject);
        SocketHandler.Inst.SendData(SocketEventManager.Inst.WITHDRAW_DETAILS());
        SocketHandler.Inst.SendData(SocketEventManager.Inst.TRANSACTIONS());
    }
    public void SET_DATA(JSONObject data)
    {
        Txt_Withdrawable.text = data.GetField("withdrawable").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        Txt_Pending.text = data.GetField("pending").ToString().Trim(Casino_Config.Inst.trim_char_arry);
    }
    public void SET_TRANSECTION_LIST(JSONObject data)
    {
        // Old rows are cleared first so a repeated transactions reply does not stack duplicates;
        // Destroy only takes effect at the end of the frame, so old and new rows coexist until
        // then.
        DE_cells();
        for (int i = 0; i < data.GetField("transactions").Count; i++)
        {
            PFB_Transection row = Instantiate(PFB_TRANSECTION, ContentParent);
            row.SET_TRANSECTION_DATA(data.GetField("transactions")[i]);
            Cells.Add(row.gameObject);
        }
    }
    public void DE_cells()
    {
        for (int i = 0; i < Cells.Count; i++)
        {
            Destroy(Cells[i]);
        }
        Cells.Clear();
    }
    public void SEND_WITHDRAW_REQUEST()
    {
        SocketHandler.Inst.SendData(SocketEventManager.Inst.PLACE_WITHDRAW_REQUEST(Input_Amount.text));
        // The amount has already been read into the request, so clearing the field afterwards
        // leaves it empty for the next entry.
        Input_Amount.text = "";
    }
    public void CLOSE_WITHDRAW()
    {
        // Rows are destroyed before the close tween starts, so a reopened panel rebuilds them from
        // the next transactions reply.
        DE_cells();
        GS.Inst.iTwin_Close(gameObject, 0.3f);
    }
}
