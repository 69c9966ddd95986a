/*
 * A help screen shown and hidden by toggling its game object; its close handler hides it.
 */
using UnityEngine;

public class HelpUI : MonoBehaviour,IUIManager
{

    public void Init()
    {

    }

    public void Show()
    {
        this.transform.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    public void CloseClick()
    {
        Hide();
    }
}
