/*
 * Turns a typed number into bet rows. Update watches the input field each frame, and once enough
 * digits are typed, BOX_Value_Update adds one prefab row per enabled bet toggle under
 * _Box_Content, using the selected bet amount. Update_Bet_Value_OnBox and Clear_Box_Child keep
 * ABC_Manager's play-chips text in step with those rows when the amount changes or the rows are
 * removed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ABC_Toggle_Box_hendler : MonoBehaviour
{
    public static ABC_Toggle_Box_hendler Inst;

    public Toggle _Toggle_All;
    public Toggle _Toggle_Box;
    public Toggle _Toggle_STR;
    public Toggle _Toggle_SP;
    public Toggle _Toggle_FP;
    public Toggle _Toggle_BP;
    public Toggle _Toggle_AP;

    public InputField Input_Box_value;

    public GameObject _PFB_Box;
    public RectTransform _Box_Content;

    public int Total_Box_Play_bet;

    void Start()
    {
        Inst = this;
    }

    public void Update()
    {
        if (ABC_Manager.Inst.CLICK_ACTION)
        {
            // Input is only taken while the advance-draw panel is hidden (scale x of zero or less)
            // and the balance text parses to more than zero and to at least the selected bet
            // amount; float.Parse throws if that text is not a number.
            if (AdvanceDraw_Hendler.Inst.transform.localScale.x <= 0f)
            {
                if (float.Parse(ABC_Manager.Inst.TxtTotalBalance.text) > 0f)
                {
                    if (float.Parse(ABC_Manager.Inst.TxtTotalBalance.text) >= ABC_Manager.Inst.CheckBox_Selected_Bet_Amount)
                    {
                        // Box and STR bets need three digits, so with any of these toggles on,
                        // rows are added at the third character; otherwise two characters are
                        // enough.
                        if (_Toggle_All.isOn || _Toggle_Box.isOn || _Toggle_STR.isOn)
                        {
                            if (Input_Box_value.text.Length > 2)
                            {
                                BOX_Value_Update();
                            }
                        }
                        else
                        {
                            if (Input_Box_value.text.Length >= 2)
                            {
                                BOX_Value_Update();
                            }
                        }
                        // Enter adds rows only if the field holds two or more characters, because
                        // BOX_Value_Update checks that first.
                        if (Input.GetKeyDown(KeyCode.KeypadEnter))
                        {
                            BOX_Value_Update();
                        }
                    }
                }
            }
        }
    }


    public void CLICK_TOGGLE_ALL()
    {
        Debug.Log("toggle :" + _Toggle_All.isOn.ToString());
        // Sets Box, STR, SP, FP and BP to match All; AP is left as it is.
        if (_Toggle_All.isOn)
        {
            _Toggle_Box.isOn = true;
            _Toggle_STR.isOn = true;
            _Toggle_SP.isOn = true;
            _Toggle_FP.isOn = true;
            _Toggle_BP.isOn = true;
        }
        else
        {
            _Toggle_Box.isOn = false;
            _Toggle_STR.isOn = false;
            _Toggle_SP.isOn = false;
            _Toggle_FP.isOn = false;
            _Toggle_BP.isOn = false;
        }
    }

    public void BOX_Value_Update()
    {
        if (Input_Box_value.text.Length >= 2)
        {
            string _SP_text = "";
            string _FP_text = "";
            string _BP_text = "";
            // For "374" the pairs are SP "34" (first and third digits), FP "37" and BP "74". A
            // two-character entry such as "37" is used as it is for all three.
            if (Input_Box_value.text.Length > 2)
            {
                _SP_text = Input_Box_value.text.Substring(0, 1) + Input_Box_value.text.Substring(2, 1);
                _FP_text = Input_Box_value.text.Substring(0, 2);
                _BP_text = Input_Box_value.text.Substring(1, 2);
            }
            else
            {
                _BP_text = Input_Box_value.text;
                _FP_text = Input_Box_value.text;
                _SP_text = Input_Box_value.text;
            }

            // Box and STR rows take the full entry and are skipped for two-character input.
            if (_Toggle_Box.isOn)
            {
                if (Input_Box_value.text.Length > 2)
                {
                    GameObject _Child = Instantiate(_PFB_Box, _Box_Content.transform);
                    _Child.GetComponent<ABC_PFB_Box>().SET_BOX_DATA(Input_Box_value.text, "BOX", ABC_Manager.Inst.CheckBox_Selected_Bet_Amount);
                }
            }

            if (_Toggle_STR.isOn)
            {
                if (Input_Box_value.text.Length > 2)
                {
                    GameObject _Child = Instantiate(_PFB_Box, _Box_Content.transform);
                    _Child.GetComponent<ABC_PFB_Box>().SET_BOX_DATA(Input_Box_value.text, "STR", ABC_Manager.Inst.CheckBox_Selected_Bet_Amount);
                }
            }

            if (_Toggle_SP.isOn)
            {
                GameObject _Child = Instantiate(_PFB_Box, _Box_Content.transform);
                _Child.GetComponent<ABC_PFB_Box>().SET_BOX_DATA(_SP_text, "AC", ABC_Manager.Inst.CheckBox_Selected_Bet_Amount);
            }

            if (_Toggle_FP.isOn)
            {
                GameObject _Child = Instantiate(_PFB_Box, _Box_Content.transform);
                _Child.GetComponent<ABC_PFB_Box>().SET_BOX_DATA(_FP_text, "AB", ABC_Manager.Inst.CheckBox_Selected_Bet_Amount);
            }

            if (_Toggle_BP.isOn)
            {
                GameObject _Child = Instantiate(_PFB_Box, _Box_Content.transform);
                _Child.GetComponent<ABC_PFB_Box>().SET_BOX_DATA(_BP_text, "BC", ABC_Manager.Inst.CheckBox_Selected_Bet_Amount);
            }

            if (_Toggle_AP.isOn)
            {
                GameObject _Child = Instantiate(_PFB_Box, _Box_Content.transform);
                // AP always takes the first two characters.
                _Child.GetComponent<ABC_PFB_Box>().SET_BOX_DATA(Input_Box_value.text.Substring(0, 2), "AP", ABC_Manager.Inst.CheckBox_Selected_Bet_Amount);
            }
            // Clearing the field stops Update from adding the same rows again on the next frame.
            Input_Box_value.text = "";
        }
    }

    public void Update_Bet_Value_OnBox()
    {
        // Each row adds the difference between the new amount and its My_Prv_BetValue to the
        // play-chips total. With chips at 30, a row at 10 and a new amount of 20, the total
        // becomes 40, and the row then records 20 so a later change counts only from there.
        for (int i = 0; i < _Box_Content.childCount; i++)
        {
            _Box_Content.GetChild(i).transform.gameObject.GetComponent<ABC_PFB_Box>().Txt_Bet.text = ABC_Manager.Inst.CheckBox_Selected_Bet_Amount.ToString();

            ABC_Manager.Inst.TxtPlayChips.text = (int.Parse(ABC_Manager.Inst.TxtPlayChips.text) + (ABC_Manager.Inst.CheckBox_Selected_Bet_Amount - _Box_Content.GetChild(i).transform.gameObject.GetComponent<ABC_PFB_Box>().My_Prv_BetValue)).ToString();

            _Box_Content.GetChild(i).transform.gameObject.GetComponent<ABC_PFB_Box>().My_Prv_BetValue = ABC_Manager.Inst.CheckBox_Selected_Bet_Amount;

        }
    }

    public void Clear_Box_Child()
    {
        for (int i = 0; i < _Box_Content.childCount; i++)
        {
            // Each row's bet text is subtracted from play chips before the row is destroyed.
            // Destroy takes effect at the end of the frame, so childCount stays fixed and the loop
            // visits every row.
            ABC_Manager.Inst.TxtPlayChips.text = (int.Parse(ABC_Manager.Inst.TxtPlayChips.text) - int.Parse(_Box_Content.GetChild(i).gameObject.GetComponent<ABC_PFB_Box>().Txt_Bet.text)).ToString();

            Destroy(_Box_Content.GetChild(i).gameObject);
        }
    }

}
