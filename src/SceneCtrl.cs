/*
 * Base for panels: PanelManager calls OnOpen when it opens one, and BindButton adds click
 * listeners.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 面板基类：绑定按钮，打开面板
/// </summary>
public class SceneCtrl : UIBase
{
    public void BindButton(Button button, UnityAction action)
    {
        button.onClick.AddListener(action);
    }

    public void BindButton(Button button, UnityAction action, ButtonAniType aniType, bool playAni, float delay, int soundId)
    {
        // With shake, each click starts a 0.2 second shake of up to 5 units in x and y, then runs
        // the action at once.
        button.onClick.AddListener(() =>
        {
            //按钮抖动动画
            if (aniType == ButtonAniType.shake)
            {
                button.transform.DOShakePosition(0.2f, new Vector3(5f, 5f, 0f));
            }
            action();
        });
    }

    /// <summary>
    /// 界面打开时调用
    /// </summary>
    public virtual void OnOpen(object[] showParams = null)
    {
    }
}
