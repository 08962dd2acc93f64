using UnityEngine;
/// <summary>
/// Game state shared by every scene: the logged-in user, the rejoin flag, the printing-terminal
/// setting and the panel open/close tweens.
/// </summary>
public class GS : MonoBehaviour
{
    public static GS Inst;
    public UserData _userData = new UserData();
    public bool Rejoin;
    // The printing terminal build: accepted bets and reports are printed.
    public bool Print_V;

    void Awake()
    {
        Inst = this;
    }
    public void iTwin_Open(GameObject go)
    {
        iTween.ScaleTo(go, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
    }
    public void iTwin_Close(GameObject go, float time)
    {
        iTween.ScaleTo(go, iTween.Hash("x", 0, "y", 0, "z", 0, "time", time, "easetype", iTween.EaseType.easeOutExpo));
    }
}

[System.Serializable]
public class UserData
{
    public string Id, Name, CurrentTableId, UID, UPASS;
    public double TotalChips, WonChips;
}
