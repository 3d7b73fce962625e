// The scenes that Unity's editor would hold, built in code: the objects, the named children the scripts look up
// and the links the inspector would set. The art (materials, sprites, clips) is blank placeholders.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the boot scene or the level scene entirely in code. It uses small helpers that create,
/// parent, hide and mark objects as UI.
/// </summary>
public static class Scenes
{
    public const int SkinCount = 6;

    /// <summary>The boot scene, or the level scene that Main loads for any "Level" name.</summary>
    public static void Build(string scene)
    {
        // "Boot" builds only the three bootstrap objects and returns. Every other name builds the
        // full level scene.
        if (scene == "Boot")
        {
            New("init", null, typeof(init));
            New("Lunch", null, typeof(Lunch));
            New("Main", null, typeof(Main));
            return;
        }

        // CameraMovement puts the camera 25.4 behind its rig: the rig stands where the camera starts at world z 0.
        GameObject rig = New("CameraRig", null);
        rig.transform.localPosition = new Vector3(0, 0, 25.4f);
        // The camera is created at the world origin. New keeps world position when parenting, so
        // under the rig at z 25.4 the camera gets local z −25.4.
        GameObject camera = New("Main Camera", rig, typeof(Camera), typeof(CameraMovement));
        CameraMovement cameraMovement = camera.GetComponent<CameraMovement>();
        // These markers are children of the camera, so they move with it: MaxBackRang sits 5
        // behind and MaxFrontRang 3 ahead in the camera's local z.
        cameraMovement.MaxBackRangPositionGameObject = New("MaxBackRang", camera);
        cameraMovement.MaxBackRangPositionGameObject.transform.localPosition = new Vector3(0, 0, -5f);
        cameraMovement.MaxFrontRangPositionGameObject = New("MaxFrontRang", camera);
        cameraMovement.MaxFrontRangPositionGameObject.transform.localPosition = new Vector3(0, 0, 3f);

        GameObject ball = New("Ball", null, typeof(Rigidbody), typeof(HandleMovement), typeof(Movement), typeof(PlayerSkinManage));
        ball.GetComponent<Movement>().ReviveEffect = Hidden(New("ReviveEffect", ball));
        // There is one trail per skin, with array index matching skin index. Each starts with its
        // object inactive and its renderer disabled; the shop tests expect selecting skin i to
        // show Trail i.
        GameObject[] trails = new GameObject[SkinCount];
        for (int i = 0; i < SkinCount; i++)
        {
            trails[i] = Hidden(New("Trail" + i, ball, typeof(TrailRenderer)));
            trails[i].GetComponent<TrailRenderer>().enabled = false;
        }
        ball.GetComponent<PlayerSkinManage>().EffectGameObject = trails;

        // The platform gets 10 blank materials, Platform0 to Platform9. The obstacles below get
        // 11, Obstacle0 to Obstacle10.
        New("Platform", null, typeof(MeshRenderer), typeof(PlatfromColorManage)).GetComponent<PlatfromColorManage>().PlatfromColorMaterial = Materials("Platform", 10);
        FinishEffect finish = New("Finish", null, typeof(FinishEffect)).GetComponent<FinishEffect>();
        // The finish effect starts hidden. GameManager reaches it through
        // LevelGenerator.mInstance.Finish, switching it on in GameComplete and off in RestartGame,
        // so the Finish link set below is required.
        finish.FinishEffectobj = Hidden(New("FinishEffectobj", finish.gameObject));

        New("GameManager", null, typeof(GameManager));
        LevelGenerator generator = New("LevelGenerator", null, typeof(LevelGenerator)).GetComponent<LevelGenerator>();
        generator.materials = Materials("Obstacle", 11);
        generator.Finish = finish;
        New("AudioManager", null, typeof(AudioManager)).GetComponent<AudioManager>().AudioClips = new[] { new AudioClip { name = "Music" } };

        // Each panel is made through Panel and so starts inactive.
        GameObject canvas = UI("Canvas", null, typeof(Canvas), typeof(PanelManager));

        GameObject start = Panel("StartPanel", canvas, typeof(StartPanel));
        // The sound button holds the two state images the tests toggle, MusicONImg and
        // MusicOffImg.
        GameObject sound = UI("SoundBtn", start, typeof(Image), typeof(Button));
        UI("MusicONImg", sound, typeof(Image));
        UI("MusicOffImg", sound, typeof(Image));
        Buttons(start, "ShopEnterBtn", "ExchangeBtn", "WatchAdBtn");
        GameObject coins = UI("StartPanelGoldCoinText", start, typeof(Text), typeof(SetDirty));
        // SetDirty is linked to the Text on the same object.
        coins.GetComponent<SetDirty>().m_graphic = coins.GetComponent<Text>();
        UI("MaskPanel", start, typeof(Image));
        GameObject hint = UI("DragHint", start, typeof(CanvasGroup), typeof(deactivate));
        // The deactivate script gets its CanvasGroup and the Hand image from this object and its
        // child.
        hint.GetComponent<deactivate>().canvasGroup = hint.GetComponent<CanvasGroup>();
        hint.GetComponent<deactivate>().hand = UI("Hand", hint, typeof(Image)).GetComponent<Image>();

        GameObject game = Panel("GamePanel", canvas, typeof(GamePanel));
        // The progress fill starts empty.
        UI("GamePanelFill", game, typeof(Image)).GetComponent<Image>().fillAmount = 0;
        Texts(game, "GamePanelCurrent", "GamePanelNext", "GamePanelCoinText");

        GameObject over = Panel("GameOverPanel", canvas, typeof(GameOverPanel));
        Buttons(over, "ReviveBtn", "RestartBtn");
        Texts(over, "LevelText", "CountdownText");

        GameObject shop = Panel("ShopPanel", canvas, typeof(ShopPanel));
        Buttons(shop, "ShopPanelBackBtn");
        Texts(shop, "CoinText");
        // Products groups the two coin-pack buttons, so they can be shown or hidden together.
        Buttons(UI("Products", shop), "Product1Btn", "Product2Btn");
        GameObject list = UI("SkinsList", shop, typeof(ScrollRect));
        GameObject skins = UI("Skins", list);
        // One page a skin, one unit wide, so the skin in view stands at world x 0.
        ((RectTransform)list.transform).sizeDelta = new Vector2(1, 0);
        ((RectTransform)skins.transform).sizeDelta = new Vector2(SkinCount, 0);
        // The content must be linked before mScrollRect is added to the same object.
        list.GetComponent<ScrollRect>().content = (RectTransform)skins.transform;
        list.AddComponent<mScrollRect>();
        shop.GetComponent<ShopPanel>().Skins = skins;
        // The order of children under each skin fixes their indexes: 0 Knife, 1 Locked, 2 Owned, 3
        // Selected. The tests read the markers by index.
        for (int i = 0; i < SkinCount; i++)
        {
            GameObject skin = UI("Skin" + i, skins, typeof(Image), typeof(Button));
            // Skin i sits at x i inside the content, one page each.
            skin.transform.localPosition = new Vector3(i, 0, 0);
            // A C# for loop shares a single loop variable across iterations. Without this copy,
            // every listener would see i equal to SkinCount.
            int index = i;
            skin.GetComponent<Button>().onClick.AddListener(() => shop.GetComponent<ShopPanel>().ClickSkinBtn(index));
            GameObject knife = UI("Knife" + i, skin, typeof(Image), typeof(UIKnife));
            knife.GetComponent<UIKnife>().KnifeImg = knife.GetComponent<Image>();
            UI("Locked", skin, typeof(Image));
            UI("Owned", skin, typeof(Image));
            UI("Selected", skin, typeof(Image));
        }

        // The gift controls sit one level down, under GiftPanelObject, not directly under the
        // panel.
        GameObject gift = UI("GiftPanelObject", Panel("GiftPanel", canvas, typeof(GiftPanel)));
        Buttons(gift, "GiftPanelBackBtn", "GiftPanelConfirmBtn");
        Texts(gift, "GiftPanelResultTipText");
        UI("GiftPanelInputField", gift, typeof(InputField));

        Buttons(Panel("RatePanel", canvas, typeof(RatePanel)), "CancelBtn", "ConfirmBtn");

        GameObject reward = Panel("RewardPanel", canvas, typeof(RewardPanel));
        // RewardPanel is given the canvas component directly.
        reward.GetComponent<RewardPanel>().canvas = canvas.GetComponent<Canvas>();
        GameObject cards = UI("Cards", reward, typeof(HorizontalLayoutGroup));
        for (int i = 1; i <= 3; i++)
        {
            // Placed apart as the layout group would place them.
            GameObject card = UI("CardImage" + i, cards, typeof(Image));
            // For i = 1, 2, 3 this gives x −300, 0 and 300. Each card's Face starts hidden.
            card.transform.localPosition = new Vector3((i - 2) * 300f, 0, 0);
            Hidden(UI("Face", card, typeof(Image)));
        }

        Buttons(Panel("PassAllLevelPanel", canvas, typeof(PassAllLevelPanel)), "ResetAllLevel", "PlayAgain");

        // Unlike the panels, PushIconPanel stays active. Its two images are disabled instead, and
        // the tests expect IconImage to appear only after a delay.
        PushIconPanel push = UI("PushIconPanel", canvas, typeof(PushIconPanel)).GetComponent<PushIconPanel>();
        push.icon_image = UI("IconImage", push.gameObject, typeof(Image), typeof(Button)).GetComponent<Image>();
        push.icon_image.GetComponent<Button>().onClick.AddListener(push.PushIconClickUrl);
        push.icon_close = UI("IconClose", push.gameObject, typeof(Image)).GetComponent<Image>();
        push.icon_image.enabled = push.icon_close.enabled = false;
    }

