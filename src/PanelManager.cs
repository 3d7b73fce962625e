/*
 * Shows one child panel at a time, found by the enum value's name, and passes its parameters
 * through SceneCtrl.OnOpen. It remembers one panel back, and HidePanel shows that panel again
 * without calling OnOpen.
 */
using UnityEngine;

/// <summary>
/// 面板管理：一次显示一个面板
/// </summary>
public class PanelManager : MonoSingleMode<PanelManager>
{
    //面板名字，与子物体同名
    public enum mSceneNameEnum
    {
        StartPanel,
        GamePanel,
        GameOverPanel,
        ShopPanel,
        GiftPanel,
        RatePanel,
        RewardPanel,
        PassAllLevelPanel
    }

    //当前显示的面板
    GameObject mCurrentPanel;
    //被当前面板盖住的面板
    GameObject mLastPanel;

    void Start()
    {
        OpenPanel(mSceneNameEnum.StartPanel);
    }

    /// <summary>
    /// 隐藏当前面板，显示指定面板
    /// </summary>
    public void OpenPanel(mSceneNameEnum sceneName, object[] showParams = null)
    {
        if (mCurrentPanel != null)
        {
            mCurrentPanel.SetActive(false);
        }
        mLastPanel = mCurrentPanel;
        // A name with no matching child gives null, and the next line then throws.
        mCurrentPanel = gameObject.FindChild(sceneName.ToString());
        mCurrentPanel.SetActive(true);
        mCurrentPanel.GetComponent<SceneCtrl>().OnOpen(showParams);
        Debug.Log("打开面板：" + sceneName);
    }

    /// <summary>
    /// 隐藏当前面板，重新显示被它盖住的面板
    /// </summary>
    public void HidePanel()
    {
        mCurrentPanel.SetActive(false);
        // Two calls in a row leave no panel shown, since the covered panel is cleared here.
        mCurrentPanel = mLastPanel;
        mLastPanel = null;
        if (mCurrentPanel != null)
        {
            mCurrentPanel.SetActive(true);
        }
    }
}
