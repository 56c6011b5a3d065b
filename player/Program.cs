/*
 * The start: does the engine's part of starting the game. It builds the game's scenes (Logo,
 * Launch, Main) and prefabs in code, setting the inspector fields as the scenes and prefabs would,
 * then runs the engine stand-in's loop on typed commands from standard input. Its one argument is
 * the channel, set on Main as each channel's build does in its inspector.
 */
using System;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using uTools;

/// <summary>
/// Scene and prefab builders are handed to Host under a scene name or a resource path, and
/// BuildMain itself reaches a registered prefab through Resources.Load, so a path string here must
/// match the string the loading code uses exactly.
/// </summary>
public static class Program
{
    /// <summary>
    /// Stays None unless Main parses an argument; BuildMain and the first-scene choice both read
    /// it, so it must be set before any scene is built.
    /// </summary>
    static EChannelType channel = EChannelType.None;
    /// <summary>
    /// The same game type goes to both Main and HYKBManager.
    /// </summary>
    const EGameType Game = EGameType.ToiletSuccess;

    public static void Main(string[] args)
    {
        // Console text is written as UTF-8, so strings outside ASCII come out as UTF-8 bytes.
        Console.OutputEncoding = Encoding.UTF8;
        // Enum.Parse ignores case here, so "hykb" gives HYKB, and it also accepts a number, so "4"
        // gives HYKB too; an unknown name throws and the game never starts.
        if (args.Length > 0) channel = (EChannelType)Enum.Parse(typeof(EChannelType), args[0], true);
        // Every scene and prefab must be registered before the first LoadScene names one of them.
        Register();
        // HYKB builds start at the store gate Launch and all others at Logo; both routes lead on
        // to Main.
        Host.LoadScene(channel == EChannelType.HYKB ? "Launch" : "Logo");
        Host.Step();
        Host.Run(Console.In);
    }

    /// <summary>The scenes and the prefabs the scripts load by path.</summary>
    public static void Register()
    {
        // Logo holds only a LogoPanel, which moves on to Main after logoDurTime.
        Host.RegisterScene("Logo", () =>
        {
            var logo = new GameObject("Logo").AddComponent<LogoPanel>();
            logo.logoDurTime = 2;
            logo.NextScene = "Main";
        });
        Host.RegisterScene("Launch", BuildLaunch);
        Host.RegisterScene("Main", BuildMain);
        Host.RegisterPrefab("UI/LevelItem", LevelItemPrefab);
        // Registers Level_1 to Level_29, the same plain layout under 29 ids.
        for (int i = 1; i <= 29; i++)
        {
            // A copy is taken on each pass because the lambdas would otherwise share the loop
            // variable; run after the loop, each of them would then build Level_30.
            int id = i;
            Host.RegisterPrefab("Level/Level_" + id, () => LevelPrefab(id));
        }
        Host.RegisterPrefab("UI/Panel/MessageBoxUI", MessageBoxPrefab);
        Host.RegisterPrefab("UI/Panel/MessageTipUI", MessageTipPrefab);
        Host.RegisterPrefab("UI/Panel/AdsPanel", AdsPanelPrefab);
        Host.RegisterPrefab("UI/Item/SelviLinGameItem", GameItemPrefab);
        // An empty object; BuildMain needs only its transform, as the unit's died-particle prefab.
        Host.RegisterPrefab("Effect/DiedParticle", () => new GameObject("DiedParticle"));
    }

