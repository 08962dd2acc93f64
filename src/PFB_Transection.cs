/*
 * Fills one transaction row from a JSON record and lets the player cancel a pending withdrawal.
 * SET_TRANSECTION_DATA stores the record's _id and uses withdraw_id to pick withdraw or deposit
 * styling. Btn_Cencel_REQ later sends that stored id over the socket, so it depends on the data
 * call running first.
 */
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using _SM_SmartCasino_Socket_IO;


public class PFB_Transection : MonoBehaviour
{

    public static PFB_Transection Inst;
    string W_id;

    [SerializeField] Text Txt_Date_time;
    [SerializeField] Text Txt_Type;
    [SerializeField] Text Txt_Amount;
    [SerializeField] Text TxtStatus;
    [SerializeField] GameObject Btn_Req_Cancel;


    private void Start()
    {
        Inst = this;

    }


    public void SET_TRANSECTION_DATA(JSONObject data)
    {

        // Kept only for the cancel request.
        W_id = data.GetField("_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);

        string tnx = data.GetField("withdraw_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);

        Txt_Date_time.text = data.GetField("createdAt").ToString().Trim(Casino_Config.Inst.trim_char_arry);

        TxtStatus.text = data.GetField("status").ToString().Trim(Casino_Config.Inst.trim_char_arry);

        Txt_Amount.text = data.GetField("trnx_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry);

        // A withdraw_id that is neither empty nor a single space marks a withdrawal; anything else
        // is treated as a deposit.
        if (tnx != "" && tnx != " ")
        {
            Txt_Type.text = "Withdraw";
            if (data.GetField("status").ToString().Trim(Casino_Config.Inst.trim_char_arry).Equals("pending"))
            {
                // Scaling to one or zero shows or hides the button while leaving it active; only
                // pending withdrawals show it.
                Btn_Req_Cancel.transform.localScale = Vector3.one;
            }
            else
            {
                Btn_Req_Cancel.transform.localScale = Vector3.zero;
            }
        }
        else
        {
            Btn_Req_Cancel.transform.localScale = Vector3.zero;

            Txt_Type.text = "Deposit";

            // Only deposits change colors, so withdraw rows keep whatever colors the prefab has.
            Txt_Date_time.color = Color.green;

            TxtStatus.color = Color.green;

            Txt_Type.color = Color.green;

            Txt_Amount.color = Color.green;
        }




    }


    public void Btn_Cencel_REQ()
    {
        // W_id is null if SET_TRANSECTION_DATA has not run.
        SocketHandler.Inst.SendData(SocketEventManager.Inst.CANCEL_WITHDRAW_REQUEST(W_id));
    }


}
