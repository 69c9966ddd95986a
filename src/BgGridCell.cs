/*
 * Holds one coloured tile's slot key and its pattern type; setting the type recolours the attached
 * Image through GlobaleData.
 */
using UnityEngine;
using UnityEngine.UI;

public class BgGridCell : MonoBehaviour
{
    int cellkey;//地图位置的key
    int cellType;//CellType：图案的Key
    public BgGrid bgGrid;

    public int CellKey
    {
        get { return cellkey; }
        set { cellkey = value; }
    }

    public int CellType
    {
        get { return cellType; }
        // Every assignment recolours, even when the value is unchanged.
        set { cellType = value; UpdateColor(cellType); }
    }


    void UpdateColor(int type)
    {
        this.GetComponent<Image>().color = GlobaleData.GetColorByCellType(type);
    }

    public void SetContentSize(float w)
    {
        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(w, w);
    }

    public void TouchCellEvent()
    {
    }


}