    #region helpers
    /// <summary>
    /// RectTransform goes first in the type list, so the object is a UI object from its creation;
    /// for Ui("Grid", p, typeof(GridLayoutGroup)) the list is [RectTransform, GridLayoutGroup]. A
    /// null parent leaves the object at the scene root, and SetParent with false keeps its local
    /// values rather than its world position.
    /// </summary>
    static GameObject Ui(string name, Transform parent, params Type[] components)
    {
        var types = new Type[components.Length + 1];
        types[0] = typeof(RectTransform);
        components.CopyTo(types, 1);
        var go = new GameObject(name, types);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// The label Text sits on the button's own object, which is why the message box finds
    /// okButton's text with GetComponent.
    /// </summary>
    static Button Btn(string name, Transform parent, string label)
    {
        var b = Ui(name, parent).AddComponent<Button>();
        b.gameObject.AddComponent<Text>().text = label;
        return b;
    }

    static Image Img(string name, Transform parent)
    {
        return Ui(name, parent).AddComponent<Image>();
    }

    /// <summary>A panel object with its rootRect child; shown or hidden from the start.</summary>
    static T Panel<T>(string name, Transform parent, bool shown) where T : BasePanelUI
    {
        // The panel object itself stays active and only its rootRect child, named after the panel
        // plus "Root", is switched by shown; panels such as ResultPanel switch that root off again
        // in Init.
        var panel = Ui(name, parent).AddComponent<T>();
        panel.rootRect = (RectTransform)Ui(name + "Root", panel.transform).transform;
        panel.rootRect.gameObject.SetActive(shown);
        return panel;
    }

    /// <summary>Sets a private [SerializeField] field, as the inspector does.</summary>
    static void Set(object target, string field, object value)
    {
        // GetField searches the runtime type, including the private fields that type declares, but
        // not the private fields of a base class; a misspelled or unreachable name gives null, and
        // SetValue then throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    /// <summary>
    /// A plain object without a RectTransform, for world-space placement, set at local (x, y, 0)
    /// under parent.
    /// </summary>
    static GameObject At(string name, Transform parent, float x, float y)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }
    #endregion

    #region scenes
    /// <summary>The store gate: HYKBManager with its video, background and gate canvas.</summary>
    static void BuildLaunch()
    {
        var manager = new GameObject("HYKBManager").AddComponent<HYKBManager>();
        manager.gameType = Game;
        manager.mainScene = "Main";
        manager.videoUrl = "Intro.mp4";
        manager.videoPlayer = new GameObject("Video").AddComponent<VideoPlayer>();
        manager.videoPlayer.transform.SetParent(manager.transform);
        var gate = Ui("KBCanvas", manager.transform, typeof(Canvas));
        // Sorting order 100 draws the gate over any canvas with a lower order.
        gate.GetComponent<Canvas>().sortingOrder = 100;
        manager.uiRoot = gate;
        manager.bgImage = Img("KBBackground", gate.transform);

        manager.kbJudgePanel = Ui("KBJudgePanel", gate.transform).AddComponent<KBJudgePanel>();
        var judgeRoot = Ui("KBJudgeRoot", manager.kbJudgePanel.transform);
        // The root starts inactive, so the judge panel stays hidden until something activates it;
        // the update panel below starts the same way.
        judgeRoot.SetActive(false);
        manager.kbJudgePanel.uiRoot = judgeRoot.transform;
        manager.kbJudgePanel.tipText = Label("KBJudgeTip", judgeRoot.transform);
        manager.kbJudgePanel.okBtn = Btn("KBJudgeOK", judgeRoot.transform, "OK");

        manager.kbUpdatePanel = Ui("KBUpdatePanel", gate.transform).AddComponent<KBUpdatePanel>();
        var updateRoot = Ui("KBUpdateRoot", manager.kbUpdatePanel.transform);
        updateRoot.SetActive(false);
        // Unlike kbJudgePanel, whose uiRoot takes the root's Transform, kbUpdatePanel.uiRoot takes
        // the GameObject itself.
        manager.kbUpdatePanel.uiRoot = updateRoot;
        manager.kbUpdatePanel.tipText = Label("KBUpdateTip", updateRoot.transform);
        manager.kbUpdatePanel.okBtn = Btn("KBUpdateOK", updateRoot.transform, "OK");
        manager.kbUpdatePanel.cancelBtn = Btn("KBUpdateCancel", updateRoot.transform, "Cancel");
    }

    static void BuildMain()
    {
        var main = new GameObject("Main").AddComponent<Main>();
        main.gameType = Game;
        main.channelType = channel;
        main.showVersion = "1.0.";
        main.identifier = "com.selvilin.toilet.success";
        main.curVersion = 1;

        var sdk = new GameObject("SDKManager").AddComponent<SDKManager>();
        // The chained assignment turns on all three flags: Admob, UnityAds and Umeng.
        sdk.Admob = sdk.UnityAds = sdk.Umeng = true;
        new GameObject("SoundManager").AddComponent<SoundManager>();
        // The array order is English, Chinese-S, Chinese-T; Resources.Load returns null for a path
        // with no asset, which would leave a null entry in the array.
        new GameObject("Localization").AddComponent<Localization>().languages = new[]
        {
            Resources.Load<TextAsset>("Languages/English"),
            Resources.Load<TextAsset>("Languages/Chinese-S"),
            Resources.Load<TextAsset>("Languages/Chinese-T")
        };

        var canvas = Ui("UIRootCanvas", null, typeof(Canvas), typeof(CanvasScaler), typeof(UICanvasScaler));
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        var ui = canvas.AddComponent<UIManager>();
        ui.canvasScaler = canvas.GetComponent<CanvasScaler>();
        ui.rootCanvas = canvas.GetComponent<Canvas>();
        Transform c = canvas.transform;

        var ctrl = new GameObject("GameCtrl").AddComponent<GameCtrl>();

        // 菜单背景
        ctrl.uiBG = new GameObject("UIBG");
        // The Animator is added before UIAnimation, on the same object, which sits at the UIBG
        // origin.
        var figure = At("UIAnimation", ctrl.uiBG.transform, 0, 0).AddComponent<Animator>().gameObject.AddComponent<UIAnimation>();
        figure.idlePos = At("IdlePos", ctrl.uiBG.transform, -3, -2).transform;
        // DownPos is one unit below IdlePos: (-3, -3) against (-3, -2).
        figure.downPos = At("DownPos", ctrl.uiBG.transform, -3, -3).transform;
        ctrl.uiAnimation = figure;
        // (3.5, -2.16) is also StartPanel's default uibgPos.
        ctrl.maTong = At("maTong", ctrl.uiBG.transform, 3.5f, -2.16f).transform;

        // 角色
        var unit = new GameObject("Unit", typeof(UnitMovement), typeof(BoxCollider2D), typeof(UnitAudioCtrl));
        // Placed 0.8 above the unit's origin.
        var unitAnimation = At("UnitAnimation", unit.transform, 0, 0.8f).AddComponent<UnitAnimation>();
        // Loads the DiedParticle prefab registered in Register, so Register must have run first. A
        // null load makes .transform throw, and the private field is then set by reflection, as
        // the inspector would set it.
        Set(unitAnimation, "m_DiedParticlePrefab", ((GameObject)Resources.Load("Effect/DiedParticle")).transform);
        var unitAudio = new GameObject("UnitAudio", typeof(AudioSource));
        unitAudio.transform.SetParent(unit.transform, false);
        unit.GetComponent<UnitAudioCtrl>().unitAudioObj = unitAudio;
        // The unit starts inactive; ResultPanel's Menu button also makes it inactive again.
        unit.SetActive(false);
        ctrl.curUnit = unit.GetComponent<UnitMovement>();
        ctrl.curUnitAnimation = unitAnimation;

        // Only the start panel's root starts shown; every panel built below starts hidden.
        var start = ctrl.startPanel = Panel<StartPanel>("StartPanel", c, true);
        start.buttonStart = Btn("StartButton", start.rootRect, "Start");
        start.buttonInfo = Btn("InfoButton", start.rootRect, "Info");
        start.buttonJoinUs = Btn("JoinUsButton", start.rootRect, "Join us");
        start.gameItemRoot = Ui("GameItemRoot", start.rootRect).transform;

        var level = ctrl.levelPanel = Panel<LevelPanel>("LevelPanel", c, false);
        level.buttonMain = Btn("LevelMenuButton", level.rootRect, "Menu");
        level.buttonMore = Btn("MoreButton", level.rootRect, "More games");
        level.gridTsf = Ui("Grid", level.rootRect, typeof(GridLayoutGroup)).transform;

        var play = ctrl.playPanel = Panel<PlayPanel>("PlayPanel", c, false);
        play.levelText = Label("LevelText", play.rootRect);
        play.timeBar = Img("TimeBar", play.rootRect);
        // The Filled type makes the image's fill amount decide how much of the bar is drawn.
        play.timeBar.type = Image.Type.Filled;
        play.tipCountText = Label("TipCount", play.rootRect);
        play.buttonTip = Btn("TipButton", play.rootRect, "Tip");
        play.buttonMain = Btn("PlayMenuButton", play.rootRect, "Menu");
        play.buttonReplay = Btn("ReplayButton", play.rootRect, "Replay");
        play.buttonAudio = Ui("AudioButton", play.rootRect, typeof(Button)).GetComponent<Button>();
        play.buttonAudioImage = play.buttonAudio.gameObject.AddComponent<Image>();
        // Sprites without a texture, told apart only by their names.
        play.spriteAudioOpen = new Sprite { name = "SoundOn" };
        play.spriteAudioClose = new Sprite { name = "SoundOff" };
        // Both direction buttons call Stop on release, so letting go of either one zeroes the
        // horizontal speed.
        MoveButton("LeftButton", play.rootRect, ctrl.curUnit.MoveLeft, ctrl.curUnit.Stop);
        MoveButton("RightButton", play.rootRect, ctrl.curUnit.MoveRight, ctrl.curUnit.Stop);
        // Jump is bound to a ButtonDown, not to the ButtonPress used by the move buttons.
        var jump = Btn("JumpButton", play.rootRect, "Jump").gameObject.AddComponent<ButtonDown>();
        jump.onButtonDown = new VoidEvent();
        // The listener is bound to this scene's unit right now, unlike the level's win trigger,
        // which looks up GameCtrl.Instance only when it fires.
        jump.onButtonDown.AddListener(ctrl.curUnit.Jump);

        var result = ctrl.resultPanel = Panel<ResultPanel>("ResultPanel", c, false);
        result.resultText = Label("ResultText", result.rootRect);
        // Three stars; ResultPanel.ShowResult activates as many of them as the level's star count,
        // starting from the first.
        result.stars = new GameObject[3];
        for (int i = 0; i < 3; i++) result.stars[i] = Img("Star" + (i + 1), result.rootRect).gameObject;
        result.buttonNext = Btn("NextButton", result.rootRect, "Next");
        result.buttonReplay = Btn("ResultReplayButton", result.rootRect, "Replay");
        result.buttonMain = Btn("ResultMenuButton", result.rootRect, "Menu");

        var shop = ctrl.shopPanel = Panel<ShopPanel>("ShopPanel", c, false);
        shop.countText = Label("ShopCount", shop.rootRect);
        shop.buttonBuy = Btn("BuyButton", shop.rootRect, "Watch a video");
        shop.closeBtn = Btn("ShopClose", shop.rootRect, "Close");

        var info = ctrl.infoPanel = Panel<InfoPanel>("InfoPanel", c, false);
        info.ideaText = Label("IdeaText", info.rootRect);
        info.buttonReset = Btn("ResetButton", info.rootRect, "Delete save");
        info.buttonQQ = Btn("QQButton", info.rootRect, "QQ");
        info.closeBtn = Btn("InfoClose", info.rootRect, "Close");

        var tip = ctrl.tipPanel = Panel<TipPanel>("TipPanel", c, false);
        tip.tipText = Label("TipText", tip.rootRect);
        tip.closeBtn = Btn("TipClose", tip.rootRect, "Close");

        var join = ctrl.joinUsPanel = Panel<JoinUsPanel>("JoinUsPanel", c, false);
        join.buttonQQ = Btn("JoinQQButton", join.rootRect, "Join QQ");
        join.closeBtn = Btn("JoinUsClose", join.rootRect, "Close");

        var camera = new GameObject("GameCamera", typeof(Camera));
        // z = -10 keeps the camera behind the z = 0 plane that At uses for every world object.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<GameCamera>().curCamera = camera.GetComponent<Camera>();

        var shot = new GameObject("ScreenShot").AddComponent<ScreenShot>();
        shot.prefix = "shot_";
        shot.channelType = channel;
        new GameObject("Test").AddComponent<Test>();
        // Only the HYKB channel gets this trigger, matching Main's choice of Launch as the first
        // scene.
        if (channel == EChannelType.HYKB) new GameObject("HYKBManagerTrigger").AddComponent<HYKBManagerTrigger>();
    }

    /// <summary>A held button: moves while pressed, stops on release.</summary>
    static void MoveButton(string name, Transform parent, UnityEngine.Events.UnityAction move, UnityEngine.Events.UnityAction stop)
    {
        // The label is the name without "Button", so "LeftButton" shows "Left".
        var press = Btn(name, parent, name.Replace("Button", "")).gameObject.AddComponent<ButtonPress>();
        var onPress = new VoidEvent();
        onPress.AddListener(move);
        var onExit = new VoidEvent();
        onExit.AddListener(stop);
        // The two events are private fields of ButtonPress, so Set writes them by reflection, and
        // the field names must match exactly.
        Set(press, "m_voidEvent", onPress);
        Set(press, "m_ExitEvent", onExit);
    }
    #endregion

    #region prefabs
    static GameObject LevelItemPrefab()
    {
        var item = Ui("LevelItem", null, typeof(Button)).AddComponent<LevelItem>();
        item.button = item.GetComponent<Button>();
        item.levelText = Label("LevelNumber", item.transform);
        item.starRoot = Ui("Stars", item.transform).transform;
        item.stars = new GameObject[3];
        for (int i = 0; i < 3; i++) item.stars[i] = Img("Star" + (i + 1), item.starRoot).gameObject;
        item.lockObj = Label("Lock", item.transform, "Locked").gameObject;
        return item.gameObject;
    }

    /// <summary>One plain level: start point, target, ground, and at the target a trigger that wins the level.</summary>
    static GameObject LevelPrefab(int id)
    {
        // Start (-4, 0) and target (4, 0.5) stand 8 units apart over one ground box. The box is 40
        // by 1 and centred at (0, -1), so it spans x from -20 to 20 and its top is at y -0.5.
        var level = new GameObject("Level_" + id).AddComponent<GameLevel>();
        level.posTsf = At("StartPos", level.transform, -4, 0).transform;
        var ground = At("Ground", level.transform, 0, -1).AddComponent<BoxCollider2D>();
        ground.size = new Vector2(40, 1);
        var target = At("Target", level.transform, 4, 0.5f);
        level.posTarget = target.transform;
        var trigger = target.AddComponent<TriggerCollision>();
        target.GetComponent<BoxCollider2D>().isTrigger = true;
        target.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        trigger.m_voidEvent = new VoidEvent();
        // GameCtrl.Instance is read when the trigger fires, not when the prefab is built, so the
        // level works with whichever GameCtrl exists at that moment.
        trigger.m_voidEvent.AddListener(() => GameCtrl.Instance.GameOver(true));
        return level.gameObject;
    }

    static GameObject MessageBoxPrefab()
    {
        var box = Ui("MessageBoxUI", null).AddComponent<MessageBoxUI>();
        box.rootRect = (RectTransform)box.transform;
        box.contentText = Label("Content", box.transform);
        // The button is built with an empty label, which the next lines fill through okText; the
        // cancel text stays "Cancel".
        box.okButton = Btn("OKButton", box.transform, "");
        box.okText = box.okButton.GetComponent<Text>();
        box.okText.text = "OK";
        box.cancelButton = Btn("CancelButton", box.transform, "Cancel");
        box.cancelText = box.cancelButton.GetComponent<Text>();
        return box.gameObject;
    }

    static GameObject MessageTipPrefab()
    {
        var tip = Ui("MessageTipUI", null).AddComponent<MessageTipUI>();
        tip.rootRect = (RectTransform)tip.transform;
        tip.bgImage = tip.gameObject.AddComponent<Image>();
        tip.content = Label("TipContent", tip.transform);
        tip.tweenPos = tip.gameObject.AddComponent<uTweenPosition>();
        // The tip tweens from 100 units below its place up to its place.
        tip.tweenPos.from = new Vector3(0, -100, 0);
        tip.tweenPos.to = new Vector3(0, 0, 0);
        return tip.gameObject;
    }

    static GameObject AdsPanelPrefab()
    {
        var ads = Ui("AdsPanel", null).AddComponent<AdsPanel>();
        ads.rootRect = (RectTransform)ads.transform;
        // Reads the UIManager singleton's ads data when the prefab is loaded, so a UIManager
        // instance must exist before this prefab is loaded.
        ads.data = Singleton<UIManager>.Instance.adsDataArray;
        ads.background = Img("AdsImage", ads.transform).gameObject.AddComponent<BackgroundFitter>();
        ads.leftButton = Btn("AdsPrevious", ads.transform, "<");
        ads.rightButton = Btn("AdsNext", ads.transform, ">");
        ads.freePlayButton = Ui("FreePlayButton", ads.transform, typeof(Button)).GetComponent<Button>();
        // The free-play text is a child label because the button object itself has no Text.
        ads.freeButtonText = Label("FreePlayText", ads.freePlayButton.transform);
        ads.closeBtn = Btn("AdsClose", ads.transform, "Close");
        return ads.gameObject;
    }

    static GameObject GameItemPrefab()
    {
        var item = Ui("SelviLinGameItem", null, typeof(Button)).AddComponent<SelviLinGameItem>();
        item.btn = item.GetComponent<Button>();
        item.icon = Img("Icon", item.transform);
        // name here is SelviLinGameItem's own Text field, since a Text could not be assigned to
        // the object's name string.
        item.name = Label("GameName", item.transform);
        item.introduce = Label("Introduce", item.transform);
        item.adText = Label("AdText", item.transform);
        return item.gameObject;
    }
    #endregion
}
