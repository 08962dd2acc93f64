using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Date picker: opens on the month of the target text's date; a day button writes that day as
/// dd-MM-yyyy into the target and hides the panel.
/// </summary>
public class CalendarController : MonoBehaviour
{
    public static CalendarController Inst;
    public GameObject _calendarPanel;
    [SerializeField] Text Txt_Month;
    // Day buttons 1 to 31; the days a month lacks are hidden.
    [SerializeField] List<GameObject> Day_Buttons;
    DateTime _month;
    Text _target;

    void Awake()
    {
        Inst = this;
    }
    public void ShowCalendar(Text target)
    {
        _target = target;
        DateTime date;
        if (!DateTime.TryParseExact(target.text, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
        {
            date = DateTime.Today;
        }
        _month = new DateTime(date.Year, date.Month, 1);
        _calendarPanel.SetActive(true);
        SHOW_MONTH();
    }
    void SHOW_MONTH()
    {
        Txt_Month.text = _month.ToString("MMMM yyyy", CultureInfo.InvariantCulture);
        for (int i = 0; i < Day_Buttons.Count; i++)
        {
            Day_Buttons[i].SetActive(i < DateTime.DaysInMonth(_month.Year, _month.Month));
        }
    }
    public void CLICK_DAY(int day)
    {
        _target.text = _month.AddDays(day - 1).ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
        _calendarPanel.SetActive(false);
    }
    public void PREVIOUS_MONTH()
    {
        _month = _month.AddMonths(-1);
        SHOW_MONTH();
    }
    public void NEXT_MONTH()
    {
        _month = _month.AddMonths(1);
        SHOW_MONTH();
    }
}
