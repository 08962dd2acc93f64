/*
 * Reveals a three-digit result on four spinner reels. START_SPIN plays each reel's animation state
 * named after its digit, then swaps in the matching static sprite and opens the result panel.
 * REJOIN_SPIN_DATA puts up the same final picture at once, without animation or delays. The result
 * panel opens and closes through GS.Inst tweens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ABC_Spinner_Hendler : MonoBehaviour
{
    public static ABC_Spinner_Hendler Inst;

    [Header("SPINNER")]
    public Animator _Spin_A;
    public Animator _Spin_B;
    public Animator _Spin_C;
    public Animator _Spin_X;

    public Image _Spin_Box_A;
    public Image _Spin_Box_B;
    public Image _Spin_Box_C;
    public Image _Spin_Box_X;

    public List<Sprite> _List_A_SP;
    public List<Sprite> _List_B_SP;
    public List<Sprite> _List_C_SP;
    public List<Sprite> _List_X_SP;

    public GameObject OBJ_ResultPatti;
    [SerializeField]
    Text _Txt_ResA;
    [SerializeField]
    Text _Txt_ResB;
    [SerializeField]
    Text _Txt_ResC;

    private void Start()
    {
        // Set unconditionally, so whichever instance started last is Inst.
        Inst = this;
    }

    /// <summary>
    /// A coroutine, so it only runs when started with StartCoroutine. Win_no needs at least three
    /// digit characters: for "374", reels A, B and C play states "3", "7" and "4" and later show
    /// _List_A_SP[3], _List_B_SP[7] and _List_C_SP[4].
    /// </summary>
    public IEnumerator START_SPIN(string Win_no)
    {
        Close_Result_Patti();
        HIDE_ACTUAL_IMAGE();
        string A = Win_no.Substring(0, 1);
        string B = Win_no.Substring(1, 1);
        string C = Win_no.Substring(2, 1);
        yield return new WaitForSeconds(0.2f);

        _Spin_A.Play(A);
        yield return new WaitForSeconds(0.5f);
        _Spin_B.Play(B);
        yield return new WaitForSeconds(0.5f);
        _Spin_C.Play(C);
        yield return new WaitForSeconds(0.5f);
        _Spin_X.Play("1");
        // Reels start half a second apart and spin for three seconds, then the boxes appear half a
        // second apart, so the whole sequence takes 6.2 seconds.
        yield return new WaitForSeconds(3f);
        _Spin_Box_A.sprite = _List_A_SP[int.Parse(A)];
        _Spin_Box_A.gameObject.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(0.5f);
        _Spin_Box_B.sprite = _List_B_SP[int.Parse(B)];
        _Spin_Box_B.gameObject.transform.localScale = Vector3.one;

        yield return new WaitForSeconds(0.5f);
        _Spin_Box_C.sprite = _List_C_SP[int.Parse(C)];
        _Spin_Box_C.gameObject.transform.localScale = Vector3.one;

        yield return new WaitForSeconds(0.5f);
        // The X reel always plays state "1" and shows its first sprite, whatever Win_no holds.
        _Spin_Box_X.sprite = _List_X_SP[0];
        _Spin_Box_X.gameObject.transform.localScale = Vector3.one;

        Open_Result_Patti(Win_no);
        // Reels go back to the "Defoult" state only once every box is showing.
        Reset_Spinner_Animation();
    }

    public void Reset_Spinner_Animation()
    {
        _Spin_A.Play("Defoult");
        _Spin_B.Play("Defoult");
        _Spin_C.Play("Defoult");
        _Spin_X.Play("Defoult");
    }

    public void HIDE_ACTUAL_IMAGE()
    {
        // Scale zero hides each box image while its reel animates, and the object stays active.
        _Spin_Box_A.gameObject.transform.localScale = Vector3.zero;
        _Spin_Box_B.gameObject.transform.localScale = Vector3.zero;
        _Spin_Box_C.gameObject.transform.localScale = Vector3.zero;
        _Spin_Box_X.gameObject.transform.localScale = Vector3.zero;
    }

    public void REJOIN_SPIN_DATA(string Win_no)
    {
        string A = Win_no.Substring(0, 1);
        string B = Win_no.Substring(1, 1);
        string C = Win_no.Substring(2, 1);
        _Spin_Box_A.sprite = _List_A_SP[int.Parse(A)];
        _Spin_Box_A.gameObject.transform.localScale = Vector3.one;

        _Spin_Box_B.sprite = _List_B_SP[int.Parse(B)];
        _Spin_Box_B.gameObject.transform.localScale = Vector3.one;

        _Spin_Box_C.sprite = _List_C_SP[int.Parse(C)];
        _Spin_Box_C.gameObject.transform.localScale = Vector3.one;

        _Spin_Box_X.sprite = _List_X_SP[0];
        _Spin_Box_X.gameObject.transform.localScale = Vector3.one;

        Open_Result_Patti(Win_no);
    }

    public void Open_Result_Patti(string Win_no)
    {
        GS.Inst.iTwin_Open(OBJ_ResultPatti);

        // Each label pairs a reel letter with its digit, e.g. "A3", "B7" and "C4" for "374".
        _Txt_ResA.text = "A" + Win_no.Substring(0, 1);
        _Txt_ResB.text = "B" + Win_no.Substring(1, 1);
        _Txt_ResC.text = "C" + Win_no.Substring(2, 1);

    }

    public void Close_Result_Patti()
    {
        GS.Inst.iTwin_Close(OBJ_ResultPatti, 0.2f);
    }
}