    static GameObject New(string name, GameObject parent, params Type[] types)
    {
        // The GameObject constructor adds the given components.
        GameObject go = new GameObject(name, types);
        // SetParent with only a transform keeps the world position. A null parent leaves the
        // object at the scene root.
        go.transform.SetParent(parent == null ? null : parent.transform);
        return go;
    }

    /// <summary>
    /// RectTransform is listed first so that a UI object gets it in place of a plain Transform.
    /// </summary>
    static GameObject UI(string name, GameObject parent, params Type[] types) => New(name, parent, [typeof(RectTransform), .. types]);

    static GameObject Hidden(GameObject go)
    {
        // Returns the same object so creation and hiding can be chained in one expression.
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// A panel is a UI object carrying its panel script that starts inactive.
    /// </summary>
    static GameObject Panel(string name, GameObject canvas, Type panel) => Hidden(UI(name, canvas, panel));

    static void Buttons(GameObject parent, params string[] names)
    {
        // Every button also gets an Image.
        foreach (string name in names) UI(name, parent, typeof(Image), typeof(Button));
    }

    static void Texts(GameObject parent, params string[] names)
    {
        foreach (string name in names) UI(name, parent, typeof(Text));
    }

    static Material[] Materials(string name, int count)
    {
        Material[] materials = new Material[count];
        // The materials are blank and differ only in name, which is the given prefix plus the
        // index.
        for (int i = 0; i < count; i++) materials[i] = new Material { name = name + i };
        return materials;
    }
}
