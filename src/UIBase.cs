using UnityEngine;

/// <summary>
/// UI基类
/// </summary>
public class UIBase : MonoBehaviour
{
    //按钮动画类型
    public enum ButtonAniType
    {
        none,
        shake
    }
}
