/*
 * Runs the game-over screen with a nine-step countdown, a revive button and a restart button.
 * Awake looks up the child widgets, Start wires the buttons, and OnEnable resets the countdown and
 * logs the failed level each time the panel is shown. FixedUpdate ticks the countdown down, and
 * Update sends the player back to the start panel when it reaches zero. Revive goes through a
 * rewarded ad on Android, does nothing on iOS, and happens at once on every other platform.
 */
using TJ.DevKit;
using BelviNia;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverPanel : SceneCtrl
{
    Button ReviveBtn;
    Button RestartBtn;
    Text LevelText;
    Text CountdownText;

    void Awake()
    {
        ReviveBtn = this.gameObject.FindChild<Button>("ReviveBtn");
        RestartBtn = this.gameObject.FindChild<Button>("RestartBtn");
        LevelText = this.gameObject.FindChild<Text>("LevelText");
        CountdownText = this.gameObject.FindChild<Text>("CountdownText");
    }
    // Start is called before the first frame update
    void Start()
    {
        //重新开始按钮绑定事件
        BindButton(RestartBtn, () =>
        {
            // Restarting the game and then opening the start panel is the same sequence Update
            // runs when the countdown expires.
            GameManager.RestartGame();
            MonoSingleMode<PanelManager>.mInstance.OpenPanel(PanelManager.mSceneNameEnum.StartPanel, null);
        });
        //复活按钮绑定事件
        BindButton(ReviveBtn, () =>
        {
            // The revive path depends on the platform: iOS has an empty case, Android waits for an
            // ad reward, and the default branch revives with no ad.
            switch (Application.platform)
            {
                //iOS平台
                case RuntimePlatform.IPhonePlayer:
                    break;

                //Android平台
                case RuntimePlatform.Android:
                    TJAds.Param param = new TJAds.Param();
                    // Everything below runs only when the ad SDK reports that the reward was
                    // granted, not when the ad opens.
                    param.cbi.Add(TJ.DevKit.EventType.发放奖励, () =>
                    {
                        //领取激励，复活
                        GameManager.mCanGameRevive = false;
                        GameManager.gm.boolGameReviving = true;
                        // The sequence is to switch to the game panel, fire the revive event, then
                        // wait 2.5 seconds before boolGameReviving is cleared and the revive
                        // effect is hidden.
                        MonoSingleMode<PanelManager>.mInstance.OpenPanel(PanelManager.mSceneNameEnum.GamePanel);
                        //触发复活事件,调用复活函数
                        GameManager.GameReviveEvent?.Invoke();

                        //复活后一段时间之后就开始计算小球掉落了
                        TimerManager.AddDelayTimer("ReviveEvent", 2.5f, arg =>
                        {
                            GameManager.gm.boolGameReviving = false;

                            //小球复活特效隐藏
                            Movement.mInstance.HideReviveEffect();
                        });
                    });
                    // When no ad is available, only a toast is shown and the revive state is left
                    // unchanged.
                    param.cbi.Add(TJ.DevKit.EventType.没有广告, () =>
                    {
                        TJSDKBase.Instance.ShowToast("暂无广告，请稍后尝试");
                    });
                    param.extraAd = false;
                    TJAds.ShowReward(param);
                    break;

                //PC平台
                default:
                    //直接复活，不用广告
                    GameManager.mCanGameRevive = false;
                    // This is the same revive sequence as the Android reward callback, run
                    // immediately.
                    GameManager.gm.boolGameReviving = true;
                    MonoSingleMode<PanelManager>.mInstance.OpenPanel(PanelManager.mSceneNameEnum.GamePanel);
                    //触发复活事件,调用复活函数
                    GameManager.GameReviveEvent?.Invoke();

                    //复活后一段时间之后就开始计算小球掉落了
                    TimerManager.AddDelayTimer("ReviveEvent", 2.5f, arg =>
                    {
                        GameManager.gm.boolGameReviving = false;

                        //小球复活特效隐藏
                        Movement.mInstance.HideReviveEffect();
                    });
                    break;

            }
            
        });
    }

    private void OnEnable()
    {
        // The level label is 1-based, so GetCurLevel() returning 0 shows level 1.
        LevelText.text = string.Format("第 {0} 关", GameManager.GetCurLevel() + 1);
        // The restart button starts hidden each time the panel opens, and FixedUpdate shows it
        // again once the countdown is low enough.
        RestartBtn.gameObject.SetActive(false);
        //重新开始倒计时
        TimeCount = 9;
        CountdownText.text = TimeCount.ToString();
        Debug.Log("当前场游戏失败场景名：" + SceneManager.GetActiveScene().name);

        //发送失败场景
        AnalyzeEventHelp.AnalyzeFailLevel("Level" + (GameManager.GetCurLevel()+1).ToString());
    }
    int TimeCount = 9;

    int t;
    // Update is called once per frame
    void Update()
    {
        // TimeCount is reset to 9 before restarting so that this branch cannot fire again on the
        // next frame.
        if (TimeCount <= 0)
        {
            TimeCount = 9;
            GameManager.RestartGame();
            MonoSingleMode<PanelManager>.mInstance.OpenPanel(PanelManager.mSceneNameEnum.StartPanel);
        }
    }
    private void FixedUpdate()
    {
        // The countdown drops by one every 51 physics steps, because t is reset only after it
        // passes 50.
        t++;
        if (t > 50)
        {
            t = 0;
            if (TimeCount > 0)
            {
                TimeCount--;
                CountdownText.text = TimeCount.ToString();
            }
        }

        // The restart button appears once TimeCount is 6 or less, which is three decrements after
        // the panel opens.
        if (TimeCount <= 6)
        {
            RestartBtn.gameObject.SetActive(true);
        }
    }
}
