/*
 * Keeps coins, owned skins and the selected skin as integers in PlayerPrefs, with one key per
 * skin. Unset keys read as 0, so at first there are no coins, no skins are owned and skin 0 is
 * selected.
 */
using UnityEngine;

/// <summary>
/// 游戏数据：金币和皮肤，保存在本地
/// </summary>
public static class GameDataManage
{
    //金币
    public static int GoldCoin
    {
        get { return PlayerPrefs.GetInt("GoldCoin", 0); }
        set { PlayerPrefs.SetInt("GoldCoin", value); }
    }

    //是否拥有皮肤
    public static bool CheckHasSkin(int index)
    {
        return PlayerPrefs.GetInt("Skin" + index, 0) == 1;
    }

    //解锁皮肤
    public static void UnlockSkin(int index)
    {
        PlayerPrefs.SetInt("Skin" + index, 1);
    }

    //选中皮肤
    public static void CurrentSelectSkin(int index)
    {
        PlayerPrefs.SetInt("CurrentSelectSkin", index);
    }

    public static int GetCurrentSelectSkin()
    {
        return PlayerPrefs.GetInt("CurrentSelectSkin", 0);
    }
}
