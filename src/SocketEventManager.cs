/*
 * Builds outgoing socket messages for login, password, wallet and the pick_three game, each as a
 * JSONObject with the event name under "en" and a nested "data" object holding the parameters. The
 * methods only build and return the message; callers send it, as the receiver does with
 * SocketHandler.Inst.SendData(TRANSACTIONS()). Several builders read GS.Inst._userData.Id, which
 * the AppLunchDetails reply handler fills in, so they belong after a successful login reply. The
 * reply to each message comes back through SocketEventReceiver.ReceiveData, matched on the "en"
 * string.
 */
using UnityEngine;

public class SocketEventManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to whichever instance woke last; callers reach the builders through this field,
    /// so it is null until a SocketEventManager has awoken.
    /// </summary>
    public static SocketEventManager Inst;


    private void Awake()
    {
        Inst = this;
    }
    #region Send Events-----------------------------------------------------------------------------------------

    #region Signup Events---------------------------------------------------------------------------------------
    /// <summary>
    /// Login request; the reply under the same event name sets the user id, name and chips that
    /// later builders and handlers read. Both strings are added as given, with no check for null or
    /// empty.
    /// </summary>
    internal JSONObject AppLunchDetails(string userName, string Password)
    {
        JSONObject event1 = new JSONObject();
        JSONObject Data = new JSONObject();
        event1.AddField("en", "AppLunchDetails");
        Data.AddField("user_name", userName);
        Data.AddField("password", Password);
        event1.AddField("data", Data);

        return event1;
    }
    #endregion  



    /// <summary>
    /// The reply handler closes the change-password screen and shows the message text from the
    /// reply's data.
    /// </summary>
    internal JSONObject RESET_PASSWORD(string Old_Pass, string New_Pass)
    {
        JSONObject event1 = new JSONObject();
        JSONObject Data = new JSONObject();
        event1.AddField("en", "RESET_PASSWORD");
        Data.AddField("old_password", Old_Pass);
        Data.AddField("new_password", New_Pass);
        event1.AddField("data", Data);

        return event1;
    }


    /// <summary>
    /// Sends the logged-in user's id, read from GS at build time; the reply goes to
    /// Withdraw_Hendler.SET_DATA unless its err flag is true.
    /// </summary>
    internal JSONObject WITHDRAW_DETAILS()
    {
        JSONObject event1 = new JSONObject();
        JSONObject Data = new JSONObject();
        event1.AddField("en", "WITHDRAW_DETAILS");
        Data.AddField("_id", GS.Inst._userData.Id);
        event1.AddField("data", Data);
        return event1;
    }

    /// <summary>
    /// The amount is sent as the string given, with no parsing or range check in this builder.
    /// </summary>
    internal JSONObject PLACE_WITHDRAW_REQUEST(string amount)
    {
        JSONObject event1 = new JSONObject();
        JSONObject Data = new JSONObject();
        event1.AddField("en", "PLACE_WITHDRAW_REQUEST");
        Data.AddField("amount", amount);
        event1.AddField("data", Data);
        return event1;
    }

    /// <summary>
    /// The reply is judged by its "flag" field rather than "err", and on success it triggers a
    /// fresh TRANSACTIONS request.
    /// </summary>
    internal JSONObject CANCEL_WITHDRAW_REQUEST(string wid)
    {
        JSONObject event1 = new JSONObject();
        JSONObject Data = new JSONObject();
        event1.AddField("en", "CANCEL_WITHDRAW_REQUEST");
        Data.AddField("wid", wid);
        event1.AddField("data", Data);
        return event1;
    }
    /// <summary>
    /// The type is fixed to "All"; this builder takes no filter parameter.
    /// </summary>
    internal JSONObject TRANSACTIONS()
    {
        JSONObject event1 = new JSONObject();
        JSONObject Data = new JSONObject();
        event1.AddField("en", "TRANSACTIONS");
        Data.AddField("type", "All");
        event1.AddField("data", Data);
        return event1;
    }

    /////// ------------GAME Evenets---------------/////////

    internal JSONObject VIEW_GAME_INFO()
    {
        // The game type is fixed to pick_three, the same payload PICK_THREE_GAME_INFO sends under
        // a different event name.
        JSONObject event1 = new JSONObject();
        JSONObject Data = new JSONObject();
        event1.AddField("en", "VIEW_GAME_INFO");
        Data.AddField("game_type", "pick_three");
        event1.AddField("data", Data);
        return event1;
    }





    /// <summary>
    /// The reply's data object is passed whole to ABC_Manager.JOIN_OLD_GAME.
    /// </summary>
    internal JSONObject PICK_THREE_GAME_INFO()
    {
        JSONObject event1 = new JSONObject();
        JSONObject Data = new JSONObject();
        event1.AddField("en", "PICK_THREE_GAME_INFO");
        Data.AddField("game_type", "pick_three");
        event1.AddField("data", Data);
        return event1;
    }
    /// <summary>
    /// On success the reply opens the congrats popup with total_win_amount and resets the win and
    /// play chip texts to 0.
    /// </summary>
    internal JSONObject PICK_THREE_TICKET_CLAIM(string TicketID)
    {
        JSONObject event1 = new JSONObject();
        JSONObject Data = new JSONObject();
        event1.AddField("en", "PICK_THREE_TICKET_CLAIM");
        Data.AddField("ticket_id", TicketID);
        event1.AddField("data", Data);
        return event1;
    }
    internal JSONObject PICK_THREE_CANCEL_TICKET(string TicketID)
    {
        JSONObject event1 = new JSONObject();
        JSONObject Data = new JSONObject();
        event1.AddField("en", "PICK_THREE_CANCEL_TICKET");
        Data.AddField("ticket_id", TicketID);
        event1.AddField("data", Data);
        return event1;
    }
    internal JSONObject PICK_THREE_ADVANCE_DRAW_TIME_SLOT()
    {
        JSONObject event1 = new JSONObject();
        JSONObject Data = new JSONObject();
        event1.AddField("en", "PICK_THREE_ADVANCE_DRAW_TIME_SLOT");
        Data.AddField("_id", GS.Inst._userData.Id);
        event1.AddField("data", Data);
        return event1;
    }

    /// <summary>
    /// Sent under the PICK_THREE_PLACE_BET event name with advance_bet set true, so it shares the
    /// normal bet reply; that handler tells the two apart by the reply's is_advance field when
    /// choosing how to print. Jdata and Time_Slote are nested as the JSON objects passed in.
    /// </summary>
    internal JSONObject PICK_THREE_ADVANCE_DRAW_BET(JSONObject Jdata, JSONObject Time_Slote)
    {
        JSONObject event1 = new JSONObject();
        JSONObject Data = new JSONObject();

        event1.AddField("en", "PICK_THREE_PLACE_BET");
        Data.AddField("advance_bet", true);
        Data.AddField("advance_bet_times", Time_Slote);
        Data.AddField("card_details", Jdata);

        event1.AddField("data", Data);

        return event1;
    }

    /// <summary>
    /// The time is passed as the string given, without formatting.
    /// </summary>
    internal JSONObject PICK_THREE_GET_BET_LISTS(string time)
    {
        JSONObject event1 = new JSONObject();
        JSONObject Data = new JSONObject();
        event1.AddField("en", "PICK_THREE_GET_BET_LISTS");
        Data.AddField("time", time);
        event1.AddField("data", Data);
        return event1;
    }



    internal JSONObject PICK_THREE_PRINT_TICKETS(string TicketID)
    {
        JSONObject event1 = new JSONObject();
        JSONObject Data = new JSONObject();
        event1.AddField("en", "PICK_THREE_PRINT_TICKETS");
        Data.AddField("ticket_id", TicketID);
        event1.AddField("data", Data);
        return event1;
    }

    /// <summary>
    /// The event name is PICK_THREE_GAME_HISTORY, matching the receiver case of that name; both
    /// dates are always included, even when filter is false.
    /// </summary>
    internal JSONObject PICK_THREE_RESULTS_HISTORY(bool filter, string FromDate, string EndDate)
    {
        JSONObject event1 = new JSONObject();
        JSONObject Data = new JSONObject();
        event1.AddField("en", "PICK_THREE_GAME_HISTORY");
        Data.AddField("_id", GS.Inst._userData.Id);
        Data.AddField("is_filter", filter);
        Data.AddField("start_date", FromDate);
        Data.AddField("end_date", EndDate);
        event1.AddField("data", Data);
        return event1;
    }

    /// <summary>
    /// Where the reply lands depends on whether the game-info panel is shown; see the receiver's
    /// PICK_THREE_REPORT case.
    /// </summary>
    internal JSONObject PICK_THREE_REPORT(string FromDate, string EndDate)
    {
        JSONObject event1 = new JSONObject();
        JSONObject Data = new JSONObject();
        event1.AddField("en", "PICK_THREE_REPORT");
        Data.AddField("_id", GS.Inst._userData.Id);
        Data.AddField("start_date", FromDate);
        Data.AddField("end_date", EndDate);
        event1.AddField("data", Data);
        return event1;
    }
    /// <summary>
    /// On a reply without error the receiver loads the Home scene.
    /// </summary>
    internal JSONObject PICK_THREE_CLOSE_GAME()
    {
        JSONObject event1 = new JSONObject();
        JSONObject Data = new JSONObject();
        event1.AddField("en", "PICK_THREE_CLOSE_GAME");
        Data.AddField("_id", GS.Inst._userData.Id);
        event1.AddField("data", Data);
        return event1;
    }
    /// <summary>
    /// ac is sent as the auto_claim boolean.
    /// </summary>
    internal JSONObject PICK_THREE_AUTO_ON_OFF(bool ac)
    {
        JSONObject event1 = new JSONObject();
        JSONObject Data = new JSONObject();
        event1.AddField("en", "PICK_THREE_AUTO_ON_OFF");
        Data.AddField("auto_claim", ac);
        event1.AddField("data", Data);
        return event1;
    }

    #endregion


}
