/*
 * Writes recent winning results from server JSON into the history rows. It also stores the raw
 * JSON in PlayerPrefs. Each entry of "last_win_cards" is trimmed and split on '|' into a
 * three-character card and a time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ABC_HistoryManager : MonoBehaviour
{
    public static ABC_HistoryManager Inst;
    public List<GameObject> Win_History_List;
    string DataCard;
    void Start()
    {
        Inst = this;
    }
    public void SET_HISTO(JSONObject data)
    {
        PlayerPrefs.SetString("LastHistABC_Data", data.ToString());
        // Entry index maps straight to Win_History_List index, so the list needs at least as many
        // rows as there are entries.
        for (int index = 0; index < data.GetField("last_win_cards").Count; index++)
        {
            DataCard = (data.GetField("last_win_cards")[index]).ToString().Trim(Casino_Config.Inst.trim_char_arry);
            string[] HistSplitdData = DataCard.Split('|');
            string card = HistSplitdData[0];
            string time = HistSplitdData[1];
            // Spaces the three digits out under the "A   B   C" label. For example, card "472"
            // shows as "4   7   2".
            Win_History_List[index].GetComponent<ABC_HistCard>().Txt_res.text = card.Substring(0, 1) + "   " + card.Substring(1, 1) +"   "+ card.Substring(2, 1);
            Win_History_List[index].GetComponent<ABC_HistCard>().Txt_X.text = "N";
            Win_History_List[index].GetComponent<ABC_HistCard>().Txt_Time.text = time;
            Win_History_List[index].GetComponent<ABC_HistCard>().Txt_Lable_ABC.text = "A   B   C";
        }
    }
}
