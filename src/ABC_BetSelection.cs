/*
 * A chip button that chooses the bet amount. A click broadcasts the button's GameObject name
 * through ABC_EventSystem.BetSelect_Card, and every enabled chip receives it in IM_SELECTED. The
 * chip whose name matches enlarges and writes its MyValue into
 * ABC_Manager.Inst.Selected_Bet_Amount, and every other chip returns to normal size. Hovering
 * scales the chip up with iTween, and leaving shrinks it back only when it is not the selected
 * chip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class ABC_BetSelection : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    public static ABC_BetSelection Inst;
    public string MyBetSelected;
    public bool Selected;
    [SerializeField] int MyValue;
    void Start()
    {
        Inst = this;
        GetComponent<Button>().onClick.AddListener(() => ON_Box_Click());
        MyBetSelected = this.name;
        // The chip named "11" starts out selected, so a bet amount exists before the first click.
        if (MyBetSelected.Equals("11"))
        {
            Selected = true;
            ABC_Manager.Inst.Selected_Bet_Amount = MyValue;
            transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        }
    }
    public void ON_Box_Click()
    {
        ABC_EventSystem.SelectedBET_Card(MyBetSelected);
    }
    void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps hidden chips from reacting
        // to a selection.
        ABC_EventSystem.BetSelect_Card += IM_SELECTED;
    }
    void OnDisable()
    {
        ABC_EventSystem.BetSelect_Card -= IM_SELECTED;
    }
    public void IM_SELECTED(string name)
    {
        if (name.Equals(MyBetSelected))
        {
            ABC_SoundManager.Inst.PlaySFX(0);
            Selected = true;
            ABC_Manager.Inst.Selected_Bet_Amount = MyValue;
            transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        }
        else
        {
            Selected = false;
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
    public void IM_NOT_SELECTED(string action)
    {
        Selected = false;
        transform.localScale = new Vector3(1f, 1f, 1f);
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.2f, "y", 1.2f, "z", 1, "time", 0.2f, "easetype", iTween.EaseType.easeOutExpo));
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        if (!Selected)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 1f, "easetype", iTween.EaseType.easeOutExpo));
        }
    }

}
