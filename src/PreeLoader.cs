using UnityEngine;
/// <summary>
/// The loader overlay shown while a request is on its way.
/// </summary>
public class PreeLoader : MonoBehaviour
{
    public static PreeLoader Inst;
    [SerializeField] GameObject Loader;

    void Awake()
    {
        Inst = this;
    }
    public void Show()
    {
        Loader.SetActive(true);
    }
    public void Stop_Loader()
    {
        Loader.SetActive(false);
    }
}
