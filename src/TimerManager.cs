/*
 * Runs named one-shot callbacks after a delay in game time. The first AddDelayTimer makes a
 * TimerManager object that is kept across scene loads, and each Update fires every due timer with
 * a null argument.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 计时器管理：切换场景不销毁
/// </summary>
public class TimerManager : MonoBehaviour
{
    static TimerManager mInstance;

    readonly Dictionary<string, (float time, Action<object> callback)> mTimers = new Dictionary<string, (float, Action<object>)>();

    /// <summary>
    /// 延时执行一次；同名的计时器会被替换
    /// </summary>
    public static void AddDelayTimer(string name, float delay, Action<object> callback)
    {
        if (mInstance == null)
        {
            GameObject go = new GameObject("TimerManager");
            DontDestroyOnLoad(go);
            mInstance = go.AddComponent<TimerManager>();
        }
        // Reusing the name of a waiting timer drops its old callback.
        mInstance.mTimers[name] = (Time.time + delay, callback);
    }

    void Update()
    {
        // Looping over a copy of the keys lets callbacks add timers mid-loop. Each entry is
        // removed before its callback runs, so the callback may add the same name again.
        foreach (string name in new List<string>(mTimers.Keys))
        {
            if (mTimers.TryGetValue(name, out var timer) && Time.time >= timer.time)
            {
                mTimers.Remove(name);
                timer.callback(null);
            }
        }
    }
}
