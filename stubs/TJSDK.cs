// Stand-in for the TJ SDK (ads, billing, analytics, rating, cross-promotion): a plain stand-in, no service is
// reached. A rewarded ad plays at once and grants (a test may make it find no ad); a purchase always answers
// unpaid; the store owns nothing unless a test adds it; every other call prints one line saying what it would do.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BelviNia.Rate;
using TJ.DevKit;

namespace TJ.DevKit
{
    public enum EventType { 发放奖励, 没有广告, 不发奖励, 结束 }

    public static class TJDK
    {
        public static readonly string GO = "TJDK GO";
    }

    /// <summary>The callbacks a call answers through, one an event type.</summary>
    public class Callbacks
    {
        private readonly Dictionary<EventType, Delegate> callbacks = new Dictionary<EventType, Delegate>();
        public void Add(EventType type, Action callback) => callbacks[type] = callback;
        public void Add(EventType type, Action<List<TJIap.Param>> callback) => callbacks[type] = callback;
        internal void Answer(EventType type) => (callbacks.GetValueOrDefault(type) as Action)?.Invoke();
        internal void Answer(EventType type, List<TJIap.Param> list) => (callbacks.GetValueOrDefault(type) as Action<List<TJIap.Param>>)?.Invoke(list);
    }
}

namespace BelviNia.Rate
{
    public class RateApp
    {
        public enum Channel { taptap, haoyou, baidu, oppo, vivo, lenovo, xiaomi, qihoo, m4399, meizu, huawei, jiuyou, yyb }
    }
}

namespace BelviNia.TJAndroid.TJMiniAd
{
    public enum ADTYPE { icon }

    public class IconData
    {
        public Sprite iconSprite;
    }

    /// <summary>Cross-promotion: the icon is always ready, with a blank placeholder sprite.</summary>
    public class TJMain
    {
        public static TJMain Instance { get; } = new TJMain();
        public bool isIconReady() => true;
        public IconData GetIconData() => new IconData { iconSprite = new Sprite { name = "blank icon" } };
        public void ShowIconEvent() => Debug.Log("TJMain: icon shown, recorded");
        public void OpenIconUrl(string url) => Debug.Log("TJMain: would open the icon's link");
        public void FreshAdData(ADTYPE type) => Debug.Log("TJMain: would refresh the " + type + " data");
        public void FreshIcon() => Debug.Log("TJMain: would refresh the icon");
    }
}

public class TJSDKBase
{
    public static TJSDKBase Instance { get; } = new TJSDKBase();
    public void Setup() => Debug.Log("TJSDK: Setup");
    public void ShowToast(string text) => Debug.Log("Toast: " + text);
    public void RateGame(RateApp.Channel channel) => Debug.Log("TJSDK: would open the " + channel + " store to rate the game");
}

public static class TJApp
{
    /// <summary>From the CHANNEL environment variable, empty when unset.</summary>
    public static string channel = Environment.GetEnvironmentVariable("CHANNEL") ?? "";
}

public static class TJCfg
{
    public static bool adOpen = true;
}

public static class TJAds
{
    public class Param
    {
        public Callbacks cbi = new Callbacks();
        public bool extraAd;
    }

    /// <summary>Set only by a test: no ad to show.</summary>
    public static bool noFill;

    public static void ShowReward(Param param)
    {
        Debug.Log(noFill ? "TJAds: no rewarded ad to show" : "TJAds: rewarded ad played");
        param.cbi.Answer(noFill ? EventType.没有广告 : EventType.发放奖励);
    }

    public static void ShowBanner() => Debug.Log("TJAds: would show the bottom banner");
}

public static class TJIap
{
    public class Product
    {
        public string name;
        public float price;
        public string description;
    }

    public class Param
    {
        public Callbacks cbi = new Callbacks();
        public Product product = new Product();
    }

    /// <summary>The purchases the store holds: none unless a test adds one.</summary>
    public static readonly List<Param> owned = new List<Param>();

    public static void Purchase(Param param)
    {
        Debug.Log("TJIap: " + param.product.name + " not paid");
        param.cbi.Answer(EventType.不发奖励);
    }

    public static void QueryAll(Param param)
    {
        Debug.Log("TJIap: " + owned.Count + " purchases owned");
        param.cbi.Answer(EventType.结束, owned.ToList());
    }

    public static void Consume(Param param)
    {
        owned.Remove(param);
        Debug.Log("TJIap: consumed " + param.product.name);
    }
}

public static class TJGsa
{
    public class Param
    {
        public string id;
        public Dictionary<string, string> dic;
    }

    public static void Event(Param param) => Debug.Log("TJGsa: event " + param.id);
    public static void EventBegin(Param param) => Debug.Log("TJGsa: event begin " + param.id);
    public static void EventEnd(Param param) => Debug.Log("TJGsa: event end " + param.id);
    public static void LevelStart(Param param) => Debug.Log("TJGsa: level start " + param.id);
    public static void LevelFinish(Param param) => Debug.Log("TJGsa: level finish " + param.id);
    public static void LevelFail(Param param) => Debug.Log("TJGsa: level fail " + param.id);
}
