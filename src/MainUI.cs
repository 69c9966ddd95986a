/*
 * Title screen that toggles its own game object; Begin hands over to Game, which starts mode 001
 * at pass selection.
 */
using UnityEngine;

public class MainUI : MonoBehaviour,IUIManager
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
    void Start()
    {
        
    }
    void Update()
    {
        
    }

    public void Begin()
    {
        Game.Instance.BeginGame();
    }
}
