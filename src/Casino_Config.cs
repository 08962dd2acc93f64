using UnityEngine;
/// <summary>
/// App settings: the characters trimmed off JSON values, the game server's address and the folder
/// the printer takes its jobs from.
/// </summary>
public class Casino_Config : MonoBehaviour
{
    public static Casino_Config Inst;
    public char[] trim_char_arry = { '"' };
    public string Socket_URL = "http://localhost:3000";
    public string Print_Folder = "prints";

    void Awake()
    {
        Inst = this;
    }
}
