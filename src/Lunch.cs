/*
 * Sets up app-wide behaviour on a GameObject that survives scene loads. In Awake it grants a
 * one-time reward for submitting a rating and, on one store channel, restores purchases by
 * crediting coins and consuming the items. Start fixes the frame rate and quality level, and
 * Update keeps a running frames-per-second figure.
 */
using DG.Tweening;
using ICSharpCode.SharpZipLib;
using System;
using System.Collections.Generic;
using TJ.DevKit;
using BelviNia;
using BelviNia.TJAndroid.TJMiniAd;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UtilTools;

public class Lunch : MonoBehaviour
{
    private void Awake()
    {
        Debug.Log("Lunch Awake");
        // Uses the static DelayDo helper to write a log line after 3 seconds.
        DelayDo(() => {
            Debug.Log("延时执行");
        }, 3f);

        // Keeps this object alive across scene loads, so this setup runs only when the object is
        // first created.
        DontDestroyOnLoad(this.gameObject);

        //恢复购买初始化
        ResstoryBuyInit();

        //评论初始化
        RateInit();
    }

    private void RateInit()
    {
        // The rating reward of 10 coins is paid once: only when a rating was submitted and the
        // reward flag is still false, which is then set to true.
        if (RatePanel.HasCommit && !RatePanel.HasGetReward)
        {
            GameDataManage.GoldCoin += 10;
            TJSDKBase.Instance.ShowToast("恭喜您获得了评价奖励");
            RatePanel.HasGetReward = true;
        }
    }

    /// <summary>
    /// 恢复购买初始化
    /// </summary>
    private void ResstoryBuyInit()
    {
        // Restoring purchases runs only when the channel is "huawei".
        if (TJApp.channel.Equals("huawei"))
        {
            TJIap.Param param = new TJIap.Param();
            param.cbi.Add(TJ.DevKit.EventType.结束, (List<TJIap.Param> list) =>
            {
                // Each returned purchase of a known coin product is credited (100 or 500 coins)
                // and then consumed. Items with other product names are only logged.
                foreach (TJIap.Param item in list)
                {
                    Debug.Log("恢复购买：" + item.product.name);

                    if (item.product.name.Equals("一元金币"))
                    {
                        GameDataManage.GoldCoin += 100;
                        TJIap.Consume(item);
                    }

                    if (item.product.name.Equals("五元金币"))
                    {
                        GameDataManage.GoldCoin += 500;
                        TJIap.Consume(item);
                    }
                }
            });

            TJIap.QueryAll(param);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Asks the engine for 60 frames per second and selects quality level index 1.
        Application.targetFrameRate = 60;

        QualitySettings.SetQualityLevel(1);

        m_LastUpdateShowTime = Time.realtimeSinceStartup;
    }

    // Update is called once per frame
    void Update()
    {
        //统计帧率
        m_FrameUpdate++;
        // Frames are counted until at least 0.01 seconds have passed, then divided by the elapsed
        // time. For example, 1 frame over 0.0167 seconds gives about 60.
        if (Time.realtimeSinceStartup - m_LastUpdateShowTime >= m_UpdateShowDeltaTime)
        {
            m_FPS = m_FrameUpdate / (Time.realtimeSinceStartup - m_LastUpdateShowTime);
            m_FrameUpdate = 0;
            m_LastUpdateShowTime = Time.realtimeSinceStartup;
        }
    }

    float m_UpdateShowDeltaTime = 0.01f;
    float m_LastUpdateShowTime = 0;
    int m_FrameUpdate = 0;
    float m_FPS = 0;
    private void OnGUI()
    {
    }
}
