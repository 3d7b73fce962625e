/*
 * Runs the start screen: a sound toggle, shop and gift-code entry, a rewarded-ad coin button, and
 * a tap on the panel to begin play. OnOpen decides whether the ad button shows, based on the
 * result passed in. OnEnable restores revive permission, syncs the sound icons and shows push
 * icons and a banner. Start plays or stops sound 0 and binds the buttons. Update rewrites the coin
 * text every frame, so grants made inside callbacks appear without an explicit refresh.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 开始场景面板
/// </summary>
public class StartPanel : SceneCtrl, UnityEngine.EventSystems.IPointerClickHandler
{
    Button SoundBtn;
    GameObject _MusicONImg;
    GameObject _MusicOffImg;
    Button ShopEnterBtn;
    Button ExchangeBtn;
    Button WatchAdBtn;
    Text StartPanelGoldCoinText;
    GameObject MaskPanel;
    void Awake()
    {
        SoundBtn = Extensions.FindChild<Button>(gameObject, "SoundBtn");
        MusicONImg = Extensions.FindChild(gameObject, "MusicONImg");
        MusicOffImg = Extensions.FindChild(gameObject, "MusicOffImg");
        ShopEnterBtn = Extensions.FindChild<Button>(gameObject, "ShopEnterBtn");
        ExchangeBtn = Extensions.FindChild<Button>(gameObject, "ExchangeBtn");
        StartPanelGoldCoinText = Extensions.FindChild<Text>(gameObject, "StartPanelGoldCoinText");
        WatchAdBtn = Extensions.FindChild<Button>(gameObject, "WatchAdBtn");
        MaskPanel = Extensions.FindChild(gameObject, "MaskPanel");
    }
    /// <summary>
    /// 界面打开时的方法
    /// </summary>
    /// <param name="showParams"></param>
    public override void OnOpen(object[] showParams = null)
    {
        // The ad button shows only when the first parameter's string is "win", and for one channel
        // value it also needs TJCfg.adOpen. Any other first parameter, or no parameters at all,
        // hides it.
        if(showParams != null) {
            Debug.Log("-----OnOpen-!= null--------");
            if (showParams[0].ToString() == "win")
            {
                Debug.Log("win");
                if (!string.IsNullOrEmpty(TJApp.channel) && TJApp.channel.Equals("huawei"))
                {
                    if (TJCfg.adOpen)
                    {
                        WatchAdBtn.gameObject.SetActive(true);
                    }
                    else
                    {
                        WatchAdBtn.gameObject.SetActive(false);
                    }
                }
                else
                {
                    WatchAdBtn.gameObject.SetActive(true);
                }
            }else {
                Debug.Log("fail");
                WatchAdBtn.gameObject.SetActive(false);
            }
        }
        else
        {
            WatchAdBtn.gameObject.SetActive(false);  
        }
    }

    void OnEnable()
    {
        // Set on every enable, so revive permission is restored whenever play returns to this
        // screen.
        GameManager.mCanGameRevive = true;
        MusicONImg.SetActive(AudioManager.SoundSwitch);
        MusicOffImg.SetActive(!AudioManager.SoundSwitch);
        RefreshGoldCoin();

        // A failure here is logged and swallowed so the rest of OnEnable still runs. OnDisable
        // makes the matching close call without such a guard.
        try
        {
            PushIconPanel.Instance.PushIconShow();
        }
        catch (Exception)
        {
            Debug.Log("PushIconShow Err");
        }
        //显示底部banner广告
        if (GameManager.gm != null)
        {
            GameManager.gm.ShowDownBannerAd();
        }
    }

    void OnDisable()
    {
        PushIconPanel.Instance.PushIconClose();
    }

    /// <summary>
    /// Brings the background sound in line with the stored switch: sound 0 is played when the
    /// switch is on and stopped when it is off.
    /// </summary>
    void Init()
    {
        if (AudioManager.SoundSwitch)
        {
            AudioManager.PlaySound(0, true);
        }
        else
        { 
            AudioManager.Stop(0);
        }
    }

    void Start()
    {
        Init();
        BindButton(SoundBtn, () =>
        {
            // Flips the stored switch, then plays or stops sound 0 and swaps the icons to match.
            AudioManager.SoundSwitch = !AudioManager.SoundSwitch;

            if (AudioManager.SoundSwitch)
            {
                AudioManager.PlaySound(0, true);
            }
            else {
                AudioManager.Stop(0);
            }
            MusicONImg.SetActive(AudioManager.SoundSwitch);
            MusicOffImg.SetActive(!AudioManager.SoundSwitch);
        });

        BindButton(ShopEnterBtn, () =>
        {
            MonoSingleMode<PanelManager>.mInstance.OpenPanel(PanelManager.mSceneNameEnum.ShopPanel);
            AnalyzeEventHelp.AnalyzeEvent("SkinPanel");
        });

        BindButton(ExchangeBtn, () =>
        {
            MonoSingleMode<PanelManager>.mInstance.OpenPanel(PanelManager.mSceneNameEnum.GiftPanel);
            Debug.Log("进入兑换码界面");
            AnalyzeEventHelp.AnalyzeEvent("GiftPanel");
        });

        BindButton(WatchAdBtn, () => {
            // On Android, coins come only from the rewarded ad callback, with a toast when no ad
            // is available. iPhone does nothing, and other platforms grant at once. Range(3, 9) on
            // ints gives 3 to 8 coins. The button hides after a grant, so it pays once until
            // OnOpen shows it again.
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    #region 广告发放

                    TJAds.Param rwdParam = new TJAds.Param();
                    rwdParam.cbi.Add(TJ.DevKit.EventType.发放奖励, () => {
                        GameDataManage.GoldCoin = GameDataManage.GoldCoin + UnityEngine.Random.Range(3, 9);
                        WatchAdBtn.gameObject.SetActive(false);
                    });
                    rwdParam.cbi.Add(TJ.DevKit.EventType.没有广告, () => {
                        TJSDKBase.Instance.ShowToast("暂无广告，请稍后尝试");
                    });
                    rwdParam.extraAd = false;
                    TJAds.ShowReward(rwdParam);
                    #endregion
                    break;
                case RuntimePlatform.IPhonePlayer:
                    break;
                default:
                    #region 直接发放相当于调用过自动回来的那种
                    GameDataManage.GoldCoin = GameDataManage.GoldCoin + UnityEngine.Random.Range(3, 9);
                    WatchAdBtn.gameObject.SetActive(false);
                    #endregion
                    break;
            }
        });
    }

    #region MonoBehavior内部方法
    void Update()
    {
        RefreshGoldCoin();
    }

    #region IPointerClickHandler成员
    /// <summary>
    /// 进入游戏界面
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Receives pointer clicks on this panel that no child handler, such as a button, takes
        // first. It flags the game as started before opening the game panel and showing the player
        // trail.
        Debug.Log("进入游戏界面");
        GameManager.gm.boolGameStart = true;//进入游戏界面时更改游戏状态 
        MonoSingleMode<PanelManager>.mInstance.OpenPanel(PanelManager.mSceneNameEnum.GamePanel);
        PlayerSkinManage.mInstance.TrailShowTrail();
    }
    #endregion
    #endregion

    /// <summary>
    /// Plain wrappers over the backing fields, assigned in Awake and read by OnEnable and the sound
    /// button.
    /// </summary>
    GameObject MusicONImg
    {
        get
        {
            return _MusicONImg;
        }

        set
        {
            _MusicONImg = value;
        }
    }

    GameObject MusicOffImg
    {
        get
        {
            return _MusicOffImg;
        }

        set
        {
            _MusicOffImg = value;
        }
    }

    private void RefreshGoldCoin()
    {
        StartPanelGoldCoinText.text = GameDataManage.GoldCoin.ToString();
    }
}
