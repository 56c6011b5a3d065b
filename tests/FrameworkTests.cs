// In-process tests of the framework rules: triggers, acts, tweens, animation, pools, QuickList, layout, editor flag.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FrameworkTests
{
    /// <summary>
    /// Listeners attached by On append one entry per firing, in firing order.
    /// </summary>
    readonly List<string> log = new List<string>();

    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from an empty world. The
    /// assembly attribute keeps tests from running at the same time on that shared world.
    /// </summary>
    public FrameworkTests() { World.Reset(); }

    /// <summary>
    /// Creates one GameObject with the extra types first and T last, and returns its T component.
    /// </summary>
    static T Add<T>(string name, params Type[] more) => new GameObject(name, more.Append(typeof(T)).ToArray()).GetComponent<T>();

    /// <summary>
    /// Marker object used only for its world position, as in At(-3, -2) for idlePos.
    /// </summary>
    static Transform At(float x, float y) { var t = new GameObject("Pos").transform; t.position = new Vector3(x, y, 0); return t; }

    /// <summary>
    /// Wires the trigger's void event to the log. Each entry is the object name, a slash, then the
    /// type name without its first seven characters: TriggerCollisionLeft on Gate logs
    /// "Gate/CollisionLeft".
    /// </summary>
    T On<T>(GameObject go) where T : TriggerBase
    {
        T t = go.AddComponent<T>();
        t.m_voidEvent = new VoidEvent();
        t.m_voidEvent.AddListener(() => log.Add(go.name + "/" + typeof(T).Name.Substring(7)));
        return t;
    }

    /// <summary>
    /// Puts a TriggerCondition for t on t's own object, so it can go into another trigger's
    /// conditionList.
    /// </summary>
    static BaseCondition Cond(TriggerBase t)
    {
        var c = t.gameObject.AddComponent<TriggerCondition>();
        c.trigger = t;
        return c;
    }

    /// <summary>
    /// Play records Time.time and finishes at once, so container timing in these tests comes only
    /// from the delays set with SetDely.
    /// </summary>
    class Probe : Act
    {
        public readonly List<float> plays = new List<float>();
        public Probe(float delay) { SetDely(delay); }
        public override void Play() { base.Play(); plays.Add(Time.time); Finish(); }
    }

    /// <summary>
    /// Looks the act type up by name in the assembly that defines Act and calls the constructor
    /// matching args. An unknown name makes GetType return null, and CreateInstance then throws.
    /// </summary>
    static Act UIAct(string type, params object[] args) => (Act)Activator.CreateInstance(typeof(Act).Assembly.GetType(type), args);

    [Fact]
    public void Collision_EnterFromLeftAndExitThroughPhysics()
    {
        Host.Build(() =>
        {
            var gate = new GameObject("Gate", typeof(BoxCollider2D));
            gate.GetComponent<BoxCollider2D>().isTrigger = true;
            // Four triggers share the gate, so the log shows which of the enter, exit and side
            // variants fire.
            On<TriggerCollision>(gate); On<TriggerCollisionExit>(gate); On<TriggerCollisionLeft>(gate); On<TriggerCollisionRight>(gate);
            var body = Add<Rigidbody2D>("Unit", typeof(BoxCollider2D));
            // The body starts at x = -3, moves 6 units per second with no gravity, and reaches x =
            // 0 at 0.5 s and x = 3 at 1 s.
            body.transform.position = new Vector3(-3, 0, 0);
            body.gravityScale = 0;
            body.velocity = new Vector2(6, 0);
        });
        // By 0.5 s it overlaps the gate from the left: Collision and CollisionLeft fire,
        // CollisionRight does not.
        Host.RunFor(0.5f);
        Assert.Equal(new[] { "Gate/Collision", "Gate/CollisionLeft" }, log);
        // By 1 s it has passed through, so only the exit is added.
        Host.RunFor(0.5f);
        Assert.Equal(new[] { "Gate/Collision", "Gate/CollisionLeft", "Gate/CollisionExit" }, log);
    }

    [Fact]
    public void Tap_FiresWithOwnTransformUpToMaxCountUntilReset()
    {
        TriggerOnMouseDown t = null;
        var got = new List<Transform>();
        var flags = new List<bool>();
        Host.Build(() =>
        {
            t = On<TriggerOnMouseDown>(new GameObject("Switch"));
            // At most two firings, so the third tap below is ignored.
            t.triggerMaxCount = 2;
            // Every firing also sends the trigger's own transform and true to these two events.
            t.m_transformEvent = new TransformEvent(); t.m_transformEvent.AddListener(got.Add);
            t.m_booEvent = new BoolEvent(); t.m_booEvent.AddListener(flags.Add);
        });
        // One frame runs before any input is sent.
        Host.Step();
        for (int i = 0; i < 3; i++) Host.Command("tap Switch");
        Assert.Equal(2, log.Count);
        Assert.Equal(new[] { t.transform, t.transform }, got);
        Assert.Equal(new[] { true, true }, flags);
        // ResetTrigger clears the fired flag and the firing count, so one more tap fires and the
        // log reaches three.
        t.ResetTrigger();
        Assert.False(t.trigger);
        Host.Command("tap Switch");
        Assert.Equal(3, log.Count);
    }

    [Fact]
    public void TimerEnableDisable_FireAfterTheirDelay()
    {
        GameObject d = null;
        Host.Build(() =>
        {
            // All three wait 0.5 s. The timer and enable delays run from the start; the disable
            // delay runs from the moment D is deactivated.
            On<TriggerTimer>(new GameObject("T")).delayTime = 0.5f;
            On<TriggerOnEnable>(new GameObject("E")).delayTime = 0.5f;
            On<TriggerOnDisable>(d = new GameObject("D")).delayTime = 0.5f;
        });
        Host.RunFor(0.4f);
        Assert.Empty(log);
        // Disabling at 0.4 s puts D's firing near 0.9 s.
        d.SetActive(false);
        Host.RunFor(0.3f);
        // At 0.7 s the timer and enable triggers have fired; sorting leaves their relative order
        // unchecked.
        Assert.Equal(new[] { "E/OnEnable", "T/Timer" }, log.OrderBy(s => s));
        Host.RunFor(0.3f);
        // At 1.0 s the disable trigger has fired after both.
        Assert.Equal("D/OnDisable", log.Last());
    }

    [Fact]
    public void Light_RedYellowGreenThenFiresOnce()
    {
        TriggerLight l = null;
        Host.Build(() =>
        {
            l = On<TriggerLight>(new GameObject("Light"));
            // Each phase lasts 1 s: red from 0 to 1, yellow from 1 to 2, green from 2.
            l.redTime = l.yellowTime = l.greenTime = 1;
            l.redSprite = Add<SpriteRenderer>("R"); l.yellowSprite = Add<SpriteRenderer>("Y"); l.greenSprite = Add<SpriteRenderer>("G");
        });
        Host.RunFor(0.5f);
        Assert.Equal(Color.red, l.redSprite.color);
        // An unlit lamp takes its own dim colour, here (0.5, 0.5, 0) for yellow while red is lit.
        Assert.Equal(new Color(0.5f, 0.5f, 0), l.yellowSprite.color);
        Host.RunFor(1);
        Assert.Equal(Color.yellow, l.yellowSprite.color);
        Assert.Equal(new Color(0.5f, 0, 0), l.redSprite.color);
        Host.RunFor(1);
        Assert.Equal(Color.green, l.greenSprite.color);
        // At 2.5 s green is lit and nothing has fired yet.
        Assert.Empty(log);
        // By 4.5 s the trigger has fired exactly once.
        Host.RunFor(2);
        Assert.Equal(new[] { "Light/Light" }, log);
    }

    /// <summary>
    /// C lists A and B as conditions, and A and B are tapped before C. AND needs both, OR needs
    /// either, and NOT lets C fire with neither met but blocks it once A has fired.
    /// </summary>
    [Theory]
    [InlineData(EContitionType.AND, true, false, false)]
    [InlineData(EContitionType.AND, true, true, true)]
    [InlineData(EContitionType.OR, false, false, false)]
    [InlineData(EContitionType.OR, false, true, true)]
    [InlineData(EContitionType.NOT, false, false, true)]
    [InlineData(EContitionType.NOT, true, false, false)]
    public void Conditions_ChainTriggers(EContitionType type, bool fireA, bool fireB, bool fires)
    {
        Host.Build(() =>
        {
            var c = On<TriggerOnMouseDown>(new GameObject("C"));
            c.conditionType = type;
            c.conditionList = new List<BaseCondition> { Cond(On<TriggerOnMouseDown>(new GameObject("A"))), Cond(On<TriggerOnMouseDown>(new GameObject("B"))) };
        });
        Host.Step();
        if (fireA) Host.Command("tap A");
        if (fireB) Host.Command("tap B");
        Host.Command("tap C");
        Assert.Equal(fires, log.Contains("C/OnMouseDown"));
    }

    [Fact]
    public void Serial_PlaysEachChildOnceInTurnAfterItsDelayAndFinishesOnce()
    {
        // Both children wait 0.5 s, but b's delay starts only once a has finished, so a plays near
        // 0.5 s and b near 1.0 s.
        Probe a = new Probe(0.5f), b = new Probe(0.5f);
        var serial = new ActSerial();
        serial.AddChildAct(new List<Act> { a, b });
        var done = new List<float>();
        serial.SetFinishCallBack(x => done.Add(Time.time));
        serial.BeginPlay();
        // Nothing plays before the first delay ends.
        Host.RunFor(0.4f);
        Assert.Empty(a.plays);
        Host.RunFor(1.6f);
        Assert.InRange(Assert.Single(a.plays), 0.5f, 0.55f);
        Assert.InRange(Assert.Single(b.plays), 1f, 1.05f);
        // The finish callback runs once, at b's play time: the serial finishes as its last child
        // does.
        Assert.Equal(b.plays, done);
    }

    [Fact]
    public void Parallel_FinishesWhenAllChildrenHaveEachTimeItPlays()
    {
        var par = new ActParallel();
        // Delays of 0.2 and 0.6 s start together, so the parallel finishes with the longer one,
        // near 0.6 s.
        par.AddChildAct(new List<Act> { new Probe(0.2f), new Probe(0.6f) });
        var done = new List<float>();
        par.SetFinishCallBack(x => done.Add(Time.time));
        par.BeginPlay();
        Host.RunFor(0.5f);
        Assert.Empty(done);
        Host.RunFor(1);
        Assert.InRange(Assert.Single(done), 0.6f, 0.65f);
        // A second BeginPlay after finishing runs the children again and gives a second finish.
        par.BeginPlay();
        Host.RunFor(1);
        Assert.Equal(2, done.Count);
    }

    [Fact]
    public void StopCancelsEachPendingPlay_EmptySerialFinishesEachTime()
    {
        var a = new Probe(0.5f);
        // Stop right after BeginPlay cancels the pending delayed play each time, so a never plays.
        for (int i = 0; i < 2; i++) { a.BeginPlay(); a.Stop(); }
        var serial = new ActSerial();
        int done = 0;
        serial.SetFinishCallBack(x => done++);
        // A serial with no children finishes on every BeginPlay and is left not playing.
        serial.BeginPlay();
        Host.RunFor(1);
        serial.BeginPlay();
        Host.RunFor(0.1f);
        Assert.Empty(a.plays);
        Assert.Equal(2, done);
        Assert.False(serial.m_playing);
    }

    [Fact]
    public void UIActs_TweenColorPositionScaleThenFinish()
    {
        Image img = null;
        Host.Build(() => img = Add<Image>("Panel"));
        // All three tweens last 0.5 s and run in parallel.
        var par = new ActParallel();
        par.AddChildAct(new List<Act>
        {
            UIAct("UIActColor", img.rectTransform, Color.white, Color.red, 0.5f),
            UIAct("UIActPosition", img.rectTransform, Vector3.zero, new Vector3(100, 50, 0), 0.5f),
            UIAct("UIActScale", img.rectTransform, 0f, 2f, 0.5f)
        });
        int done = 0;
        par.SetFinishCallBack(x => done++);
        par.BeginPlay();
        Host.RunFor(0.3f);
        Assert.Equal(0, done);
        // At 0.3 s the panel is partway along its 100-unit path: 0.3 / 0.5 of 100 is 60, and the
        // range lets the move trail that.
        Assert.InRange(img.transform.localPosition.x, 40, 60);
        Host.RunFor(0.4f);
        // By 0.7 s each child has ended on its exact end value and the parallel has finished once.
        Assert.Equal(1, done);
        Assert.Equal(Color.red, img.color);
        Assert.Equal(new Vector3(100, 50, 0), img.transform.localPosition);
        // The float scale tween sets all three axes, so 2 gives (2, 2, 2).
        Assert.Equal(Vector3.one * 2, img.transform.localScale);
    }

    /// <summary>
    /// Moves a separate Box from the origin to (4, 0, 0) in 1 s and back in 1 s; loop and
    /// playOnStart come from the caller.
    /// </summary>
    EventTweenPosition Mover(bool loop, bool playOnStart)
    {
        EventTweenPosition e = null;
        Host.Build(() =>
        {
            e = Add<EventTweenPosition>("Mover");
            e.targetObject = new GameObject("Box");
            e.endPos = new Vector3(4, 0, 0);
            e.forwardTime = e.backwardTime = 1;
            e.loop = loop; e.playOnStart = playOnStart;
        });
        return e;
    }

    [Fact]
    public void TweenPosition_PlaysOnStartForwardBackAndLoops()
    {
        Transform box = Mover(true, true).targetObject.transform;
        // At 0.5 s the forward leg is half done, so x is about half of 4.
        Host.RunFor(0.5f);
        Assert.InRange(box.localPosition.x, 1.7f, 2.3f);
        // At 1.25 s the box is 0.25 s into the way back: 4 - 1 = 3.
        Host.RunFor(0.75f);
        Assert.InRange(box.localPosition.x, 2.7f, 3.3f);
        // The back leg ended at 2 s, so at 2.25 s the loop is 0.25 s into a new forward leg, at
        // about 1.
        Host.RunFor(1);
        Assert.InRange(box.localPosition.x, 0.7f, 1.3f);
    }

    [Fact]
    public void KeyP_PlaysForwardThenBackAndStopsWithoutLoop()
    {
        Transform box = Mover(false, false).targetObject.transform;
        // Without playOnStart the box stays at the origin until key P is sent.
        Host.RunFor(0.5f);
        Assert.Equal(0, box.localPosition.x);
        Host.Command("key P");
        Host.RunFor(0.5f);
        Assert.InRange(box.localPosition.x, 1.7f, 2.3f);
        // Three more seconds cover the 1 s back leg, and with loop off the box then rests at the
        // origin.
        Host.RunFor(3);
        Assert.Equal(Vector3.zero, box.localPosition);
    }

    [Fact]
    public void UnitAnimation_FollowsMovementAndGameResult()
    {
        UnitMovement unit = null; Animator ani = null; GameCtrl ctrl = null;
        Host.Build(() =>
        {
            ctrl = Add<GameCtrl>("GameCtrl");
            // The controller stays disabled; its private gameResult field is set directly below.
            ctrl.enabled = false;
            unit = Add<UnitMovement>("Unit");
            unit.GetComponent<Rigidbody2D>().gravityScale = 0;
            ani = Add<UnitAnimation>("UnitAnimation").GetComponent<Animator>();
            ani.transform.SetParent(unit.transform);
        });
        unit.CanControl = true;
        unit.MoveRight();
        Host.Step(2);
        // Walking right sets Moving and leaves Jumping off, and AttackID stays 0 while gameResult
        // is false.
        Assert.True(ani.GetBool("Moving"));
        Assert.False(ani.GetBool("Jumping"));
        Assert.Equal(0, ani.GetFloat("AttackID"));
        unit.Jump();
        // gameResult is private, so it is written through reflection.
        typeof(GameCtrl).GetField("gameResult", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(ctrl, true);
        Host.Step();
        Assert.True(ani.GetBool("Jumping"));
        // In the first frame after the jump, SpeedY equals jumpSpeed, and AttackID becomes 1 now
        // that gameResult is true.
        Assert.Equal(unit.jumpSpeed, ani.GetFloat("SpeedY"));
        Assert.Equal(1, ani.GetFloat("AttackID"));
        unit.Success();
        Host.Step();
        // Success stops the walking animation.
        Assert.False(ani.GetBool("Moving"));
    }

    /// <summary>
    /// Down puts the figure at downPos (y = -3) with AttackID 1; every other state uses idlePos (y
    /// = -2). Moving is true only for Move, and Jumping only for Jump.
    /// </summary>
    [Theory]
    [InlineData(EUIAnimationState.Idle, -2, 0, false, false)]
    [InlineData(EUIAnimationState.Down, -3, 1, false, false)]
    [InlineData(EUIAnimationState.Move, -2, 0, true, false)]
    [InlineData(EUIAnimationState.Jump, -2, 0, false, true)]
    public void UIAnimation_StateSetsPositionAndParameters(EUIAnimationState state, float y, float attack, bool moving, bool jumping)
    {
        UIAnimation fig = null;
        Host.Build(() =>
        {
            fig = Add<UIAnimation>("Figure", typeof(Animator));
            fig.idlePos = At(-3, -2); fig.downPos = At(-3, -3);
            fig.animationState = state;
        });
        var ani = fig.GetComponent<Animator>();
        // Each parameter starts at the opposite of its expected value, so a pass proves the
        // component wrote it.
        ani.SetFloat("AttackID", 1 - attack); ani.SetBool("Moving", !moving); ani.SetBool("Jumping", !jumping);
        Host.Step();
        Assert.Equal(new Vector3(-3, y, 0), fig.transform.position);
        Assert.Equal(attack, ani.GetFloat("AttackID"));
        Assert.Equal(moving, ani.GetBool("Moving"));
        Assert.Equal(jumping, ani.GetBool("Jumping"));
    }

    [Fact]
    public void Pools_ByNameRecycleUpToSizeGetAndRelease()
    {
        var pm = PoolManager.Instance;
        // With no object named PoolManager in the scene, Init builds no controllers.
        pm.Init();
        Assert.Null(pm.EffectControler);
        var root = new GameObject("PoolManager");
        // Once the root exists, Init builds the effect and model controllers under it.
        pm.Init();
        var pool = pm.EffectControler.GetPool("Spark");
        // Pools are keyed by name within a controller; the same name in another controller is a
        // different pool.
        Assert.Same(pool, pm.EffectControler.GetPool("Spark"));
        Assert.NotSame(pool, pm.ModelControler.GetPool("Spark"));
        pool.Size = 2;
        GameObject[] objs = { new GameObject("a"), new GameObject("b"), new GameObject("c") };
        // With Size 2, the third recycled object is destroyed instead of kept.
        foreach (var o in objs) pool.Recycle(o);
        // Destroy takes effect after the frame, so the null checks need a step.
        Host.Step();
        Assert.True(objs[2] == null);
        Assert.False(objs[1].activeSelf);
        // Kept objects are made inactive and parented to a holder under the object named Effect,
        // which sits under the root.
        Assert.Equal("Effect", objs[1].transform.parent.parent.name);
        Assert.Same(root.transform, objs[1].transform.parent.parent.parent);
        // Get hands back the earliest recycled object first and reactivates it.
        Assert.Same(objs[0], pool.Get());
        Assert.True(objs[0].activeSelf);
        // Release destroys the pooled objects and the controllers, leaving the root with no
        // children.
        pm.Release();
        Host.Step();
        Assert.True(objs[1] == null);
        Assert.Null(pm.EffectControler);
        Assert.Equal(0, root.transform.childCount);
    }

    [Fact]
    public void QuickList_AddGrowRemoveClearReleaseToArray()
    {
        var q = new QuickList<int>();
        // Nine items already make the buffer 32 long, more than Count.
        for (int i = 0; i < 9; i++) q.Add(i);
        Assert.Equal(32, q.buffer.Length);
        // The list is now 0 to 8 followed by 3. Remove takes the first 3, RemoveAt(0) takes the 0,
        // and RemoveAt(Count) is out of range and changes nothing.
        q.Add(3);
        q.Remove(3);
        q.RemoveAt(0);
        q.RemoveAt(q.Count);
        // ToArray returns only the first Count items.
        Assert.Equal(new[] { 1, 2, 4, 5, 6, 7, 8, 3 }, q.ToArray());
        q.Release();
        // An empty list gives null from ToArray, both after Release and after Clear below, yet Add
        // still works after Release.
        Assert.Null(q.ToArray());
        q.Add(7);
        Assert.Equal(new[] { 7 }, q.ToArray());
        q.Clear();
        Assert.Null(q.ToArray());
    }

    [Fact]
    public void GameCamera_BordersFromOrthographicCamera()
    {
        GameCamera gc = null;
        Host.Build(() => { gc = Add<GameCamera>("GameCamera"); gc.curCamera = Add<Camera>("Camera"); });
        Host.Step();
        // Half width is size times aspect: 5 × 1334 / 750 ≈ 8.893, and the half height is the
        // size, 5.
        float half = 5f * 1334 / 750;
        Assert.Equal(-half, gc.BorderLeftX(), 3);
        Assert.Equal(half, gc.BorderRightX(), 3);
        Assert.Equal(5, gc.BorderTopY(), 3);
        Assert.Equal(-5, gc.BorderBottomY(), 3);
        // Borders are read from the camera's current position on each call, so moving it to x = 2
        // shifts the left border to about -6.893 without a frame.
        gc.curCamera.transform.position = new Vector3(2, 0, 0);
        Assert.Equal(2 - half, gc.BorderLeftX(), 3);
    }

    /// <summary>
    /// The sprite is scaled to cover the 1334 × 750 canvas. A 2000 × 1000 sprite is wider than the
    /// canvas, so height 750 sets the scale to 0.75, giving width 1500 and pivot y 0.5. A 1000 ×
    /// 1000 sprite is narrower, so width 1334 sets the scale, the height of 1334 overflows, and
    /// pivot y becomes 1.
    /// </summary>
    [Theory]
    [InlineData(2000, 1000, 0.5f, 1500, 750)]
    [InlineData(1000, 1000, 1, 1334, 1334)]
    public void BackgroundFitter_FitsSpriteToCanvas(float w, float h, float pivotY, float fitW, float fitH)
    {
        Image img = null;
        Host.Build(() =>
        {
            var ui = Add<UIManager>("UIRootCanvas", typeof(RectTransform), typeof(CanvasScaler));
            ui.canvasScaler = ui.GetComponent<CanvasScaler>();
            ((RectTransform)ui.transform).sizeDelta = new Vector2(1334, 750);
            img = Add<Image>("BG", typeof(BackgroundFitter));
            img.transform.SetParent(ui.transform);
            img.sprite = new Sprite { rect = new Rect(0, 0, w, h) };
        });
        Host.Step();
        Assert.Equal(new Vector2(fitW, fitH), img.rectTransform.sizeDelta);
        Assert.Equal(pivotY, img.rectTransform.pivot.y);
    }

    [Fact]
    public void UICanvasScaler_WideLandscapeMatchesHeight()
    {
        CanvasScaler cs = null;
        Host.Build(() => cs = Add<UICanvasScaler>("Canvas").GetComponent<CanvasScaler>());
        Host.Step();
        Assert.Equal(1, cs.matchWidthOrHeight);
    }

    [Fact]
    public void ImageShadow_FollowsImageAndGoesWithIt()
    {
        GameObject icon = null;
        Host.Build(() =>
        {
            icon = Add<UGuiImageShadow>("Icon").gameObject;
            icon.transform.SetParent(new GameObject("Panel", typeof(RectTransform)).transform);
        });
        // After one frame the shadow exists as a sibling at index 0, so it is drawn before the
        // icon.
        Host.Step();
        var shadow = GameObject.Find("Icon_shadow");
        Assert.Same(icon.transform.parent, shadow.transform.parent);
        Assert.Equal(0, shadow.transform.GetSiblingIndex());
        Assert.Equal(0.3f, shadow.GetComponent<Image>().color.a, 3);
        icon.transform.position = new Vector3(10, 20, 0);
        Host.Step();
        // The shadow keeps a (3, 3, 0) offset from the icon's new position.
        Assert.Equal(new Vector3(13, 23, 0), shadow.transform.position);
        GameObject.Destroy(icon);
        // Two frames after the icon is destroyed, the shadow is gone too.
        Host.Step(2);
        Assert.True(shadow == null);
    }

    [Fact]
    public void CuruePanel_BarsFromValuesAndKeyURefreshes()
    {
        Transform grid = null;
        Host.Build(() =>
        {
            var item = Add<CurueItem>("Item", typeof(RectTransform));
            item.barImage = Add<Image>("Bar"); item.indexText = Add<Text>("Index");
            item.barImage.transform.SetParent(item.transform); item.indexText.transform.SetParent(item.transform);
            var panel = Add<CuruePanel>("Curve");
            panel.itemObj = item.gameObject; panel.times = 10;
            grid = (panel.grid = Add<GridLayoutGroup>("Grid")).transform;
            // The grid is scaled by 2, yet each item's own scale is reset to one.
            grid.localScale = new Vector3(2, 2, 1);
        });
        Host.Step();
        float[] Bars() => grid.Cast<Transform>().Select(t => t.GetComponent<CurueItem>().barImage.rectTransform.sizeDelta.y).ToArray();
        // One hundred items are made, and their index labels start at 1.
        Assert.Equal(100, grid.childCount);
        Assert.Equal("100", grid.GetChild(99).GetComponent<CurueItem>().indexText.text);
        Assert.Equal(Vector3.one, grid.GetChild(0).localScale);
        // Bar i is 10·i plus an amount from 10 to 90; after key U that amount falls to the range 0
        // to 10.
        Assert.All(Bars().Select((h, i) => h - 10 * i), d => Assert.InRange(d, 10, 90));
        Host.Command("key U");
        Assert.All(Bars().Select((h, i) => h - 10 * i), d => Assert.InRange(d, 0, 10));
    }

    /// <summary>
    /// The test flag hides both UI objects and shows the unit; without it the reverse holds. The
    /// unit starts in the opposite state, so the result comes from the editor.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ZLevelEditor_TestFlagShowsUnitAloneOrMenus(bool test)
    {
        ZLevelEditor ed = null;
        Host.Build(() =>
        {
            ed = Add<ZLevelEditor>("ZLevelEditor");
            ed.uiRoot = new GameObject("UIRoot"); ed.uiBG = new GameObject("UIBG"); ed.unit = new GameObject("Unit");
            ed.unit.SetActive(!test);
            ed.test = test;
        });
        Host.Step();
        Assert.Equal(!test, ed.uiRoot.activeSelf);
        Assert.Equal(!test, ed.uiBG.activeSelf);
        Assert.Equal(test, ed.unit.activeSelf);
    }
}
