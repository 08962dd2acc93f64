using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// Home dashboard: the user's name and balance, the play button and the change-password panel.
/// </summary>
public class HomeHendler : MonoBehaviour
{
    public static HomeHendler Inst;
    [SerializeField] Text Txt_UserName, Txt_Balance;
    [SerializeField] GameObject Changepass_SC;
    [SerializeField] InputField Input_OldPass, Input_NewPass;

    void Awake()
    {
        Inst = this;
    }
    void Start()
    {
        PreeLoader.Inst.Stop_Loader();
        Txt_UserName.text = GS.Inst._userData.Name;
        UPDATE_DASHBOARD_BALANCH();
    }
    public void UPDATE_DASHBOARD_BALANCH()
    {
        Txt_Balance.text = GS.Inst._userData.TotalChips.ToString("n2");
    }
    public void CLICK_PLAY()
    {
        PreeLoader.Inst.Show();
        SceneManager.LoadScene("ABC");
    }
    public void Open_Changepass_SC()
    {
        GS.Inst.iTwin_Open(Changepass_SC);
    }
    public void Close_Changepass_SC()
    {
        Input_OldPass.text = "";
        Input_NewPass.text = "";
        GS.Inst.iTwin_Close(Changepass_SC, 0.3f);
    }
    public void SEND_RESET_PASSWORD()
    {
        PreeLoader.Inst.Show();
        SocketHandler.Inst.SendData(SocketEventManager.Inst.RESET_PASSWORD(Input_OldPass.text, Input_NewPass.text));
    }
}
