/*
 * Drives a two-button panel whose buttons both load level GetCurLevel() + 1 and then open the
 * start panel. ResetAllLevel first calls GameManager.RestAllLevel; PlayAgain keeps the saved
 * progress. Awake looks up both buttons by child name so that Start can bind them.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class PassAllLevelPanel : SceneCtrl
{
    Button ResetAllLevel;
    Button PlayAgain;

    private void Awake()
    {
        // Awake runs before Start, so both fields are filled before BindButton uses them.
        ResetAllLevel = gameObject.FindChild<Button>("ResetAllLevel", null);
        PlayAgain = gameObject.FindChild<Button>("PlayAgain", null);
    }
    // Use this for initialization
    void Start()
    {
        BindButton(ResetAllLevel, () =>
        {
            GameManager.RestAllLevel();
            // GetCurLevel() is read after RestAllLevel, so the level number used reflects the
            // reset progress. The next level comes either from the generator or from a scene named
            // "Level" plus that number.
            if (GameManager.IsAutoGeneratorLevels)
            {
                MonoSingleMode<LevelGenerator>.mInstance.CreateLevel(GameManager.GetCurLevel() + 1);
            }
            else
            {
                SceneManager.LoadScene("Level" + (GameManager.GetCurLevel() + 1));
            }

            // SceneManager.LoadScene does not finish until the end of the frame, so the start
            // panel is requested while the old scene is still active.
            MonoSingleMode<PanelManager>.mInstance.OpenPanel(PanelManager.mSceneNameEnum.StartPanel, null);
        }, UIBase.ButtonAniType.shake, true, 0f, 118);
        BindButton(PlayAgain, () =>
        {
            if (GameManager.IsAutoGeneratorLevels)
            {
                MonoSingleMode<LevelGenerator>.mInstance.CreateLevel(GameManager.GetCurLevel() + 1);
            }
            else
            {
                SceneManager.LoadScene("Level" + (GameManager.GetCurLevel() + 1));
            }
            MonoSingleMode<PanelManager>.mInstance.OpenPanel(PanelManager.mSceneNameEnum.StartPanel, null);

        }, UIBase.ButtonAniType.shake, true, 0f, 118);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
