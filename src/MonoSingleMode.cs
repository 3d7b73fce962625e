/*
 * Each subclass T has its own static mInstance, the last one awoken.
 */
using UnityEngine;

/// <summary>
/// 单例基类：物体唤醒时设置实例
/// </summary>
public class MonoSingleMode<T> : MonoBehaviour where T : MonoSingleMode<T>
{
    public static T mInstance;

    protected virtual void Awake()
    {
        mInstance = (T)this;
    }
}
