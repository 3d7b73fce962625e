/*
 * Drives the shop panel: it shows the coin balance, marks each skin entry as locked, owned or
 * selected, and lets the player select or buy skins for 100 coins. It also sells coin packs
 * through in-app purchase. Awake looks up controls and unlocks skin 0, OnEnable redraws coins and
 * skins and plays a pop-in scale, and Start binds the buttons. Skin state lives in GameDataManage,
 * and each change is pushed to the skin entries and to PlayerSkinManage.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 商店面板
/// </summary>
public class ShopPanel : SceneCtrl
{
    /// <summary>
    /// Not looked up in Awake. Its child at index i is the entry for skin i.
    /// </summary>
    public GameObject Skins;
    public GameObject Products;
    Button ShopPanelBackBtn;
    Button Product1Btn;
    Button Product2Btn;
    Text CoinText;

    void Awake()
    {
        Products = Extensions.FindChild(gameObject, "Products");
        ShopPanelBackBtn = Extensions.FindChild<Button>(gameObject, "ShopPanelBackBtn");
        Product1Btn = Extensions.FindChild<Button>(gameObject, "Product1Btn");
        Product2Btn = Extensions.FindChild<Button>(gameObject, "Product2Btn");
        CoinText = Extensions.FindChild<Text>(gameObject, "CoinText");
        SkinDataInit();
    }

    void SkinDataInit()
    {
        // Runs on every Awake, so skin 0 is unlocked before RefreshSkin reads ownership.
        GameDataManage.UnlockSkin(0);
    }

    void OnEnable()
    {
        RefreshGoldCoin();
        RefreshSkin();

        // The Products group is shown for one channel value only and hidden for all others.
        if (TJApp.channel == "huawei")
        {
            Products.SetActive(true);
        }
        else
        {
            Products.SetActive(false);
        }


        // The zero-duration tween snaps the scale to zero so each enable pops in from nothing.
        // SetUpdate(true) lets the 0.2 second pop play even while Time.timeScale is zero.
        transform.DOScale(Vector3.zero, 0);
        transform.DOScale(Vector3.one, 0.2f).OnStart(() =>
        {
        }).SetUpdate(true).SetEase(Ease.OutBack);
    }

    void Start()
    {
        BindButton(ShopPanelBackBtn, () => {
            // The panel is hidden only after the shrink completes, so the tween plays on a
            // still-active object.
            transform.DOScale(Vector3.zero, 0.2f).OnComplete(() =>
            {
                MonoSingleMode<PanelManager>.mInstance.HidePanel();
            }).SetUpdate(true).SetEase(Ease.OutBack);
        });
        BindButton(Product1Btn, () => {
            // On Android the 100 coins come from the purchase reward callback. On iPhone the
            // button does nothing. On other platforms, such as the editor, coins are granted at
            // once with no purchase.
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    #region 1元购买金币
                    TJIap.Param iapparam = new TJIap.Param();
                    iapparam.product.price = 1.0f;
                    iapparam.product.name = "一元金币";
                    iapparam.product.description = "一元金币";
                    iapparam.cbi.Add(TJ.DevKit.EventType.发放奖励, () => {
                        GameDataManage.GoldCoin += 100;
                        RefreshGoldCoin();
                        AnalyzeEventHelp.AnalyzeEvent("Product1");
                    });
                    iapparam.cbi.Add(TJ.DevKit.EventType.不发奖励, () => {
                        TJSDKBase.Instance.ShowToast("购买失败");
                    });
                    TJIap.Purchase(iapparam);
                    #endregion
                    break;
                case RuntimePlatform.IPhonePlayer:
                    break;
                default:
                    GameDataManage.GoldCoin += 100;
                    RefreshGoldCoin();
                    break;
            }
        });
        BindButton(Product2Btn, () => {
            #region 5元购买金币
            // There is no platform check here, so a purchase is attempted everywhere and the 500
            // coins arrive only through its reward callback.
            TJIap.Param iapparam = new TJIap.Param();
            iapparam.product.price = 5.0f;
            iapparam.product.name = "五元金币";
            iapparam.product.description = "五元金币";
            iapparam.cbi.Add(TJ.DevKit.EventType.发放奖励, () => {
                GameDataManage.GoldCoin += 500;
                RefreshGoldCoin();
                AnalyzeEventHelp.AnalyzeEvent("Product2");
            });
            iapparam.cbi.Add(TJ.DevKit.EventType.不发奖励, () => {
                TJSDKBase.Instance.ShowToast("购买失败");
            });
            TJIap.Purchase(iapparam);
            #endregion
        });
    }

    private void RefreshGoldCoin()
    {
        CoinText.text = GameDataManage.GoldCoin.ToString();
    }

    private void RefreshSkin()
    {
        // Each child is first set to owned or locked. The one matching the stored selection is
        // then marked selected and applied to the player model.
        for (int i = 0; i < Skins.transform.childCount; i++)
        {
            if (GameDataManage.CheckHasSkin(i))
            {
                OwnSkin(Skins.transform.GetChild(i));
            }
            else
            {
                LockSkin(Skins.transform.GetChild(i));
            }

            if (GameDataManage.GetCurrentSelectSkin() == i)
            {
                SelectSkin(Skins.transform.GetChild(i));
                PlayerSkinManage.mInstance.ChangePlayerSkin(i);
            }
        }
    }

    /// <summary>
    /// Acts only when the EventSystem's selected object is named Skin plus the index, e.g. index 2
    /// needs Skin2. An owned skin is simply selected. An unowned one costs 100 coins: with 100
    /// coins it is bought, leaving 0; with 99 a toast is shown and nothing changes.
    /// </summary>
    public void ClickSkinBtn(int index)
    {
        Debug.Log("点击了：" + index);
        GameObject btn = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        if (btn.name == "Skin"+ index)
        {
            Debug.Log("点击了名字：" + btn.name);
            if (GameDataManage.CheckHasSkin(index))
            {
                GameDataManage.CurrentSelectSkin(index);
                PlayerSkinManage.mInstance.ChangePlayerSkin(index);
                SelectSkin(btn.transform);
            }
            else
            {
                if (GameDataManage.GoldCoin >= 100)
                {
                    GameDataManage.GoldCoin -= 100;
                    GameDataManage.UnlockSkin(index);
                    GameDataManage.CurrentSelectSkin(index);
                    SelectSkin(btn.transform);
                    PlayerSkinManage.mInstance.ChangePlayerSkin(index);
                    RefreshGoldCoin();
                    AnalyzeEventHelp.AnalyzeEvent("Skin"+index);
                }
                else
                {
                    Debug.Log("金币不足");
                    TJSDKBase.Instance.ShowToast("金币不足");
                }
            }
        }

        // Only child 3 of the skins not selected is touched; their other markers stay as RefreshSkin
        // set them.
        for (int i = 0; i < Skins.transform.childCount; i++)
        {
            if (i != GameDataManage.GetCurrentSelectSkin())
            {
                UnSelectSkin(Skins.transform.GetChild(i));
            }
        }
    }

    /// <summary>
    /// Hides child 1 and shows children 2 and 3. LockSkin is its inverse, and OwnSkin matches it
    /// but keeps child 3 hidden.
    /// </summary>
    void SelectSkin(Transform skinTransform)
    {
        skinTransform.GetChild(1).gameObject.SetActive(false);
        skinTransform.GetChild(2).gameObject.SetActive(true);
        skinTransform.GetChild(3).gameObject.SetActive(true);
    }

    void LockSkin(Transform skinTransform)
    {
        skinTransform.GetChild(1).gameObject.SetActive(true);
        skinTransform.GetChild(2).gameObject.SetActive(false);
        skinTransform.GetChild(3).gameObject.SetActive(false);
    }

    void OwnSkin(Transform skinTransform)
    {
        skinTransform.GetChild(1).gameObject.SetActive(false);
        skinTransform.GetChild(2).gameObject.SetActive(true);
        skinTransform.GetChild(3).gameObject.SetActive(false);
    }

    void UnSelectSkin(Transform skinTransform)
    {
        skinTransform.GetChild(3).gameObject.SetActive(false);
    }

    #region MonoBehavior内部方法
    void Update()
    {
    }
    #endregion
}
