using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level select: one button per level in a scrolling list. Levels up to the saved one are open, the
/// rest locked.
/// </summary>
public class SelPassUI : MonoBehaviour,IUIManager
{
    [SerializeField] Button passBtnPrefab;
    [SerializeField] RectTransform content;
    [SerializeField] float cellHeight = 150;
    List<Button> passBtnList = new List<Button>();

    public void Init()
    {
        int passSize = GlobaleData.GetTotalPassSize(Game.Instance.GameMode);
        for (int i = 1; i <= passSize; i++)
        {
            Button item = Instantiate<Button>(passBtnPrefab, content);
            item.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -(i - 1) * cellHeight);
            int passId = i;
            item.onClick.AddListener(() => Game.Instance.PlayPass(passId));
            passBtnList.Add(item);
        }
    }

    public void Show()
    {
        this.transform.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the levels up to the saved one. When isChangePos is true the list scrolls so that the
    /// highest open level is at the top of the view.
    /// </summary>
    public void UpdateScrollCells(bool isChangePos)
    {
        int savePassId = GameData.GetSavePassId(Game.Instance.GameMode);
        for (int i = 0; i < passBtnList.Count; i++)
        {
            passBtnList[i].interactable = i < savePassId;
        }

        if (isChangePos)
        {
            content.anchoredPosition = new Vector2(0, (savePassId - 1) * cellHeight);
        }
    }

    public void BackClick()
    {
        Game.Instance.GotoMainUI();
    }
}
