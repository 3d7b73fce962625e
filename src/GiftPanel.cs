/*
 * Runs a gift-code redemption panel that opens and closes with a scale animation and credits coins
 * for valid codes. ExchangeGift checks the text typed into the input field and shows each result
 * both in the tip text and as a toast. Each coin gift can be claimed only once, and that choice is
 * stored in PlayerPrefs through the two static flag properties, so it lasts across sessions.
 */
using TJ.DevKit;
using BelviNia;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class GiftPanel : SceneCtrl
{
    Button GiftPanelBackBtn;
    Button ConfirmBtn;
    InputField Input;
    Text TipText;
    GameObject GiftPanelObject;

    void Awake()
    {
        //返回按钮
        GiftPanelBackBtn = this.gameObject.FindChild<Button>("GiftPanelBackBtn");
        //确认按钮
        ConfirmBtn = this.gameObject.FindChild<Button>("GiftPanelConfirmBtn");
        //提示文本
        TipText = this.gameObject.FindChild<Text>("GiftPanelResultTipText");
        //输入框
        Input = this.gameObject.FindChild<InputField>("GiftPanelInputField");
        //缩放的整体GameObject
        GiftPanelObject = this.gameObject.FindChild("GiftPanelObject");
    }

    private void OnEnable()
    {
        // The panel snaps to zero scale and then grows to full size over 0.2 seconds.
        // SetUpdate(true) makes the tween run even when Time.timeScale is 0.
        GiftPanelObject.transform.DOScale(Vector3.zero, 0);
        GiftPanelObject.transform.DOScale(Vector3.one, 0.2f).SetUpdate(true).SetEase(Ease.OutBack).OnStart(() => {
        });
    }

    private void OnDisable()
    {
       
    }

    void Start()
    {
        //确认按钮
        BindButton(ConfirmBtn, () =>
        {
            ExchangeGift();
        });
        //按钮绑定事件
        BindButton(GiftPanelBackBtn, () =>
        {
            //缩放动画隐藏礼包面板
            GiftPanelObject.transform.DOScale(Vector3.zero, 0.2f).SetUpdate(true).SetEase(Ease.InBack)
            .OnComplete(()=> {
                MonoSingleMode<PanelManager>.mInstance.HidePanel();
            });
        });

       
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Returns defaultValue for null, empty or non-integer text. Surrounding whitespace is trimmed
    /// first, so " 42 " parses as 42.
    /// </summary>
    public static int IntParse(string value, int defaultValue = 0)
    {
        if (string.IsNullOrEmpty(value)) return defaultValue;
        value = value.Trim();
        int result;
        if (int.TryParse(value, out result))
            return result;
        return defaultValue;
    }

    /// <summary>
    /// 兑换礼包
    /// </summary>
    public void ExchangeGift()
    {
        Debug.Log("输入的值是："+Input.text);
        int Num = 0;
        string code = Input.text;
        // A valid code must be exactly 10 characters long: a 5-letter prefix followed by text that
        // must parse to a number from 1 to 99999.
        if (string.IsNullOrEmpty(Input.text))
        {
            TipText.text = "请输入兑换码";
            TJSDKBase.Instance.ShowToast("请输入兑换码");
            return;
        }
        if (code.Length != 10) {
            TipText.text = "输入兑换码错误";
            TJSDKBase.Instance.ShowToast("输入兑换码错误");
            return;
        }

        if (code.StartsWith("ACQPZ"))
        {
            // Replace removes every occurrence of the prefix, and the remaining text is parsed.
            // For example, "ACQPZ00042" leaves "00042", so Num is 42.
            Num = IntParse(code.Replace("ACQPZ", ""), 0);
            Debug.Log("ACQPZ" + Num);
        }
        if (code.StartsWith("BCQPZ"))
        {
            Num = IntParse(code.Replace("BCQPZ", ""), 0);
            Debug.Log("BCQPZ" + Num);
        }
        if (code.StartsWith("CCQPZ"))
        {
            Num = IntParse(code.Replace("CCQPZ", ""), 0);
            Debug.Log("CCQPZ" + Num);
        }

        //领取10金币的兑换码
        if(code.StartsWith("ACQPZ") && Num >= 1 && Num <= 99999)
        {
            Debug.Log("---"+HasGive_10_CoinGift.ToString());
            if (HasGive_10_CoinGift)
            {
                TipText.text = "此兑换码已经解锁过";
                TJSDKBase.Instance.ShowToast("此兑换码已经解锁过");
            }
            else
            {
                TipText.text = "10金币解锁成功";
                TJSDKBase.Instance.ShowToast("10金币解锁成功");
                GameDataManage.GoldCoin += 10;
                //记录10金币那个礼包
                HasGive_10_CoinGift = true;
            }
        }
        else if (code.StartsWith("BCQPZ") && Num >= 1 && Num <= 99999)
        {
            //领取20金币的兑换码
            Debug.Log("---" + HasGive_20_CoinGift.ToString());
            if (HasGive_20_CoinGift)
            {
                TipText.text = "此兑换码已经解锁过";
                TJSDKBase.Instance.ShowToast("此兑换码已经解锁过");
            }
            else
            {
                TipText.text = "20金币解锁成功";
                TJSDKBase.Instance.ShowToast("20金币解锁成功");
                GameDataManage.GoldCoin += 20;
                //记录20金币那个礼包
                HasGive_20_CoinGift = true;
            }
        }
        else
        {
            TipText.text = "输入兑换码错误";
            TJSDKBase.Instance.ShowToast("输入兑换码错误");
        }

    }

    /// <summary>
    /// Stored in PlayerPrefs as the string "True" or "False" and read back with bool.Parse,
    /// defaulting to false when the key is missing.
    /// </summary>
    public static bool HasGive_20_CoinGift
    {
        set
        {
            PlayerPrefs.SetString("HasGive_20_CoinGift", value.ToString());
            Debug.Log(value.ToString() + "-------");
        }
        get => bool.Parse(PlayerPrefs.GetString("HasGive_20_CoinGift", bool.FalseString));
    }


    /// <summary>
    /// 10金币那个礼包是否已经领取
    /// </summary>
    public static bool HasGive_10_CoinGift
    {
        set
        {
            PlayerPrefs.SetString("HasGive_10_CoinGift", value.ToString());
            Debug.Log(value.ToString() + "-------");
        }
        get => bool.Parse(PlayerPrefs.GetString("HasGive_10_CoinGift", bool.FalseString));
    }
    
}
