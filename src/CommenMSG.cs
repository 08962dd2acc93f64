using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Message popup with a title, a message and an OK button that closes it.
/// </summary>
public class CommenMSG : MonoBehaviour
{
    public static CommenMSG Inst;
    [SerializeField] Text Txt_Title, Txt_Message;

    void Awake()
    {
        Inst = this;
    }
    public void MSG(string title, string message)
    {
        Txt_Title.text = title;
        Txt_Message.text = message;
        GS.Inst.iTwin_Open(gameObject);
    }
    public void BTN_OK()
    {
        GS.Inst.iTwin_Close(gameObject, 0.2f);
    }
}
