/*
 * Stores settings and progress in PlayerPrefs: the sound flag, 1 by default, and per game mode the
 * highest unlocked pass, 1 by default.
 */
using UnityEngine;

public static class GameData
{

    public static string GetSoundKey()
    {
        return "sound";

    }
    /// <summary>
    /// 获得音效状态，1为开启，0为关闭
    /// </summary>
    public static int GetSoundState()
    {

        return PlayerPrefs.GetInt(GetSoundKey(), 1);
    }
    public static void SetSoundState(int type)
    {
        PlayerPrefs.SetInt(GetSoundKey(), type);
    }

    /// <summary>
    /// GameMode_001 has its own key; every other mode shares the second key.
    /// </summary>
    static string GetDataKey(GameMode mode)
    {
        if (mode == GameMode.GameMode_001)
        {
            return "CompletePoints";
        }
        else
        {
            return "CompletePoints002";
        }
    }

    static public int GetSavePassId(GameMode mode) 
    {
        return PlayerPrefs.GetInt(GetDataKey(mode),1);
    }

    static public bool CompletePoints(GameMode mode, int curPlayPassId) 
    {
        int result = GameData.GetSavePassId(mode);


        int totalPassSize = GlobaleData.GetTotalPassSize(mode);
        // Progress only grows and stays within the pass total: with 6 saved, finishing pass 3
        // passes 4 and nothing is written.
        if (result < curPlayPassId && curPlayPassId <= totalPassSize)
        {
            PlayerPrefs.SetInt(GetDataKey(mode), curPlayPassId);
            return true;
        }

        return false;

    }

    public static void OpenAll()
    {
    }




}
