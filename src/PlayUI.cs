using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Play screen. Showing it lays out the current level on the board.
/// </summary>
public class PlayUI : MonoBehaviour,IUIManager
{
    [SerializeField] BgGrid bgGrid;

    public void Init()
    {
        bgGrid.Init();
    }

    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        ResetPlayArr();
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// The solved pattern, then the level's own scramble.
    /// </summary>
    public void ResetPlayArr()
    {
        bgGrid.ResetPlayArr(Game.Instance.PassId);
    }

    public bool IsSame(RotateNode node)
    {
        return bgGrid.IsSame(node);
    }

    public void GetAnswerList(int passId, List<RotateNode> list)
    {
        bgGrid.RandomPassInfo(passId, list);
    }

    public void BackClick()
    {
        Game.Instance.GotoSelPassUI();
    }

    public void HelpClick()
    {
        Game.Instance.OpenHelpUI();
    }
}
