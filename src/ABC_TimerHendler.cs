/*
 * Runs a turn timer with two parts that move together: Update raises Current_Ammount toward
 * End_Ammount in real time, while Time_Count, started by InvokeRepeating, lowers
 * TimerCountEndAmount by one each second and shows it as mm:ss. StartTimerAnim sets up both and
 * starts the countdown. reset_turn_timer stops both and shows "00:00".
 */
using UnityEngine;
using UnityEngine.UI;

public class ABC_TimerHendler : MonoBehaviour {

    /// <summary>
    /// Assigned in Start, so other scripts can use it only after this object's Start has run.
    /// </summary>
    public static ABC_TimerHendler Inst;

    [SerializeField]
    Text TXT_Timer_Counter;

    public bool Timer_flag = false;
    public float speed = 1;
    public float Current_Ammount;
    public float End_Ammount;
    public float TimerCountEndAmount;
    internal bool check;

	void Start () {
        Inst = this;
	}
	
    internal void StartTimerAnim(float startTimer , float endTimer, bool rejoin) {

        // Cancels any earlier countdown first, so two repeating Time_Count calls never stack.
        reset_turn_timer();

        if(rejoin)
        {
            // For example, start 10 and end 30 give progress 20 and a countdown from 10 seconds.
            Current_Ammount = endTimer - startTimer;
            TimerCountEndAmount = startTimer;
        }
        else
        {
            TimerCountEndAmount = endTimer;
            Current_Ammount = startTimer;
        }

        End_Ammount = endTimer;

        Timer_flag = true;
        check = false;
        // Only the Minutes and Seconds parts are used, so 75 shows "01:15" and whole hours are
        // dropped.
        string min = System.TimeSpan.FromSeconds(TimerCountEndAmount).Minutes.ToString();
        string sec = System.TimeSpan.FromSeconds(TimerCountEndAmount).Seconds.ToString();
        if (float.Parse(min) < 10)
        {
            min = "0" + min;
        }

        if (float.Parse(sec) < 10)
        {
            sec = "0" + sec;
        }
        TXT_Timer_Counter.text = min + ":" + sec;

        InvokeRepeating("Time_Count", 1f, 1f);
    }

	void Update () {
        if(Timer_flag)
        {
            // Once progress passes End_Ammount, the reset also ends the countdown early.
            if(Current_Ammount <= End_Ammount)
            {
                Current_Ammount += speed * Time.deltaTime;
            }
            else
            {
                reset_turn_timer();
            }
        }
	}

    void Time_Count()
    {
        if (TimerCountEndAmount > 0)
        {
            TimerCountEndAmount -= 1f;
            string min = System.TimeSpan.FromSeconds(TimerCountEndAmount).Minutes.ToString();
            string sec = System.TimeSpan.FromSeconds(TimerCountEndAmount).Seconds.ToString();
            if (float.Parse(min) < 10)
            {
                min = "0" + min;
            }

            if (float.Parse(sec) < 10)
            {
                sec = "0" + sec;
            }
            TXT_Timer_Counter.text = min + ":" + sec;
            // Runs again on each tick from 10 down to 0, not just once.
            if (TimerCountEndAmount <= 10)
            {
                ABC_Manager.Inst.DISABLE_BUTTON_AFTER_10SEC(false);
                if(!check)
                {
                    check = true;
                }

            }
        }
        else
        {
            TXT_Timer_Counter.text = "00:00";
            CancelInvoke("Time_Count");
        }
    }

    public void reset_turn_timer()
    {

        CancelInvoke("Time_Count");

        TXT_Timer_Counter.text = "00:00";

        Timer_flag = false;
        check = false;
        Current_Ammount = 0;
        TimerCountEndAmount = 0;
        End_Ammount = 0;
    }
	
}
