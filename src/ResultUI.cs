using UnityEngine;

/// <summary>
/// Result overlay, shown over the board. It is shown and hidden by deactivating its GameObject.
/// </summary>
public class ResultUI : MonoBehaviour,IUIManager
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

    public void NextClick()
    {
        Game.Instance.GotoNextPlayUI();
    }

    public void BackClick()
    {
        Game.Instance.GotoSelPassUI();
    }
}
