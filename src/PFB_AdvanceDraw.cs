/*
 * Drives one time-slot row. SET_Draw_Data fills its time and status from a server entry and locks
 * completed slots in grey, while the toggle listener added in Start keeps
 * AdvanceDraw_Hendler.Seletced_Draw in step with ticks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PFB_AdvanceDraw : MonoBehaviour
{
    /// <summary>
    /// Each row's Start overwrites this, so it points to the last row started.
    /// </summary>
    public static PFB_AdvanceDraw Inst;

    [SerializeField]
    public Text TxtTime;
    [SerializeField]
    public Toggle Time_Toggle;

    public string status;
    // Start is called before the first frame update
    void Start()
    {
        Inst = this;
        Time_Toggle.onValueChanged.AddListener(delegate
        {
            ToggleValueChanged(Time_Toggle);
        });
    }

    void ToggleValueChanged(Toggle change)
    {
        // The count follows the ticked rows: a tick adds one and an untick takes one off.
        if (AdvanceDraw_Hendler.Inst.Seletced_Draw > 0)
        {
            if (change.isOn)
            {
                AdvanceDraw_Hendler.Inst.Seletced_Draw += 1;
            }
            else
            {
                AdvanceDraw_Hendler.Inst.Seletced_Draw -= 1;
            }
        }
        else
        {
            // From zero or below, a tick sets the count to 1 and an untick leaves it at 0, so it
            // cannot go negative.
            AdvanceDraw_Hendler.Inst.Seletced_Draw = change.isOn ? 1 : 0;
        }
    }

    public void SET_Draw_Data(JSONObject data)
    {
        TxtTime.text = data.GetField("time").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        status = data.GetField("status").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        if (status.Equals("completed"))
        {
            this.transform.GetComponent<Image>().color = Color.gray;
            Time_Toggle.interactable = false;
            // Forced off so a completed slot is never sent as ticked.
            Time_Toggle.isOn = false;
        }
        else
        {
            Time_Toggle.interactable = true;
            Time_Toggle.isOn = false;
        }
    }
}
