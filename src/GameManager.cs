/*
 * Holds the state of one run and the saved level index, and ends a level when the camera has
 * covered the level's length. Awake stores the instance in `gm`. The static RestartGame works
 * through `gm`, so it can run only after that. Each frame, Update compares the progress to 1; on
 * completion the next index is saved, and after a 2 s timer RestartGame rebuilds the level and the
 * fitting panel opens. The level index lives in PlayerPrefs under "CurLevel", so it persists
 * across launches.
 */
using System;
using UnityEngine;

/// <summary>
/// 游戏管理：游戏状态、关卡存档、进度、重新开始、复活
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager gm;

    public bool boolGameStart;
    public bool boolGameComplete;
    public bool boolGameOver;
    public bool boolGameReviving;

    //本局还能不能复活
    public static bool mCanGameRevive = true;
    //复活事件
    public static Action GameReviveEvent;
    //关卡自动生成
    public static bool IsAutoGeneratorLevels = true;
    //最后一关（从0开始）
    public const int MaxLevel = 99;
    //摄像机起点
    float mCameraStartZ;

    void Awake()
    {
        gm = this;
    }

    void Start()
    {
        // Progress is measured from the camera's z as it stands when Start runs.
        mCameraStartZ = CameraMovement.mInstance.transform.position.z;
    }

    void Update()
    {
        //摄像机走完赛道，过关
        if (boolGameStart && !boolGameComplete && !boolGameOver && GetLevelProgress() >= 1f)
        {
            GameComplete();
        }
    }

    /// <summary>
    /// 当前关卡，从0开始
    /// </summary>
    public static int GetCurLevel()
    {
        // The index is 0-based; callers add 1 for shown numbers and for CreateLevel.
        return PlayerPrefs.GetInt("CurLevel", 0);
    }

    /// <summary>
    /// 重置所有关卡
    /// </summary>
    public static void RestAllLevel()
    {
        PlayerPrefs.SetInt("CurLevel", 0);
    }

    /// <summary>
    /// 关卡进度 0~1
    /// </summary>
    public float GetLevelProgress()
    {
        // Progress is the camera's z travel divided by LevelLength, clamped to 0–1. For example, a
        // start z of 0, a current z of 50 and a length of 200 give 0.25.
        return Mathf.Clamp((CameraMovement.mInstance.transform.position.z - mCameraStartZ) / LevelGenerator.mInstance.LevelLength, 0f, 1f);
    }

    /// <summary>
    /// 显示底部banner广告
    /// </summary>
    public void ShowDownBannerAd()
    {
        TJAds.ShowBanner();
    }

    void GameComplete()
    {
        boolGameComplete = true;
        LevelGenerator.mInstance.Finish.FinishEffectobj.SetActive(true);
        // The event uses the 1-based number of the level just finished, read before the index is
        // advanced.
        AnalyzeEventHelp.AnalyzeFinishLevel("Level" + (GetCurLevel() + 1));
        // At index 99 or above the index is not advanced, so the last level replays. passAll is
        // captured here, before the timer, for the delayed callback.
        bool passAll = GetCurLevel() >= MaxLevel;
        if (!passAll)
        {
            PlayerPrefs.SetInt("CurLevel", GetCurLevel() + 1);
        }
        //过关特效播放一会儿再进入下一关
        TimerManager.AddDelayTimer("GameComplete", 2f, arg =>
        {
            // RestartGame runs after the save, so CreateLevel builds the next level. For example,
            // index 4 finished is saved as 5 and CreateLevel(6) follows.
            RestartGame();
            if (passAll)
            {
                MonoSingleMode<PanelManager>.mInstance.OpenPanel(PanelManager.mSceneNameEnum.PassAllLevelPanel);
                return;
            }
            MonoSingleMode<PanelManager>.mInstance.OpenPanel(PanelManager.mSceneNameEnum.StartPanel, new object[] { "win" });
            if (!RatePanel.HasCommit)
            {
                MonoSingleMode<PanelManager>.mInstance.OpenPanel(PanelManager.mSceneNameEnum.RatePanel);
            }
        });
    }

    /// <summary>
    /// 重新开始：摄像机、小球、拖尾、关卡回到起点
    /// </summary>
    public static void RestartGame()
    {
        // The run flags are cleared before camera, ball, trail, finish effect and level are reset,
        // so Update does not complete the level again while the camera is being moved back.
        gm.boolGameStart = false;
        gm.boolGameComplete = false;
        gm.boolGameOver = false;
        gm.boolGameReviving = false;
        CameraMovement.mInstance.ResetCamera();
        Movement.mInstance.ResetBall();
        PlayerSkinManage.mInstance.TrailHideTrail();
        LevelGenerator.mInstance.Finish.FinishEffectobj.SetActive(false);
        LevelGenerator.mInstance.CreateLevel(GetCurLevel() + 1);
    }
}
