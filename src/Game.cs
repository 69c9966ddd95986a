/*
 * Drives the game's screens and its hint feature. Awake publishes the single Game instance and
 * initialises each screen, and every Goto method funnels into SetGameState, which shows one screen
 * and hides the rest. A pass starts in PlayPass, a win reported by the board leads to the result
 * screen and saved progress, and GotoNextPlayUI moves on. FinishRewardShow, and later returns to
 * the same pass, call ResetAnswerEvent, which resets the board and turns its scramble sequence
 * into answerList; Answernext then walks that list backwards one turn per press.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other classes reach the game through it, as BgGrid does on a win.
    /// </summary>
    public static Game Instance;
    GameState curGameState;

    [SerializeField] MainUI mainUI;
    [SerializeField] PlayUI playUI;
    [SerializeField] SelPassUI selPassUI;
    [SerializeField] ResultUI resultUI;
    [SerializeField] HelpUI helpUI;
    [SerializeField] MustSeeAds mustads;
    [SerializeField] Button rewardBtn;
    [SerializeField] Button answerNextbtn;
    [SerializeField] Button resetAnswerbtn;
    bool isChangePassPos = false;

    /// <summary>
    /// Pending undo steps, with the last scramble step at the end; each holds a wheel and how many
    /// more clockwise turns it needs.
    /// </summary>
    List<RotateNodeInfo> answerList = new List<RotateNodeInfo>();

    /// <summary>
    /// Pass whose hint was unlocked; it stays −1 until FinishRewardShow runs, after which entering
    /// that pass again rebuilds the hints.
    /// </summary>
    int curAnswerPassId = -1;

    //当前的关卡
    public int PassId
    {
        get;
        private set;
    }

    public GameMode GameMode
    {
        get;
        set;
    }

    public GameState GameState
    {
        get { return curGameState; }
    }

    public PlayUI PlayUI
    {
        get { return playUI; }
    }

    public MainUI MainUI
    {
        get { return mainUI; }
    }

    public SelPassUI SelPassUI
    {
        get { return selPassUI; }
    }

    public ResultUI ResultUI
    {
        get { return resultUI; }
    }


    public HelpUI HelpUI
    {
        get { return helpUI; }
    }

    void Awake()
    {
        Game.Instance = this;

        curGameState = GameState.GameState_mainUI;
        // Screens are initialised before Start's first SetGameState call shows or hides them.
        this.MainUI.Init();
        this.PlayUI.Init();
        this.SelPassUI.Init();
        this.ResultUI.Init();
        this.HelpUI.Init();
    }

    void Start()
    {
        GotoMainUI();

        GameData.OpenAll();
        SetIsCanAnswer(false);
    }


    void ResetAnswerList()
    {
        answerList.Clear();
    }

    public void RewardEvent()
    {
        this.mustads.Open(AdsType.AdsType_rewardAd);
    }

    public void Answernext()
    {
        ShowNext();
    }

    void ShowNext()
    {
        // Steps are taken from the end because the scramble is undone in reverse order.
        if (0 < answerList.Count)
        {
            int index = answerList.Count - 1;
            RotateNodeInfo info = answerList[index];
            // When PlayUI reports the wheel's tiles as alike, turning it changes nothing visible,
            // so its step is dropped and the one before is used; if none remains, nothing happens.
            if (playUI.IsSame(info.rotateNode))
            {
                answerList.RemoveAt(index);
                if (answerList.Count == 0)
                {
                    return;
                }
                index = answerList.Count - 1;
                info = answerList[index];
            }
            Debug.Log(string.Format("step= {0}, rotateIndex ={1},curNeedSize={2}", answerList.Count, info.rotateNode.rotateIndex, info.needRotateCount));

            // One press makes one turn: an entry needing 3 turns drops to 2 and is written back,
            // one needing 1 is removed.
            if (0 < info.needRotateCount)
            {
                info.needRotateCount -= 1;
                info.rotateNode.TouchCellEvent();

                if (info.needRotateCount <= 0)
                {
                    answerList.RemoveAt(index);
                }
                else
                {
                    // RotateNodeInfo is a struct, so the changed copy has to be written back.
                    answerList[index] = info;
                }
            }
        }
      
    }

    public void ResetAnswerEvent()
    {
        playUI.ResetPlayArr();

        ResetAnswerList();

        answerNextbtn.gameObject.SetActive(true);


        // Each scramble turn is undone by five more clockwise turns, because six turns bring a
        // wheel back. Consecutive turns of one wheel are merged: two turns need 4, six turns need
        // 0 and the entry is removed, after which a following turn of the wheel before it merges
        // into that earlier entry.
        List<RotateNode> scrambleList = new List<RotateNode>();

        playUI.GetAnswerList(PassId, scrambleList);
        for (int i = 0; i < scrambleList.Count; i++)
        {
            RotateNode node = scrambleList[i];
            if (0 < answerList.Count)
            {
                RotateNodeInfo lastInfo = answerList[answerList.Count - 1];
                if (lastInfo.rotateNode == node)
                {
                    int needTime = lastInfo.needRotateCount;
                    needTime--;
                    Debug.Log(string.Format("rotateIndex ={0},curNeedSize={1}", lastInfo.rotateNode.rotateIndex, needTime));
                    if (needTime < 0)
                    {
                        needTime = 6 + needTime;
                    }

                    if (needTime == 0)
                    {
                        answerList.RemoveAt(answerList.Count - 1);
                    }
                    else
                    {
                        lastInfo.needRotateCount = needTime;
                        answerList[answerList.Count - 1] = lastInfo;
                    }

                }
                else
                {
                    RotateNodeInfo newInfo;
                    newInfo.needRotateCount = 5;
                    newInfo.rotateNode = node;
                    answerList.Add(newInfo);
                }
            }
            else
            {
                RotateNodeInfo info;
                info.needRotateCount = 5;
                info.rotateNode = node;
                answerList.Add(info);
            }


        }
        SetIsCanAnswer(true);

    }



    public void FinishRewardShow()
    {
        // Remembering the pass keeps the hint unlocked when play starts on it again.
        curAnswerPassId = PassId;
        ResetAnswerEvent();
    }

    void SetIsCanAnswer(bool b)
    {
        answerNextbtn.gameObject.SetActive(b);
        resetAnswerbtn.gameObject.SetActive(b);
    }

    void Update()
    {

    }

    void SetGameState(GameState state)
    {
        curGameState = state;
        switch (state)
        {
            case GameState.GameState_mainUI:
                this.MainUI.Show();
                this.SelPassUI.Hide();
                this.PlayUI.Hide();
                this.ResultUI.Hide();
                this.HelpUI.Hide();
                break;
            case GameState.GameState_selPassUI:
                AdsManager.Instance.Ready();
                this.MainUI.Hide();
                this.SelPassUI.Show();
                this.PlayUI.Hide();
                this.ResultUI.Hide();
                this.HelpUI.Hide();
                this.SelPassUI.UpdateScrollCells(this.isChangePassPos);
                this.isChangePassPos = false;
                break;
            case GameState.GameState_playUI:
                // Passes 1 and 2 get neither the reward button nor the hint buttons.
                if (this.PassId <= 2)
                {
                    this.rewardBtn.gameObject.SetActive(false);
                    SetIsCanAnswer(false);
                }
                else
                {
                    this.rewardBtn.gameObject.SetActive(true);
                }


                AdsManager.Instance.Ready();

                // A hint already earned for this pass is rebuilt, which also resets the board
                // through PlayUI.
                if (curAnswerPassId == PassId)
                {
                    FinishRewardShow();
                }
                else
                {
                    SetIsCanAnswer(false);
                }

                this.MainUI.Hide();
                this.SelPassUI.Hide();
                this.PlayUI.Show();
                this.ResultUI.Hide();
                this.HelpUI.Hide();
                break;
            case GameState.GameState_resultUI:
                // Progress stores the next pass, so winning pass 5 unlocks pass 6.
                GameData.CompletePoints(this.GameMode, this.PassId + 1);
                this.MainUI.Hide();
                this.SelPassUI.Hide();
                this.ResultUI.Show();
                this.HelpUI.Hide();
                // Full-screen ads play after passes 4 and 8 below 10, then after every multiple of
                // 3 from 12 on.
                if (4 <= this.PassId)
                {
                    if( this.PassId < 10)
                    {
                        if (this.PassId % 4 == 0)
                        {
                            this.mustads.Open(AdsType.AdsType_fullScreenVideoAd);
                        }
                    }
                   else
                    {
                        if (this.PassId % 3 == 0)
                        {
                            this.mustads.Open(AdsType.AdsType_fullScreenVideoAd);
                        }
                    }
                   
                }

                break;
        }
    }

    public void GotoMainUI()
    {
        SetGameState(GameState.GameState_mainUI);
    }

    public void GotoSelPassUI()
    {
        SetGameState(GameState.GameState_selPassUI);
    }

    public void GotoPlayUI()
    {
        SetGameState(GameState.GameState_playUI);
    }

    public void GotoNextPlayUI()
    {
        SetIsCanAnswer(false);
        int passSize = GlobaleData.GetTotalPassSize(this.GameMode);
        // At the last pass, 456, nothing happens apart from hiding the hint buttons.
        if (this.PassId < passSize)
        {
            PassId += 1;
            GotoPlayUI();
        }
    }
    public void GotoResultUI()
    {
        SetGameState(GameState.GameState_resultUI);
    }

    public void BeginGame()
    {
        this.GameMode = GameMode.GameMode_001;
        this.isChangePassPos = true;
        GotoSelPassUI();
    }

    public void PlayPass(int passId)
    {
        SetIsCanAnswer(false);
        // PassId has to be set before GotoPlayUI, which reads it for the reward button and the
        // hint check.
        this.PassId = passId;
        GotoPlayUI();
    }

    public void WinEvent()
    {
        GotoResultUI();
    }

    public void OpenHelpUI()
    {
        this.HelpUI.Show();
    }

    public void CloseHelpUI()
    {
        this.HelpUI.Hide();
    }
}
