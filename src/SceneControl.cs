/*
 * Holds per-session game state in a lazily created plain C# singleton: the playing flag, this
 * run's score and coins, whether a revive was used, and the current level. The high score and the
 * level persist in PlayerPrefs. LoadingData reads them and has to run before CurLevel or
 * historyMaxScore are used; until then they stay at 1 and 0.
 */
using System;
using UnityEngine;

// 场景公共接口：包括游戏的主要玩法控制

public class SceneControl{
    static SceneControl _instance;
    public static SceneControl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SceneControl();
            }
            return _instance;
        }
    }

    #region 接口字段
    public bool isPlaying = false;// 是否游戏中
    readonly string Key_historyMaxScore = "Key_historyMaxScore";
    readonly string Key_curLevel = "Key_curLevel";
    int _playScore = 0; // 本次积分
    int _playCoin = 0; // 本次金币
    public bool _isRevived = false; // 是否被复活过
    #endregion

    #region 外部接口
    public int PlayScore
    {
        get
        {
            return _playScore;
        }
    }

    public int historyMaxScore { get; set; }// 玩家历史最高积分
    
    // 加载数据:init初始化操作[玩家历史积分等]
    public void LoadingData(int index, bool isOpenTest=false)
    {
        // The high score is stored as a string and parsed back, so a stored value that is not an
        // integer throws.
        historyMaxScore = int.Parse(PlayerPrefs.GetString(Key_historyMaxScore, "0"));
        if (isOpenTest) {
            // Test mode takes the level from the caller and ignores the saved one.
            _curLevel = index;
        } else {
            _curLevel = PlayerPrefs.GetInt(Key_curLevel, 1);
        }
    }

    // 增加积分
    public void AddScore(int score)
    {
        _playScore += score;
        // The record is saved the moment it is beaten, not at the end of the run.
        if (_playScore > historyMaxScore)
        {
            historyMaxScore = _playScore;
            PlayerPrefs.SetString(Key_historyMaxScore, historyMaxScore.ToString());
        }
    }

    public int PlayCoin
    {
        get
        {
            return _playCoin;
        }
    }

    // 增加金币
    public void AddCoin(int num)
    {
        _playCoin += num;
        // Coins are added both to this run's tally and to GoldMgr.
        GoldMgr.Instance.AddGold(num);
    }

    // 开始游戏
    public void StartPlayerGame()
    {
        // 状态重置
        isPlaying = true;
        _isRevived = false;
        // 本局游戏数据清0
        _playScore = 0;
        _playCoin = 0;
        // 触发dotween的开始游戏动画-UI动画
        if(onStartGame != null)
        {
            // Unlike ReStartGame, this also sets isPlaying and fires onStartGame; its subscribers
            // run synchronously here.
            onStartGame();
        }
    }

    // 重新开始
    public void ReStartGame()
    {
        // 成绩清0
        _isRevived = false;
        _playScore = 0;
        _playCoin = 0;
    }

    // 记录开始游戏回调
    public Action onStartGame;

    // 关卡
    public int CurLevel
    {
        get
        {
            return _curLevel;
        }
    }
    int _curLevel = 1; // 当前角色关卡
    // 角色关卡增加
    public void AddCurLevel()
    {
        _curLevel++;
        // Saved immediately, so a passed level stays passed after the app restarts.
        PlayerPrefs.SetInt(Key_curLevel, _curLevel);
    }

    #endregion
}
