using System;

/// <summary>
/// 工具方法
/// </summary>
public static class UtilTools
{
    static int mDelayIndex;

    /// <summary>
    /// 延时执行
    /// </summary>
    public static void DelayDo(Action action, float delay)
    {
        TimerManager.AddDelayTimer("DelayDo" + mDelayIndex++, delay, arg => action());
    }
}
