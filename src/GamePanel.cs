/*
 * Shows the in-game HUD with the current and next level numbers, a progress bar and the coin
 * count. OnEnable sets the level labels and reports a level-start analytics event each time the
 * panel is shown. Update polls the progress and the coin total every frame instead of waiting for
 * change events.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePanel : SceneCtrl
{
    //进度条
    Image ProgressImage;
    //当前关卡文本
    Text CurrentLevelTxet;
    //下一关卡文本
    Text NextLevelTxet;
    //显示场景钱
    Text GamePanelCoinText;

    void Awake()
    {
        ProgressImage = this.gameObject.FindChild<Image>("GamePanelFill");
        CurrentLevelTxet = this.gameObject.FindChild<Text>("GamePanelCurrent");
        NextLevelTxet = this.gameObject.FindChild<Text>("GamePanelNext");
        GamePanelCoinText = this.gameObject.FindChild<Text>("GamePanelCoinText");
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnEnable()
    {
        //设置当前关卡和下一关卡
        CurrentLevelTxet.text = (GameManager.GetCurLevel() + 1).ToString();
        // Once the current 0-based level reaches MaxLevel, the next-level label shows "MAX"
        // instead of a number. For example, GetCurLevel() of 4 shows "5" and "6".
        if (GameManager.GetCurLevel() >= GameManager.MaxLevel)
        {
            NextLevelTxet.text = "MAX";
        }
        else
        {
            NextLevelTxet.text = (GameManager.GetCurLevel() + 2).ToString();
        }

        Debug.Log("当前场景名：" + SceneManager.GetActiveScene().name);

        //发送开始场景
        AnalyzeEventHelp.AnalyzeStartLevel("Level"+(GameManager.GetCurLevel()+1).ToString());
    }

    // Update is called once per frame
    void Update()
    {
        // Progress is read every frame, so the bar follows GetLevelProgress() with no event
        // wiring.
        ProgressImage.fillAmount = GameManager.gm.GetLevelProgress();
        //刷新场景币的数量
        RefreshGoldGoin();
    }


    /// <summary>
    /// 刷新钱币
    /// </summary>
    private void RefreshGoldGoin()
    {
        GamePanelCoinText.text = GameDataManage.GoldCoin.ToString();
    }
}
