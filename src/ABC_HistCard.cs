/*
 * Holds the text fields of one history row, which ABC_HistoryManager.SET_HISTO fills in.
 */
using UnityEngine;
using UnityEngine.UI;
public class ABC_HistCard : MonoBehaviour
{
    public static ABC_HistCard Inst;
    public string MyCardName;
    public Text Txt_Time, Txt_res, Txt_X;
    public Text Txt_Lable_ABC;

    void Start()
    {
        Inst = this;
    }

}
