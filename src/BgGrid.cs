/*
 * Builds a hexagonal puzzle board of 19 turnable wheels, each ringed by six coloured tiles, plus a
 * scaled-down copy above it that shows the target colouring. Init sizes both grids from the
 * screen, CreateGrid instantiates the wheels and tiles of each, and InitMap paints the copy.
 * ResetPlayArr repaints the board to the solved pattern and then scrambles it with a pass-seeded
 * sequence of wheel turns. Each turn goes through RotateNodeEvent, which moves a wheel's six tiles
 * one slot along and rewrites cellDict. After a checked turn, IsWin compares every target tile
 * with the board tile under the same key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BgGrid : MonoBehaviour
{
    [SerializeField] private BgGridCell cellPrefab;
    [SerializeField] private RotateNode rotateNodePrefab;
    [SerializeField] private Canvas canvas;
    [SerializeField] private Transform demoNode;
    /// <summary>
    /// Board wheels in creation order, row by row from the top; their indices are the wheel numbers
    /// used by GetRotateNodeChild, GetRotateNodeCellMinMax and the answer lists in RandomPassInfo.
    /// </summary>
    List<RotateNode> rotateList = new List<RotateNode>();
    /// <summary>
    /// Maps each slot key, 0 to 53, to the board tile now standing in that slot; RotateNodeEvent
    /// reassigns entries as tiles move, so a lookup by key always finds the tile currently
    /// occupying that slot.
    /// </summary>
    Dictionary<int, BgGridCell> cellDict = new Dictionary<int, BgGridCell>();
    /// <summary>
    /// Wheels of the target copy; InitMap hides them, so the copy's tiles never move.
    /// </summary>
    List<RotateNode> rotateDemoList = new List<RotateNode>();
    /// <summary>
    /// Target tiles, keyed the same way as cellDict because both grids are built by the same
    /// CreateGrid sequence; IsWin pairs the two dictionaries by these keys.
    /// </summary>
    Dictionary<int, BgGridCell> cellDemoDict = new Dictionary<int, BgGridCell>();

    public void Init()
    {
        //手机屏幕的缩放系数
        float scaleFactor = canvas.transform.localScale.x;
        //demoGrid 高度
        float demoGridHeight = 300 * scaleFactor;
        //demo与游戏世界的间隔
        float demoGapHeight = 60;
        //demo包围盒高度
        float demoBgHeight = demoGridHeight + demoGapHeight;
        //转盘与demo的间隔
        float gridBetGap = 150;
        // Extra vertical room, counted into the board height and left between the target copy and
        // the board's first row.
        float immHitHeight = 100;
        int rowCount = GlobaleData.row;
        int width = Screen.width;
        int height = Screen.height;

        float horGap = 30;
        float verticalScale = 0.4f;

 

        // Worked example with a canvas scale of 1 on a 1080×1920 screen: w starts at 1080 − 60 =
        // 1020, and the wanted height is 1020 + 408 + 150 + 100 = 1678, which is capped at 1920 −
        // 360 = 1560.
        float w = (width - 2 * horGap);
        float bgHeight = w + w * verticalScale + gridBetGap + immHitHeight;
        bgHeight = Mathf.Min(bgHeight, height - demoBgHeight);
        // The board width is solved back from the capped height, so on a short screen the board
        // shrinks; in the example (1560 − 250) / 1.4 ≈ 935.7.
        w = (bgHeight - (gridBetGap + immHitHeight)) / (1.0f + verticalScale);
        float bgWidth = w;


        // One wheel spacing per GlobaleData.row, about 155.9 in the example; cellSmallHeight,
        // about 374.3, is the height given to the target copy.
        float cellSize = bgWidth / rowCount;
        float cellSmallHeight = bgWidth * verticalScale;
        // Sets this object's scale to the inverse of the canvas x scale, so that lengths counted
        // in Screen pixels are set against that canvas factor.
        transform.localScale = new Vector3(1.0f / scaleFactor, 1.0f / scaleFactor,
            1);

        // Spacing for the target copy's wheels: its height split by the row count, about 62.4 in
        // the example, so the copy is a smaller replica of the board.
        float secondScale = cellSmallHeight / rowCount;

        RectTransform demoRect = demoNode.GetComponent<RectTransform>();

        // The copy is anchored gridBetGap below the top half-height, y = 810 in the example, and
        // its first row is built one small spacing below that.
        Vector2 demoPoint = new Vector2(0f, height * 0.5f - gridBetGap);
        demoRect.anchoredPosition = demoPoint;
        float demoY = -secondScale;
        CreateGrid(demoY, demoNode.transform, secondScale, rotateDemoList,
          cellDemoDict);



        // The board's first row starts below the copy, the hit gap and one spacing; in the example
        // 810 − 374.3 − 100 − 155.9 ≈ 179.8.
        float boardY = demoPoint.y - cellSmallHeight - immHitHeight - cellSize;
        CreateGrid(boardY, this.transform, cellSize, rotateList, cellDict);

        // Painting the target needs cellDemoDict filled, so this has to come after both CreateGrid
        // calls.
        InitMap();
    }



    //根据传入的 cell 大小
    //生成对应的RotateNode
    void CreateGrid(float y0, Transform parent, float cellSize,
        List<RotateNode> vrotatelist, Dictionary<int, BgGridCell> vcellList)
    {
        // Rows run from k = 2 down to −2, giving five rows whose wheel counts come from rowSizes,
        // 19 wheels in total.
        int maxLine = 2;

        // Rows of a triangular lattice with neighbour distance cellSize lie cellSize·√3/2 apart,
        // about 135 for a 155.9 spacing; because the row lengths alternate between odd and even,
        // centring each row shifts it half a spacing from the next.
        float rowHeight = cellSize * 0.5f * GlobaleData.sqrt_3;


        int[] rowSizes = { 3, 4, 5, 4, 3 };
        List<Vector2> positionArray = new List<Vector2>();
        int i = 0;
        int cellIndex = 0;
        for (int k = maxLine; -maxLine <= k; k--)
        {
            int index = (maxLine - k);
            int cellCount = rowSizes[index];
            float ty = y0 - index * rowHeight;
            float offx = 1;
            // offx is the x of the row's leftmost wheel, centring the row on 0: four wheels start
            // at −1.5 spacings (−1.5, −0.5, 0.5, 1.5), five at −2 spacings through the integer
            // division (5 − 1) / 2.
            if (cellCount % 2 == 0)
            {
                offx = -((cellCount / 2) - 0.5f) * ((int)cellSize);
            }
            else
            {
                offx = -(cellCount - 1) / 2 * ((int)cellSize);
            }

            for (int n = 0; n < cellCount; n++)
            {
                // Wheels are created without a parent and only attached in the loop below, once
                // every tile exists.
                RotateNode rotateNode = Instantiate<RotateNode>(rotateNodePrefab);
                Vector2 pointV = new Vector2(offx + cellSize * n, ty);
                rotateNode.bgGrid = this;
                // i runs on across rows, so it is the wheel's global index, 0 to 18, used to look
                // up the min/max table and the child key lists.
                rotateNode.rotateIndex = i;
                vrotatelist.Add(rotateNode);
                positionArray.Add(pointV);

                Vector2Int vecInfo;
                // Only slots in this range get new tiles; the wheel's other slots reuse keys
                // created by earlier wheels, as the lists in GetRotateNodeChild show, which is why
                // later ranges are shorter.
                GetRotateNodeCellMinMax(i, out vecInfo);

                int min = vecInfo.x;
                int max = vecInfo.y;
                for (int j = min; j <= max; j++)
                {
                    BgGridCell cell =
                        Instantiate<BgGridCell>(cellPrefab, parent);
                    // Tiles are drawn at 90 percent of the spacing, wheels at 60 percent.
                    cell.SetContentSize(cellSize * 0.9f);
                    cell.bgGrid = this;
                    // cellIndex only increases across the whole grid, so keys follow creation
                    // order; with the min/max table this yields 54 keys, 0 to 53, matching the
                    // largest key listed in GetRotateNodeChild.
                    cell.CellKey = cellIndex;
                    // Type 0 is only the starting colour until InitMap or Reseat assign the
                    // pattern by key.
                    cell.CellType = 0;

                    RectTransform cellRect = cell.GetComponent<RectTransform>();

                    Vector2 position;
                    Vector3 rotate;
                    // position is not used. Only the rotation for slot j is applied, and the tile
                    // keeps the wheel's centre position.
                    GlobaleData.GetCellInfo(out position, out rotate, cellSize, j);

                    cellRect.anchoredPosition = pointV;
                    cellRect.localRotation = Quaternion.Euler(rotate.x, rotate.y, rotate.z);

                    // Dictionary.Add throws on a repeated key, so each dictionary has to be empty
                    // when CreateGrid fills it.
                    vcellList.Add(cellIndex, cell);
                    cellIndex += 1;
                }

                i += 1;
            }
        }

        //设置转盘
        for (int m = 0; m < vrotatelist.Count; m++)
        {
            RotateNode rotateNode = vrotatelist[m];
            // Wheels are parented after all the tiles, so they come later in sibling order and the
            // UI draws them above the tiles.
            rotateNode.SetContentSize(cellSize * 0.6f);
            rotateNode.transform.parent = parent;
            RectTransform rotateRect = rotateNode.GetComponent<RectTransform>();
            rotateRect.anchoredPosition = positionArray[m];

            // Registers the wheel's six tile keys, in the order RotateNodeEvent cycles them.
            GetRotateNodeChild(rotateNode, m);
        }
    }

    /// <summary>
    /// Gives a wheel index its six surrounding slot keys; every index above 17 falls through to the
    /// last list. Neighbouring wheels share keys (wheels 0 and 1 both hold 1 and 2), which is how
    /// turning one wheel carries tiles into another wheel's ring. The order within a list is the
    /// cycle order: the tile at position i moves to position i + 1.
    /// </summary>
    void GetRotateNodeChild(RotateNode node, int index)
    {
        //0 ，1，2，3，4，5
        //3 4 5 4 3
        int[] array;
        if (index == 0)
        {
            array = new int[] { 0, 1, 2, 3, 4, 5 };
        }
        else if (index == 1)
        {
            array = new int[] { 6, 7, 8, 9, 2, 1 };
        }
        else if (index == 2)
        {
            array = new int[] { 10, 11, 12, 13, 8, 7 };
        }
        else if (index == 3)
        {
            array = new int[] { 4, 3, 14, 15, 16, 17 };
        }
        else if (index == 4)
        {
            array = new int[] { 2, 9, 18, 19, 14, 3 };
        }
        else if (index == 5)
        {
            array = new int[] { 8, 13, 20, 21, 18, 9 };
        }
        else if (index == 6)
        {
            array = new int[] { 12, 22, 23, 24, 20, 13 };
        }
        else if (index == 7)
        {
            array = new int[] { 16, 15, 25, 26, 27, 28 };
        }
        else if (index == 8)
        {
            array = new int[] { 14, 19, 29, 30, 25, 15 };
        }
        else if (index == 9)
        {
            array = new int[] { 18, 21, 31, 32, 29, 19 };
        }
        else if (index == 10)
        {
            array = new int[] { 20, 24, 33, 34, 31, 21 };
        }
        else if (index == 11)
        {
            array = new int[] { 23, 35, 36, 37, 33, 24 };
        }
        else if (index == 12)
        {
            array = new int[] { 25, 30, 38, 39, 40, 26 };
        }
        else if (index == 13)
        {
            array = new int[] { 29, 32, 41, 42, 38, 30 };
        }
        else if (index == 14)
        {
            array = new int[] { 31, 34, 43, 44, 41, 32 };
        }
        else if (index == 15)
        {
            array = new int[] { 33, 37, 45, 46, 43, 34 };
        }
        else if (index == 16)
        {
            array = new int[] { 38, 42, 47, 48, 49, 39 };
        }
        else if (index == 17)
        {
            array = new int[] { 41, 44, 50, 51, 47, 42 };
        }
        else
        {
            array = new int[] { 43, 46, 52, 53, 50, 44 };
        }

        for (int i = 0; i < array.Length; i++)
        {
            node.AddChild(array[i]);
        }
    }

    /// <summary>
    /// Gives the inclusive range of slot indices, 0 to 5, for which wheel rotateIndex creates its
    /// own tiles, so its tile count is max − min + 1: wheel 0 makes six, wheel 1 makes four. The
    /// table has 19 entries, one per wheel, so a larger index throws.
    /// </summary>
    void GetRotateNodeCellMinMax(int rotateIndex, out Vector2Int vecInfo)
    {
        Vector2Int[] array = {


new Vector2Int(0,5),
new Vector2Int(0,3),
new Vector2Int(0,3),

new Vector2Int(2,5),
new Vector2Int(2,3),
new Vector2Int(2,3),

new Vector2Int(1,3),
new Vector2Int(2,5),
new Vector2Int(2,3),


new Vector2Int(2,3),
new Vector2Int(2,3),
new Vector2Int(1,3),


new Vector2Int(2,4),
new Vector2Int(2,3),
new Vector2Int(2,3),

new Vector2Int(2,3),
new Vector2Int(2,4),
new Vector2Int(2,3),
new Vector2Int(2,3),

         };
        vecInfo = array[rotateIndex];
    }

    /// <summary>
    /// Combines a wheel index and a slot as wheel × 6 + slot; wheel 2, slot 3 gives 15.
    /// </summary>
    int GetCellKey(int rotateIndex, int index)
    {
        //每个转盘上的内容格格式固定的
        int key = rotateIndex * 6 + index;
        return key;
    }


    public void RotateEvent(RotateNode rotateNode)
    {
        for (int i = 0; i < rotateNode.childKey.Count; i++)
        {
            int childKey = rotateNode.childKey[i];

            BgGridCell curCell;
            if (cellDict.TryGetValue(childKey, out curCell))
            {
            }
        }
    }

    /// <summary>
    /// Returns true when all of the wheel's tiles share one type, taking the first tile's type as
    /// the flag; an empty key list also returns true, and a key missing from cellDict throws.
    /// </summary>
    public bool IsSame(RotateNode node)
    {
        int flag = -1;
        for (int i = 0; i < node.childKey.Count; i++)
        {
            BgGridCell cell = cellDict[node.childKey[i]];
            if (flag == -1)
            {
                flag = cell.CellType;
            }
            else if (flag != cell.CellType)
            {
                return false;
            }
        }

        return true;
    }


    public void ResetPlayArr(int passid)
    {
        // Restores the solved colours and then replays the scramble for passid.
        UpdateMapInfo(passid);
    }



    void InitMap()
    {
        // Hiding the copy's wheels means its tiles are never turned, so cellDemoDict keeps the
        // target pattern fixed.
        for (int i = 0; i < rotateDemoList.Count; i++)
        {
            rotateDemoList[i].gameObject.SetActive(false);
        }

        foreach (var item in cellDemoDict)
        {
            int type = GetCellTypeByCellKey(item.Key);

            item.Value.CellType = type;
        }
    }

    /// <summary>
    /// Zeroes each board wheel's rotation and recolours each board tile from its key. Since
    /// cellDict[key] always holds the tile now standing in that slot, recolouring by key restores
    /// the solved pattern without moving any tile back.
    /// </summary>
    public void Reseat()
    {
        for (int i = 0; i < rotateList.Count; i++)
        {
            rotateList[i].transform.localRotation = Quaternion.Euler(0, 0, 0);
        }

        foreach (var item in cellDict)
        {
            int type = GetCellTypeByCellKey(item.Key);

            item.Value.CellType = type;
        }
    }


    public void UpdateMapInfo(int passId)
    {
        Reseat();
        RandomPassInfo(passId, null);
    }



    public void RandomPassInfo(int passId, List<RotateNode> list)
    {
        // Seeding with passId² + 2·passId + 100 (115 for pass 3) makes each pass scramble the same
        // way every time, so a second call with a list repeats the sequence exactly.
        int seed = passId * passId + 2 * passId + 100;
        UnityEngine.Random.InitState(seed);
        int count = passId;


        Debug.Log("RandomPassInfo :passid = " + passId);

        List<int> rotateAnswerList = new List<int>();

          // Passes 1 to 20 use fixed sequences of indices into rotateList, so each must be below
          // 19; a repeated wheel is turned several times.
          if (passId == 1)
        {
            rotateAnswerList.Add(2);
            rotateAnswerList.Add(2);
            rotateAnswerList.Add(2);
            rotateAnswerList.Add(2);
        }
        else if (passId == 2)
        {
            rotateAnswerList.Add(2);
        }
        else if (passId == 3)
        {
            rotateAnswerList.Add(2);
            rotateAnswerList.Add(10);
        }
        else if (passId == 4)
        {
            rotateAnswerList.Add(0);
            rotateAnswerList.Add(2);
        }
           else if (passId == 5)
        {
            rotateAnswerList.Add(0);
            rotateAnswerList.Add(13);
        }

        else if (passId == 6)
        {
            rotateAnswerList.Add(4);
            rotateAnswerList.Add(10);
            rotateAnswerList.Add(18);
        }
        else if (passId == 7)
        {
            rotateAnswerList.Add(2);
            rotateAnswerList.Add(7);
            rotateAnswerList.Add(16);
        }
        else if (passId == 8)
        {
            rotateAnswerList.Add(0);
            rotateAnswerList.Add(0);
            rotateAnswerList.Add(1);
        }
        else if (passId == 9)
        {
            rotateAnswerList.Add(4);
            rotateAnswerList.Add(4);
            rotateAnswerList.Add(5);
        }
        else if (passId == 10)
        {
            rotateAnswerList.Add(8);
            rotateAnswerList.Add(8);
            rotateAnswerList.Add(9);
        }
        else if (passId == 11)
        {
            rotateAnswerList.Add(0);
            rotateAnswerList.Add(0);
            rotateAnswerList.Add(1);
            rotateAnswerList.Add(1);
        }

        else if (passId == 12)
        {
            rotateAnswerList.Add(0);
            rotateAnswerList.Add(0);
            rotateAnswerList.Add(0);
            rotateAnswerList.Add(1);
            rotateAnswerList.Add(1);
            rotateAnswerList.Add(1);
        }
        else if (passId == 13)
        {
            rotateAnswerList.Add(13);
            rotateAnswerList.Add(13);
            rotateAnswerList.Add(13);
            rotateAnswerList.Add(17);
            rotateAnswerList.Add(17);
            rotateAnswerList.Add(17);
        }
        else if (passId == 14)
        {
            rotateAnswerList.Add(13);
            rotateAnswerList.Add(13);
            rotateAnswerList.Add(13);
            rotateAnswerList.Add(17);
            rotateAnswerList.Add(14);
        }
        else if (passId == 15)
        {
            rotateAnswerList.Add(0);
            rotateAnswerList.Add(0);
            rotateAnswerList.Add(0);
            rotateAnswerList.Add(4);
            rotateAnswerList.Add(4);
            rotateAnswerList.Add(4);
        }

        else if (passId == 16)
        {
            rotateAnswerList.Add(2);
            rotateAnswerList.Add(2);
            rotateAnswerList.Add(2);
            rotateAnswerList.Add(2);
            rotateAnswerList.Add(6);
            rotateAnswerList.Add(6);
        }
        else if (passId == 17)
        {
            rotateAnswerList.Add(2);
            rotateAnswerList.Add(2);
            rotateAnswerList.Add(2);
            rotateAnswerList.Add(2);
            rotateAnswerList.Add(6);
            rotateAnswerList.Add(6);
        }
        else if (passId == 18)
        {
            rotateAnswerList.Add(4);
            rotateAnswerList.Add(4);
            rotateAnswerList.Add(4);
            rotateAnswerList.Add(5);
            rotateAnswerList.Add(6);
            rotateAnswerList.Add(7);
            rotateAnswerList.Add(18);
        }
        else if (passId == 19)
        {
            rotateAnswerList.Add(0);
            rotateAnswerList.Add(0);
            rotateAnswerList.Add(1);
            rotateAnswerList.Add(1);
            rotateAnswerList.Add(2);
            rotateAnswerList.Add(2);
            rotateAnswerList.Add(16);

        }else if (passId == 20)
        {
            rotateAnswerList.Add(3);
            rotateAnswerList.Add(3);
            rotateAnswerList.Add(4);
            rotateAnswerList.Add(4);
            rotateAnswerList.Add(5);
            rotateAnswerList.Add(5);
            rotateAnswerList.Add(6);
            rotateAnswerList.Add(18);
        }
        





        // count is worked out for every pass, even when a fixed sequence is used, so the random
        // stream is consumed the same way on both kinds of call. Integer Random.Range excludes its
        // upper bound: Range(0, 1) is always 0, so passes up to 25 get 5 turns, and pass 100 gets
        // 18 plus 1 to 4, that is 19 to 22.
        if (passId <= 25)
        {
            count = 5 + UnityEngine.Random.Range(0, 1);
        }
        else if (passId <= 35)
        {
            count = 7 + UnityEngine.Random.Range(0, 3);
        }
        else if (passId <= 55)
        {
            count = 9 + UnityEngine.Random.Range(0, 3);
        }
        else if (passId <= 65)
        {
            count = 11 + UnityEngine.Random.Range(0, 3);
        }
        else if (passId <= 75)
        {
            count = 14 + UnityEngine.Random.Range(1, 5);
        }
        else if (passId <= 120)
        {
            count = 18 + UnityEngine.Random.Range(1, 5);
        }
        else if (passId <= 160)
        {
            count = 22 + UnityEngine.Random.Range(1, 5);
        }
        else if (passId <= 200)
        {
            count = 25+ UnityEngine.Random.Range(1, 5);
        }
        else if (passId <= 240)
        {
            count =29 + UnityEngine.Random.Range(1, 5);
        }
        else if (passId <= 280)
        {
            count =32 + UnityEngine.Random.Range(1, 5);
        }
        else if (passId <= 320)
        {
            count = 36 + UnityEngine.Random.Range(1, 5);
        }
        else if (passId <= 360)
        {
            count = 40 + UnityEngine.Random.Range(1, 5);
        }
        else if (passId <= 400)
        {
            count = 45 + UnityEngine.Random.Range(1, 5);
        }
        else
        {
            count = 60 + UnityEngine.Random.Range(1, 5);
        }




        // With a list, the chosen wheels are only collected, in order and with repeats, and the
        // board is left unchanged; without one, each wheel is turned at once.
        if (0 < rotateAnswerList.Count)
        {
            for (int i = 0; i < rotateAnswerList.Count; i++)
            {
                int index =rotateAnswerList[i];
                RotateNode item = rotateList[index];
                if (list != null)
                {
                    list.Add(item);
                }
                else
                {
                    item.TouchCellEventNotSound();
                }
            }
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                // Random picks can hit the same wheel several times in a row.
                int index = UnityEngine.Random.Range(0, rotateList.Count);
                RotateNode item = rotateList[index];
                if (list != null)
                {
                    list.Add(item);
                }
                else
                {
                    item.TouchCellEventNotSound();
                }
            }
        }
    }

    void ClickGrid(BgGridCell curCell, bool isDemo)
    {
    }
    /// <summary>
    /// 转动某一个RotateNode
    /// </summary>
    public void RotateNodeEvent(RotateNode node, bool isCheck)
    {
        // isCheck marks a player turn: the wheel sprite turns 60° clockwise and a win is checked
        // afterwards; without it, only the tiles are cycled.
        if (isCheck)
        {
            node.transform.Rotate(0, 0, -60, Space.Self);
        }

        //让cell 向上修改cell信息
        List<BgGridCell> cellList = new List<BgGridCell>();
        // Entry 0 is filled after the loop with the tile that came from the last key; entries 1 to
        // 6 receive the tiles from keys 0 to 5 in order.
        cellList.Add(null);
        int keyFirst = node.childKey[0];
        BgGridCell item = cellDict[keyFirst];
        // The first tile's position and rotation are saved because that tile is moved in the first
        // iteration, before the last tile needs to take its place.
        Vector3 localP = item.transform.localPosition;
        Quaternion localR = item.transform.localRotation;

        for (int i = 0; i < node.childKey.Count; i++)
        {
            int curKey = node.childKey[i];
            // The modulo assumes exactly six keys; each tile takes over the place of the next key
            // in the ring.
            int nextKey = node.childKey[(i + 1) % 6];
            BgGridCell curCell = cellDict[curKey];
            BgGridCell nextCell = cellDict[nextKey];

            RotateNodeFromTo(curCell, nextCell);

            cellList.Add(curCell);

            // By now the first tile already stands in the second slot, so the last tile takes the
            // saved values instead of copying from it.
            if (i == node.childKey.Count - 1)
            {
                //修改最后一个cell的信息
                curCell.transform.localPosition = localP;
                curCell.transform.localRotation = localR;
                curCell.CellKey = keyFirst;
            }
        }

        int lastKey = node.childKey[node.childKey.Count - 1];
        cellList[0] = cellDict[lastKey];

        // Afterwards key i holds the tile that came from key i − 1, and key 0 holds the one from
        // key 5, matching where the tiles were moved: the tile from key 0 now sits under key 1
        // with CellKey set to key 1.
        for (int i = 0; i < node.childKey.Count; i++)
        {
            int key = node.childKey[i];
            cellDict[key] = cellList[i];
        }

        if (isCheck)
        {
            if (IsWin())
            {
                Game.Instance.WinEvent();
            }
        }
    }

    //cell原型由from 修改为to
    void RotateNodeFromTo(BgGridCell from, BgGridCell to)
    {
        // Copies position, rotation and key from to into from, so from takes over to's slot, while
        // its type and colour travel with it.
        from.transform.localPosition = to.transform.localPosition;
        from.transform.localRotation = to.transform.localRotation;
        from.CellKey = to.CellKey;
    }

    void Start()
    {
    }
    void Update()
    {
    }

    bool IsWin()
    {
        // Each target tile is compared with the board tile under its own CellKey; target tiles
        // never move, so that key equals their dictionary key. The first mismatch returns false.
        foreach (var item in cellDemoDict)
        {
            BgGridCell targetCell = item.Value;
            BgGridCell boardCell = cellDict[targetCell.CellKey];
            if (targetCell.CellType != boardCell.CellType)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Looks key up in five lists of nine keys and returns the list's position, 0 to 4; every other
    /// key returns 5. Key 28 is in the first list and gives 0; key 31 is in none of the five and
    /// gives 5.
    /// </summary>
    int GetCellTypeByCellKey(int key)
    {
        int[] array1 = { 5, 17, 4 ,3 ,  28 ,16, 15,14,19 };
        int[] array2 = {   0, 1, 6 , 7 ,  10, 2 ,9, 8,18 };
        int[] array3 = {   11, 13, 12, 22,21,20, 24,23,35 };
       int[] array4 = {   27, 26, 25, 30,29,40, 39,38,49 };
       int[] array5 = {   32, 42, 41, 44,48,47, 51,50,53 };
       int[] array6 = {  31, 34, 33 , 37,36,43, 46,45,52 };

        int count = 9;

        for (int i = 0; i < count; i++)
        {
            if (array1[i] == key)
            {
                return 0;
            }
        }
        for (int i = 0; i < count; i++)
        {
            if (array2[i] == key)
            {
                return 1;
            }
        }
        for (int i = 0; i < count; i++)
        {
            if (array3[i] == key)
            {
                return 2;
            }
        }
        for (int i = 0; i < count; i++)
        {
            if (array4[i] == key)
            {
                return 3;
            }
        }
        for (int i = 0; i < count; i++)
        {
            if (array5[i] == key)
            {
                return 4;
            }
        }

        return 5;
    }


}
