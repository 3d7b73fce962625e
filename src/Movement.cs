/*
 * Keeps the ball inside the camera's range on each physics step: a ball past the front limit is
 * put back on it, and a ball behind the back limit during a running round loses the round. A loss
 * opens the game-over panel while a revive is allowed; otherwise it restarts and shows the start
 * panel 1.5 seconds later. Awake hands Revive to GameManager as its revive event, and Revive
 * clears the loss and puts the ball midway between the limits.
 */
using UnityEngine;

/// <summary>
/// 小球：不能超过摄像机前方范围，掉到后方范围之外游戏失败
/// </summary>
public class Movement : MonoBehaviour
{
    public static Movement mInstance;
    //复活特效
    public GameObject ReviveEffect;
    Vector3 mStartPos;

    void Awake()
    {
        mInstance = this;
        mStartPos = transform.position;
        GameManager.GameReviveEvent = Revive;
    }

    void FixedUpdate()
    {
        Vector3 pos = transform.position;
        if (pos.z > CameraMovement.MaxFrontRangPosition.z)
        {
            pos.z = CameraMovement.MaxFrontRangPosition.z;
            transform.position = pos;
        }
        GameManager gm = GameManager.gm;
        // These flags make the loss fire once, because GameOver sets boolGameOver, which this test
        // excludes.
        if (gm.boolGameStart && !gm.boolGameComplete && !gm.boolGameOver && !gm.boolGameReviving && pos.z < CameraMovement.MaxBackRangPosition.z)
        {
            GameOver();
        }
    }

    void GameOver()
    {
        Debug.Log("小球掉出范围，游戏失败");
        GameManager.gm.boolGameOver = true;
        CameraMovement.mInstance.ShakeCamera();
        if (GameManager.mCanGameRevive)
        {
            MonoSingleMode<PanelManager>.mInstance.OpenPanel(PanelManager.mSceneNameEnum.GameOverPanel);
            return;
        }
        //不能复活了：震屏结束后重新开始
        TimerManager.AddDelayTimer("GameOver", 1.5f, arg =>
        {
            GameManager.RestartGame();
            MonoSingleMode<PanelManager>.mInstance.OpenPanel(PanelManager.mSceneNameEnum.StartPanel);
        });
    }

    /// <summary>
    /// 复活：放回前后范围之间，显示复活特效
    /// </summary>
    void Revive()
    {
        GameManager.gm.boolGameOver = false;
        transform.position = (CameraMovement.MaxBackRangPosition + CameraMovement.MaxFrontRangPosition) * 0.5f;
        ReviveEffect.SetActive(true);
    }

    public void HideReviveEffect()
    {
        ReviveEffect.SetActive(false);
    }

    public void ResetBall()
    {
        transform.position = mStartPos;
        ReviveEffect.SetActive(false);
    }
}
