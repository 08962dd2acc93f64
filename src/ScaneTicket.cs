/*
 * Takes a ticket code typed or scanned into one input field and sends a claim request over the
 * socket, showing the loader first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ScaneTicket : MonoBehaviour
{
    public static ScaneTicket Inst;
    public InputField Input_Claim_Ticket;
    // Start is called before the first frame update
    void Start()
    {
        Inst = this;
        Input_Claim_Ticket.Select();
    }

    void Update()
    {
        // Pressing a Ctrl or Shift key puts focus back on the field.
        if (Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.RightControl) || Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift))
        {
            Input_Claim_Ticket.Select();
        }
        // A code sends automatically once it reaches exactly 10 characters, in upper case, and the
        // field is then cleared.
        if (Input_Claim_Ticket.text.Length == 10)
        {
            PreeLoader.Inst.Show();
            SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_TICKET_CLAIM(Input_Claim_Ticket.text.ToUpper()));
            Input_Claim_Ticket.text = "";
        }
        // Upper-cased every frame, so typed letters show as capitals.
        if (Input_Claim_Ticket.text != "")
        {
            Input_Claim_Ticket.text = Input_Claim_Ticket.text.ToUpper();
        }
    }

    public void BTN_CLAIM()
    {
        PreeLoader.Inst.Show();
        // Sends the text at any length, with no upper-casing of its own.
        SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_TICKET_CLAIM(Input_Claim_Ticket.text));
        Input_Claim_Ticket.text = "";
    }
}
