/*
 * Registers itself as Inst on Start and holds a LightAnim object reference.
 */
using UnityEngine;

public class ABC_Win_X_Animation : MonoBehaviour
{
    public static ABC_Win_X_Animation Inst;

    public GameObject LightAnim;

    void Start()
    {
        Inst = this;
    }

    public void X_Stop_Anim(string MyX)
    {
    }
}
