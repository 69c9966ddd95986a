using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A wheel: the six tile keys around it, in rotation order. A tap turns them one slot.
/// </summary>
public class RotateNode : MonoBehaviour
{
    public BgGrid bgGrid;
    public int rotateIndex;
    public List<int> childKey = new List<int>();

    public void AddChild(int key)
    {
        childKey.Add(key);
    }

    public void SetContentSize(float w)
    {
        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(w, w);
    }

    /// <summary>
    /// The player's turn: the tap sound when sound is on, then the turn with the win check.
    /// </summary>
    public void TouchCellEvent()
    {
        if (GameData.GetSoundState() == 1)
        {
            this.GetComponent<AudioSource>().Play();
        }
        bgGrid.RotateNodeEvent(this, true);
    }

    /// <summary>
    /// The scramble's turn: no sound and no win check.
    /// </summary>
    public void TouchCellEventNotSound()
    {
        bgGrid.RotateNodeEvent(this, false);
    }
}
