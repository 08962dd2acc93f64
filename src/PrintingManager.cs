using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
/// <summary>
/// Printing terminal: composes each ticket or report as text and writes it as a file into the
/// print folder, where the printer takes its jobs from.
/// </summary>
public class PrintingManager : MonoBehaviour
{
    public static PrintingManager Instance;

    void Awake()
    {
        Instance = this;
    }
    string Field(JSONObject data, string name)
    {
        return data.GetField(name).ToString().Trim(Casino_Config.Inst.trim_char_arry);
    }
    /// <summary>
    /// One ticket: its ids, draw time, each bet of card_details as "type number: stake", total and time.
    /// </summary>
    public void GetTicketDataForPrint(JSONObject ticket)
    {
        StringBuilder text = new StringBuilder();
        text.AppendLine("TICKET " + Field(ticket, "ticket_id"));
        text.AppendLine("GAME ID : " + Field(ticket, "game_id"));
        text.AppendLine("DRAW TIME : " + Field(ticket, "draw_time"));
        JSONObject card_details = ticket.GetField("card_details");
        for (int i = 0; i < card_details.Count; i++)
        {
            for (int j = 0; j < card_details[i].Count; j++)
            {
                text.AppendLine(card_details.keys[i] + " " + card_details[i].keys[j] + " : " + card_details[i][j].ToString());
            }
        }
        text.AppendLine("TOTAL : " + Field(ticket, "total_bet_amount"));
        text.AppendLine("TIME : " + Field(ticket, "time_stamp"));
        WRITE_FILE("ticket_" + Field(ticket, "ticket_id") + ".txt", text.ToString());
    }
    /// <summary>
    /// An advance bet's reply holds one ticket per draw; each is printed.
    /// </summary>
    public void GetTicketDataPrint_ADVANCE_DR(JSONObject data)
    {
        for (int i = 0; i < data.GetField("tickets").Count; i++)
        {
            GetTicketDataForPrint(data.GetField("tickets")[i]);
        }
    }
    public void REPORT_GenerateFileForPrint(string name, string from, string to, double sale, double win, double commission, double final)
    {
        StringBuilder text = new StringBuilder();
        text.AppendLine("REPORT " + name);
        text.AppendLine("FROM : " + from);
        text.AppendLine("TO : " + to);
        text.AppendLine("SALE : " + sale);
        text.AppendLine("WIN : " + win);
        text.AppendLine("COMMISSION : " + commission);
        text.AppendLine("FINAL : " + final);
        WRITE_FILE("report_" + from + "_" + to + ".txt", text.ToString());
    }
    /// <summary>
    /// One day row of the game-info report, printed as a report of that day.
    /// </summary>
    public void GenerateFileForPrint_REPORT(JSONObject data)
    {
        double sale = double.Parse(Field(data, "play_amount"), CultureInfo.InvariantCulture);
        double win = double.Parse(Field(data, "win_amount"), CultureInfo.InvariantCulture);
        double commission = double.Parse(Field(data, "commission_amount"), CultureInfo.InvariantCulture);
        REPORT_GenerateFileForPrint("", Field(data, "date"), Field(data, "date"), sale, win, commission, sale - win - commission);
    }
    void WRITE_FILE(string fileName, string text)
    {
        Directory.CreateDirectory(Casino_Config.Inst.Print_Folder);
        File.WriteAllText(Path.Combine(Casino_Config.Inst.Print_Folder, fileName), text);
        PreeLoader.Inst.Stop_Loader();
    }
}
