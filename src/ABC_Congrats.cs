/*
 * Win popup: OPEN_CONGRATS shows the amount, opens the panel, and uses Invoke to call
 * CLOSE_CONGRATS five seconds later, which clears the amount and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class ABC_Congrats : MonoBehaviour
{
    public static ABC_Congrats Inst;
    [SerializeField] Text TXT_WON_AMOUNT;
    void Start()
    {
        Inst = this;

    }
    public void OPEN_CONGRATS(string amount)
    {
        TXT_WON_AMOUNT.text = amount;
        OPEN_CONGO();
        Invoke("CLOSE_CONGRATS", 5);
    }
    void OPEN_CONGO()
    {
        GS.Inst.iTwin_Open(gameObject);
    }
    public void CLOSE_CONGRATS()
    {
        TXT_WON_AMOUNT.text = "";
        GS.Inst.iTwin_Close(gameObject, 0.3f);
    }
}
