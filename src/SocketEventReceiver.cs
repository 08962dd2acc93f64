/*
 * Dispatches server messages raised by SocketHandler.OnSocketResponse to game, wallet and account
 * screens, choosing a branch by the message's "en" string. The handler is attached in OnEnable and
 * detached in OnDisable, so messages arriving while this component is disabled are not handled
 * here. Most cases first parse a top-level "err" flag and show the top-level "msg" through
 * CommenMSG on error; otherwise they read fields from the nested "data" object into
 * GS.Inst._userData or pass it to a screen singleton. Some cases also send follow-up requests
 * built by SocketEventManager or change scene.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SocketEventReceiver : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake to the last instance to wake.
    /// </summary>
    public static SocketEventReceiver Inst;

    private void Awake()
    {
        Inst = this;
    }

    private void OnEnable()
    {
        // Subscribing here and removing in OnDisable keeps one handler per enabled instance;
        // without the removal a destroyed receiver would stay attached to the static event.
        SocketHandler.OnSocketResponse += ReceiveData;
    }

    private void OnDisable()
    {
        SocketHandler.OnSocketResponse -= ReceiveData;
    }

    internal void ReceiveData(JSONObject e)
    {


        // ToString on a string field yields it wrapped in JSON quotes, so the quotes are trimmed
        // before the switch compares it; a name with no matching case is ignored.
        string eventName = e.GetField("en").ToString().Trim('"');
        JSONObject eventData = e.GetField("data");

        Debug.Log("event name-----" + eventName);
        switch (eventName)
        {
            case "AppLunchDetails":
                {
                    // bool.Parse accepts only true or false (any case) after trimming, so an err
                    // value of any other text throws and ends handling of this message; the same
                    // holds in every case below that parses a flag.
                    if (bool.Parse(e.GetField("err").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                    {
                        PreeLoader.Inst.Stop_Loader();
                        CommenMSG.Inst.MSG("LOGIN",e.GetField("msg").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                    }
                    else
                    {
                        // Account fields come from the nested data object, while err and msg are
                        // read from the top level.
                        GS.Inst.Rejoin = bool.Parse(eventData.GetField("rejoin").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                        GS.Inst._userData.Id = eventData.GetField("_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);
                        GS.Inst._userData.Name = eventData.GetField("display_user_name").ToString().Trim(Casino_Config.Inst.trim_char_arry);
                        GS.Inst._userData.TotalChips = double.Parse(eventData.GetField("chips").ToString().Trim(Casino_Config.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                        GS.Inst._userData.WonChips = double.Parse(eventData.GetField("game_winning").ToString().Trim(Casino_Config.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                        // The balance becomes chips plus game_winning: chips 100 and game_winning
                        // 25 give TotalChips 125. The UPDATED_WALLET case later overwrites it with
                        // chips alone.
                        GS.Inst._userData.TotalChips = GS.Inst._userData.TotalChips + GS.Inst._userData.WonChips;
                        GS.Inst._userData.CurrentTableId = eventData.GetField("table_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);

                        // When Last_Login_User holds a different name other than "null", every
                        // PlayerPrefs key is deleted before the three keys are written again,
                        // which drops the previous user's other saved keys. When it holds "null"
                        // or is absent, the keys are written without deleting. When it matches the
                        // current name, nothing is written.
                        if (PlayerPrefs.HasKey("Last_Login_User"))
                        {
                            if (PlayerPrefs.GetString("Last_Login_User") != "null")
                            {
                                if (PlayerPrefs.GetString("Last_Login_User") != GS.Inst._userData.Name)
                                {
                                    PlayerPrefs.DeleteAll();
                                    PlayerPrefs.SetString("Last_Login_User", GS.Inst._userData.Name);
                                    // UID and UPASS are written from _userData as already held;
                                    // this reply does not set them.
                                    PlayerPrefs.SetString("username", GS.Inst._userData.UID);
                                    PlayerPrefs.SetString("userpass", GS.Inst._userData.UPASS);
                                }
                            }
                            else
                            {
                                PlayerPrefs.SetString("Last_Login_User", GS.Inst._userData.Name);
                                PlayerPrefs.SetString("username", GS.Inst._userData.UID);
                                PlayerPrefs.SetString("userpass", GS.Inst._userData.UPASS);
                            }
                        }
                        else
                        {
                            PlayerPrefs.SetString("Last_Login_User", GS.Inst._userData.Name);
                            PlayerPrefs.SetString("username", GS.Inst._userData.UID);
                            PlayerPrefs.SetString("userpass", GS.Inst._userData.UPASS);
                        }

                        // Both branches load Home, so the Rejoin value does not change the scene
                        // here.
                        if (GS.Inst.Rejoin)
                        {
                            SceneManager.LoadScene("Home");
                        }
                        else
                        {
                            SceneManager.LoadScene("Home");
                        }
                    }

                    break;
                }
            case "hb":
                {
                        // Heartbeat reply: marks the connection as running and records that a pong
                        // arrived.
                        SocketHandler.Inst._socketState = SocketState.Running;
                        SocketHandler.Inst.isPongReceived = true;
                    break;
                }
            case "OSR":
                {

                    // Another session logged into this account: the socket state is set to Close
                    // before the Login scene loads.
                    CommenMSG.Inst.MSG("MULTIPLE LOGIN", "Other user login same account...!");
                    SocketHandler.Inst._socketState = SocketState.Close;
                    SceneManager.LoadScene("Login");
                    break;
                }
            case "RESET_PASSWORD":
                {
                    // Closes the change-password screen before stopping the loader. The message is
                    // read from data.message rather than the top-level msg.
                    HomeHendler.Inst.Close_Changepass_SC();
                    PreeLoader.Inst.Stop_Loader();
                    CommenMSG.Inst.MSG("PASSWORD RESET", eventData.GetField("message").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                    break;
                }
            case "GAME_HISTORY":
                {
                    // The History object counts as hidden when its x scale is 0 or less, and it is
                    // opened only in that case.
                    if (GameObject.Find("History").transform.localScale.x <= 0)
                    {
                        GS.Inst.iTwin_Open(GameObject.Find("History"));
                    }
                    break;
                }
            case "WITHDRAW_DETAILS":
                {
                    if (bool.Parse(e.GetField("err").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                    {
                        CommenMSG.Inst.MSG("DETAILS ERROR", e.GetField("msg").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                    }
                    else {
                        Withdraw_Hendler.Inst.SET_DATA(eventData);
                    }
                    break;
                }
            case "PLACE_WITHDRAW_REQUEST":
                {
                    if (bool.Parse(e.GetField("err").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                    {
                        CommenMSG.Inst.MSG("REQUEST ERROR", e.GetField("msg").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                    }
                    else
                    {
                        CommenMSG.Inst.MSG("WITHDRAW REQUEST", "Your request successfully Send...");
                    }
                    break;
                }
            case "CANCEL_WITHDRAW_REQUEST":
                {
                    // This case reads "flag" instead of "err": true means the cancel failed.
                    if (bool.Parse(e.GetField("flag").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                    {
                        CommenMSG.Inst.MSG("REQUEST ERROR", e.GetField("msg").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                    }
                    else
                    {
                        // On success the withdraw cells are cleared and a TRANSACTIONS request is
                        // sent; its reply refills the list through SET_TRANSECTION_LIST.
                        Withdraw_Hendler.Inst.DE_cells();
                        CommenMSG.Inst.MSG("REQUEST CANCEL", "Your request canceled successfully...");
                        SocketHandler.Inst.SendData(SocketEventManager.Inst.TRANSACTIONS());
                    }
                    break;
                }
            case "TRANSACTIONS":
                {
                    if (bool.Parse(e.GetField("err").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                    {
                        CommenMSG.Inst.MSG("TRANSECTION LIST ERROR", e.GetField("msg").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                    }
                    else
                    {
                        Withdraw_Hendler.Inst.SET_TRANSECTION_LIST(eventData);
                    }
                    break;
                }
            case "USER_BLOCK":
                {
                    // Only a true is_block acts. On the Login scene the message is shown alone; on
                    // any other scene it is shown and Login is loaded.
                    if (bool.Parse(eventData.GetField("is_block").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                    {
                        if (SceneManager.GetActiveScene().name == "Login")
                        {
                            CommenMSG.Inst.MSG("USER BLOCK", eventData.GetField("message").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                        }
                        else
                         {
                            CommenMSG.Inst.MSG("USER BLOCK", eventData.GetField("message").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                            SceneManager.LoadScene("Login");
                         }
                    }
                    break;
                }
            case "UPDATED_WALLET":
                {
                    // Replaces the balance with chips alone, without adding game_winning as the
                    // login reply does.
                    GS.Inst._userData.TotalChips = double.Parse(eventData.GetField("chips").ToString().Trim(Casino_Config.Inst.trim_char_arry), CultureInfo.InvariantCulture);

                    // Home refreshes its dashboard; any other active scene refreshes the
                    // ABC_Manager board text.
                    if (SceneManager.GetActiveScene().name == "Home")
                    {
                        HomeHendler.Inst.UPDATE_DASHBOARD_BALANCH();
                    }
                    else
                    {
                        ABC_Manager.Inst.Board_TEXT_DATA_SET();
                    }
                    break;
                }


            /////// ------------GAME Evenets---------------/////////
            case "PICK_THREE_GAME_INFO":
                {
                    ABC_Manager.Inst.JOIN_OLD_GAME(eventData);
                    break;
                }
            // Recognised but handled with no action, as is PICK_THREE_GET_BET_LISTS below.
            case "PICK_THREE_INIT_GAME":
                {

                    break;
                }
            case "PICK_THREE_TIMER_START":
                {
                    PreeLoader.Inst.Stop_Loader();
                    ABC_Manager.Inst.DISABLE_BUTTON_AFTER_10SEC(true);
                    // The timer must be integer text after trimming; int.Parse throws on anything
                    // else, such as 12.5.
                    ABC_Manager.Inst.GameMainTimer = int.Parse(eventData.GetField("timer").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                    ABC_Manager.Inst.TxtAdminText.text = "Timer Strarted";
                    // PICK_THREE_REMAING_TIMER makes the same call with a fresh count, but it does
                    // not stop the loader or change the buttons and admin text.
                    ABC_TimerHendler.Inst.StartTimerAnim(ABC_Manager.Inst.GameMainTimer, 120f, true);
                    break;
                }
            case "PICK_THREE_REMAING_TIMER":
                {
                    ABC_Manager.Inst.GameMainTimer = int.Parse(eventData.GetField("timer").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                    ABC_TimerHendler.Inst.StartTimerAnim(ABC_Manager.Inst.GameMainTimer, 120f, true);
                    break;
                }
            case "PICK_THREE_PLACE_BET":
                {
                    if (bool.Parse(e.GetField("err").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                    {
                        CommenMSG.Inst.MSG("PLACE BET ERROR", e.GetField("msg").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                    }
                    else
                    {
                        ABC_Manager.Inst.TxtAdminText.text = "Bet successfully placed";
                        if (GS.Inst.Print_V)
                        {
                            // is_advance is false for normal bets; advance-draw bets, sent under
                            // this same event name by PICK_THREE_ADVANCE_DRAW_BET, print through
                            // the advance path. Nothing prints when Print_V is false.
                            if (!bool.Parse(eventData.GetField("is_advance").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                            {
                                PrintingManager.Instance.GetTicketDataForPrint(eventData);
                            }
                            else
                            {
                                PrintingManager.Instance.GetTicketDataPrint_ADVANCE_DR(eventData);
                            }
                        }
                    }
                    break;
                }
            case "PICK_THREE_SPIN":
                {
                    ABC_Manager.Inst.TxtAdminText.text = "Spin Start";
                    // The coroutine is started on this receiver, so it runs on this component's
                    // object; win_number is passed on as a trimmed string.
                    StartCoroutine(ABC_Spinner_Hendler.Inst.START_SPIN(eventData.GetField("win_number").ToString().Trim(Casino_Config.Inst.trim_char_arry)));
                    break;
                }
            case "PICK_THREE_WINNER_DECLARE":
                {
                    ABC_Manager.Inst.TxtAdminText.text = "Winner declare";
                    // The winning screen is shown for each winner message; the congrats step runs
                    // only when data has a win_amount field.
                    ABC_Manager.Inst.WINNING_SCREEN(eventData);
                    if (eventData.HasField("win_amount"))
                    {
                        ABC_Manager.Inst.CONGO_WINNING(eventData);
                    }
                    break;
                }
            case "PICK_THREE_CLOSE_GAME":
                {
                    // The loader is stopped before the err check, so it stops on both outcomes.
                    PreeLoader.Inst.Stop_Loader();
                    if (bool.Parse(e.GetField("err").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                    {
                        CommenMSG.Inst.MSG("GAME LEAVE ERROR", e.GetField("msg").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                    }
                    else
                    {
                        SceneManager.LoadScene("Home");
                    }
                    break;
                }
            case "PICK_THREE_GAME_HISTORY":
                {
                    if (bool.Parse(e.GetField("err").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                    {
                        CommenMSG.Inst.MSG("HISTORY ERROR", e.GetField("msg").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                    }
                    else
                    {
                        // An empty game_lists only stops the loader; a non-empty one goes to the
                        // game-info panel.
                        if (eventData.GetField("game_lists").Count > 0)
                        {
                            Spintowin_GameInfo_Grand.Inst.GAME_HISTORY_DATA_SET(eventData);
                        }
                        else
                        {
                            PreeLoader.Inst.Stop_Loader();
                        }
                    }
                    break;
                }
            case "PICK_THREE_REPORT":
                {
                    if (bool.Parse(e.GetField("err").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                    {
                        CommenMSG.Inst.MSG("REPORT ERROR", e.GetField("msg").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                    }
                    else
                    {
                        // There are three outcomes. A non-empty game_lists with the game-info
                        // panel shown (x scale above 0) fills its report. A non-empty list with
                        // that panel at scale 0 or less fills AccountHistory. An empty list clears
                        // AccountHistory and stops the loader, whichever panel is shown.
                        if (eventData.GetField("game_lists").Count > 0 && Spintowin_GameInfo_Grand.Inst.transform.localScale.x > 0)
                        {
                            Spintowin_GameInfo_Grand.Inst.GAME_REPORT_DATA_SET(eventData);
                        }
                        else if (eventData.GetField("game_lists").Count > 0)
                        {
                            AccountHistory.Inst.SET_HISTORY_DATA(eventData);
                        }
                        else {
                            AccountHistory.Inst.Clear_Junk();
                            PreeLoader.Inst.Stop_Loader();
                        }

                    }
                    break;
                }
            case "PICK_THREE_TICKET_CLAIM":
                {
                    PreeLoader.Inst.Stop_Loader();
                    if (bool.Parse(e.GetField("err").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                    {
                        CommenMSG.Inst.MSG("TICKET CLAIM ERROR", e.GetField("msg").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                    }
                    else
                    {
                        // The total win amount is passed as a string; the win and play chip texts
                        // are then reset to 0.
                        ABC_Congrats.Inst.OPEN_CONGRATS(eventData.GetField("total_win_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                        ABC_Manager.Inst.TxtWinChips.text = "0";
                        ABC_Manager.Inst.TxtPlayChips.text = "0";
                    }
                    break;
                }
            case "PICK_THREE_CANCEL_TICKET":
                {
                    PreeLoader.Inst.Stop_Loader();
                    if (bool.Parse(e.GetField("err").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                    {
                        CommenMSG.Inst.MSG("TICKET CANCEL ERROR", e.GetField("msg").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                    }
                    else
                    {
                         CommenMSG.Inst.MSG("TICKET CANCEL", "Ticket successfully cancelled.");                     
                    }
                    break;
                }
            case "PICK_THREE_ADVANCE_DRAW_TIME_SLOT":
                {
                    // Only the error path stops the loader here; on success the data goes to the
                    // advance-draw screen.
                    if (bool.Parse(e.GetField("err").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                    {
                        PreeLoader.Inst.Stop_Loader();
                        CommenMSG.Inst.MSG("GAME CANCEL ERROR", e.GetField("msg").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                    }
                    else {
                        AdvanceDraw_Hendler.Inst.Open_AdvanceDraw_SC(eventData);
                        
                    }
                    break;
                }
                // Recognised, with an empty handler.
                case "PICK_THREE_GET_BET_LISTS":
                {

                break;
                }

        }


    }







}
