/*
 * Shared constants and tables for the board: hexagon geometry for tile slots, tile colours by type
 * and the pass count.
 */
using UnityEngine;

public static class GlobaleData
{
    public const float sqrt_3 = 1.732f;
    public const int row = 6;
    public const int col = 6;

    /// <summary>
    /// Six hexagon corners of length 2 (1² + 1.732² ≈ 4), starting top left and going clockwise,
    /// with the first repeated at index 6; rotates likewise holds the slot turns in −60° steps,
    /// with 0 again at index 6.
    /// </summary>
    public static Vector2[] corners = {
  new Vector2(-1, sqrt_3),
  new Vector2(1, sqrt_3),
  new Vector2(2, 0),

  new Vector2(1, -sqrt_3),
  new Vector2(-1, -sqrt_3),
  new Vector2(-2, 0),
  new Vector2(-1, sqrt_3),
};

    public static Vector3[] rotates = { new Vector3(0, 0, 0), new Vector3(0, 0, -60), new Vector3(0, 0, -120),
    new Vector3(0, 0, -180), new Vector3(0, 0, -240) ,new Vector3(0, 0, -300),new Vector3(0, 0, 0)};

    /// <summary>
    /// Slot index's corner position, at a circumradius of cellSize (the distance between wheel
    /// centres), and its rotation.
    /// </summary>
    public static void GetCellInfo(out Vector2 position, out Vector3 rotate, float cellSize, int index)
    {
        // Scaling by half the spacing puts the corners at distance cellSize from the centre.
        position = corners[index] * (cellSize * 0.5f);
        rotate = rotates[index];
    }

    public static Color GetColorByCellType(int type)
    {
        Color[] array =
        {
            new Color(0, 51, 153, 255),//深蓝
            new Color(0, 153, 255,255),//天蓝
            new Color(204, 204, 255,255),//粉紫
            new Color(102, 204, 204, 255),//青
            new Color(0, 102, 153,255),//深青色

            new Color(255, 102, 102, 255),//橙
            new Color(255, 0, 51,255),//晶红

            new Color(		    0,   153,   51, 255),
            new Color(	       51,    204,  153,255),
            new Color(		    0,    51,  153, 255),
            new Color(		    255,    153,  204,255),
            new Color(		    255,    255,  102, 255),
            new Color(		    0,    102,  153, 255),
            new Color(		    255,    51,  204, 255),


        };
        // The table holds values from 0 to 255, so dividing by 255 normalises them: (0, 51, 153,
        // 255) becomes (0, 0.2, 0.6, 1). type must be below 14.
        return array[type]/255;
    }

    public static  int GetTotalPassSize(GameMode mode) 
    {
        if (mode == GameMode.GameMode_001)
        {
            return 456;
        }
        else
        {
            return 456;
        }


    }

}
