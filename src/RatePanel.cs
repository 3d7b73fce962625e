/*
 * Shows a rating prompt that opens a store rating page chosen from TJApp.channel and grants a
 * one-time ten-coin reward. Two flags persist across sessions in PlayerPrefs: HasCommit records
 * that the player confirmed, and HasGetReward records that coins were paid. Confirming sets both
 * flags. Awake also pays out when a commit was recorded but the reward was not. Cancel only hides
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using UnityEngine.SceneManagement;
using BelviNia.Rate;

public class RatePanel : SceneCtrl
{
    Button CancelBtn;
    Button ConfirmBtn;
    private void Awake()
    {
        CancelBtn = gameObject.FindChild<Button>("CancelBtn", null);
        ConfirmBtn = gameObject.FindChild<Button>("ConfirmBtn", null);

        // This catches a commit that was saved without a reward. Setting HasGetReward afterwards
        // means the coins are granted once, even if the panel opens again.
        if (HasCommit && !HasGetReward)
        {
            GameDataManage.GoldCoin += 10;
            TJSDKBase.Instance.ShowToast("恭喜您获得了评价奖励");
            HasGetReward = true;
        }
    }

    /// <summary>
    /// Stored as the int 1 or 0 under the key "HasCommit". A missing key reads as 0, so the default
    /// is false.
    /// </summary>
    public static bool HasCommit
    {
        get { return PlayerPrefs.GetInt("HasCommit", 0) == 1; }
        set
        {
            if (value) PlayerPrefs.SetInt("HasCommit", 1);
            else PlayerPrefs.SetInt("HasCommit", 0);
        }
    }
    /// <summary>
    /// Uses the same 1/0 int encoding as HasCommit. It guards the ten-coin grants in Awake and
    /// GetRewardRightNow, so those paths add coins at most once while it stays true.
    /// </summary>
    public static bool HasGetReward
    {
        get { return PlayerPrefs.GetInt("HasGetReward", 0) == 1; }
        set
        {
            if (value) PlayerPrefs.SetInt("HasGetReward", 1);
            else PlayerPrefs.SetInt("HasGetReward", 0);
        }
    }
    // Use this for initialization
    void Start()
    {
        BindButton(CancelBtn, ()=> 
        {
            MonoSingleMode<PanelManager>.mInstance.HidePanel();
        }, UIBase.ButtonAniType.shake, true, 0f, 118);
        BindButton(ConfirmBtn, () =>
        {
            Debug.Log("立即评论");
            // Maps the channel string to a RateApp.Channel value, and baidu2 reuses the baidu
            // page. A channel with no matching case opens no rating page, but the reward, flags,
            // panel hide and analytics event below still run.
            switch (TJApp.channel)
            {
                case "taptap":
                    TJSDKBase.Instance.RateGame(RateApp.Channel.taptap);
                    break;
                case "haoyou":
                    TJSDKBase.Instance.RateGame(RateApp.Channel.haoyou);
                    break;
                case "baidu":
                    TJSDKBase.Instance.RateGame(RateApp.Channel.baidu);
                    break;
                case "baidu2":
                    TJSDKBase.Instance.RateGame(RateApp.Channel.baidu);
                    break;
                case "oppo":
                    TJSDKBase.Instance.RateGame(RateApp.Channel.oppo);
                    break;
                case "vivo":
                    TJSDKBase.Instance.RateGame(RateApp.Channel.vivo);
                    break;
                case "lenovo":
                    TJSDKBase.Instance.RateGame(RateApp.Channel.lenovo);
                    break;
                case "xiaomi":
                    TJSDKBase.Instance.RateGame(RateApp.Channel.xiaomi);
                    break;
                case "qihoo":
                    TJSDKBase.Instance.RateGame(RateApp.Channel.qihoo);
                    break;
                case "4399":
                    TJSDKBase.Instance.RateGame(RateApp.Channel.m4399);
                    break;
                case "meizu":
                    TJSDKBase.Instance.RateGame(RateApp.Channel.meizu);
                    break;
                case "huawei":
                    TJSDKBase.Instance.RateGame(RateApp.Channel.huawei);
                    break;
                case "jiuyou":
                    TJSDKBase.Instance.RateGame(RateApp.Channel.jiuyou);
                    break;
                case "wandoujia":
                    TJSDKBase.Instance.RateGame(RateApp.Channel.jiuyou);
                    break;
                case "yyb":
                    TJSDKBase.Instance.RateGame(RateApp.Channel.yyb);
                    break;
            }
            // The reward is paid before HasCommit is set. Because GetRewardRightNow also sets
            // HasGetReward, the check in Awake will not pay again on a later open.
            GetRewardRightNow();
            HasCommit = true;
            MonoSingleMode<PanelManager>.mInstance.HidePanel();
            AnalyzeEventHelp.AnalyzeEvent("RatePanel");
        }, UIBase.ButtonAniType.shake, true, 0f, 118);
    }

    /// <summary>
    /// Adds ten coins only while HasGetReward is unset.
    /// </summary>
    public void GetRewardRightNow()
    {
        Debug.Log("获得到奖励");
        if (!HasGetReward)
            GameDataManage.GoldCoin += 10;
        TJSDKBase.Instance.ShowToast("五星好评即可获得奖励");
        HasGetReward = true;
    }

    /// <summary>
    /// This must be started with StartCoroutine. After a 30-second wait it adds ten coins and sets
    /// HasGetReward; if the object is destroyed first, nothing is granted.
    /// </summary>
    public IEnumerator GetReward()
    {
        yield return new WaitForSeconds(30);
        Debug.Log("获得到奖励");
        GameDataManage.GoldCoin += 10;
        TJSDKBase.Instance.ShowToast("恭喜您获得了评价奖励");
        HasGetReward = true;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
