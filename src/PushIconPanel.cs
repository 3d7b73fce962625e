/*
 * Shows and hides a cross-promotion icon using the mini-ad SDK. PushIconShow starts a coroutine
 * that waits for the icon to be ready and then shows it with its close button. PushIconClose stops
 * that coroutine and starts a delayed hide that refreshes the icon data. Both public entry points
 * do nothing on the "jiuyou" channel or when ads are turned off.
 */
using System.Collections;
using System.Collections.Generic;
using BelviNia;
using BelviNia.TJAndroid.TJMiniAd;
using UnityEngine;
using UnityEngine.UI;

public class PushIconPanel : MonoBehaviour
{
    public Image icon_image;
    public Image icon_close;
    public static PushIconPanel Instance;

    /// <summary>
    /// This flag is static, so the longer first-show delay applies once per app run, not once per
    /// panel instance.
    /// </summary>
    static bool HasShowPushAd = false;//是否弹出过
    private void Awake()
    {
        Instance = this;

        Debug.Log("----------PushIconPanel-------awake-----------------");
    }

    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PushIconShow()
    {
        Debug.Log("---------开始互推-----------");
        if (!string.IsNullOrEmpty(TJApp.channel) && TJApp.channel.Equals("jiuyou"))
        {
            return;
        }

        if (TJCfg.adOpen)
        {
            StartCoroutine("PushMiniIconAdShow");
        }
    }

    IEnumerator PushMiniIconAdShow()
    {
        //第一次开始显示前需要延时
        if (!HasShowPushAd)
            yield return new WaitForSeconds(3f);

        // Waits at most one extra 2-second period for the icon. If it is still not ready after
        // that, the coroutine only logs a message.
        if (!TJMain.Instance.isIconReady())
            yield return new WaitForSeconds(2f);

        // Ads are checked again after the waits, because the setting may have changed during them.
        if (TJCfg.adOpen)
        {
            //显示
            if (BelviNia.TJAndroid.TJMiniAd.TJMain.Instance.isIconReady())
            {
                Debug.Log("-----------互推Icon准备好--------------");
                if (!HasShowPushAd)
                {
                    HasShowPushAd = true;
                }
                icon_image.enabled = true;
                icon_close.enabled = true;
                icon_image.sprite = BelviNia.TJAndroid.TJMiniAd.TJMain.Instance.GetIconData().iconSprite;

                //记录
                BelviNia.TJAndroid.TJMiniAd.TJMain.Instance.ShowIconEvent();

            }
            else
            {
                Debug.Log("-------------互推Icon 没有准备好----------");
            }
        }
    }

    public void PushIconClickUrl()
    {
        Debug.Log("------打开互推的链接---------");
        TJMain.Instance.OpenIconUrl(null);
    }

    public void PushIconClose()
    {
        if (!string.IsNullOrEmpty(TJApp.channel) && TJApp.channel.Equals("jiuyou"))
        {
            return;
        }

        Debug.Log("-----结束PushIconClose------");
        if (TJCfg.adOpen)
        {
            // Stopping the show coroutine first keeps the icon from appearing after the player has
            // asked to close it.
            StopCoroutine("PushMiniIconAdShow");
            StartCoroutine("PushIconDelayClose");
        }
    }

    IEnumerator PushIconDelayClose()
    {
        //延时一段时间关闭点击
        yield return new WaitForSeconds(0.1f);

        // If the icon was never shown, the hide and refresh are held back for 2 more seconds.
        if (!icon_image.enabled)
        {
            yield return new WaitForSeconds(2f);
        }

        Debug.Log("-------互推结束--------------------------");
        icon_image.enabled = false;
        icon_close.enabled = false;

        //刷新互推数据
        TJMain.Instance.FreshAdData(ADTYPE.icon);
        TJMain.Instance.FreshIcon();

        icon_image.enabled = false;
        icon_close.enabled = false;
    }

}
