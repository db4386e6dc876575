/*
 * Tests the lesson map: lines of lessons bound to farm areas, the signs placed for them, and how
 * signs, camera flights, action lists and saved progress follow a line's schedule. The constructor
 * builds a shared farm scene. Line adds lessons that all use sign id 1 and the one Counted
 * interaction, and Sign and Saved read the results. Tests let frames pass so the manager can place
 * signs before asserting.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Tools.Script.Helper;
using UnityEngine;
using Xunit;

public class LessonTests : EngineTest
{
    SceneManager scene;
    LessonLineManager manager;
    UILayerMananger ui;
    Camera uiCam;
    GameObject signs;
    InterActionBase act;

    /// <summary>
    /// Counts Init calls so a test can prove a double click starts the interaction only once.
    /// </summary>
    class Counted : InterActionBase
    {
        public int inits;
        public override void Init(params object[] param) { inits++; base.Init(param); }
    }

    // The farm scene: account, cameras, five UI layers, managers, a sign prefab (id 1) and one interaction.
    public LessonTests()
    {
        ChangeScene.ChangeProcess = 0;
        OSPNative.Init("Kaleeto", "Kaleeto");
        Add<UserAccount>("Account");
        Add<Camera>("Main").tag = "MainCamera";
        uiCam = Add<Camera>("UICam");
        uiCam.orthographic = true;
        ui = Add<UILayerMananger>("UI");
        // Five layers with indices 0 to 4; the tests use layer 3 for the medal and layer 4 as the
        // one a ClickStartLesson closes.
        for (int i = 0; i < 5; i++) ui.layerDatas.Add(Add<UILayerData>("Layer" + i, ui.gameObject));
        GameObject farm = Obj("Farm");
        scene = farm.AddComponent<SceneManager>();
        UIDecorationManager decorations = farm.AddComponent<UIDecorationManager>();
        decorations.UIParent = signs = Obj("Signs");
        UIBillBoard sign = Add<UIBillBoard>("Sign");
        sign.Mark = Obj("Mark", sign.gameObject);
        // The sign is a prefab: it is kept inactive and listed under id 1, the DecorationId every
        // Line lesson gets.
        sign.gameObject.SetActive(false);
        decorations.DecorationDatas.Add(new DecorationManager.DecorationData { id = 1, decoration = sign });
        scene.decorationManager = decorations;
        scene.cameraPathManager = farm.AddComponent<CameraPathManager>();
        scene.cameraPathManager.UiCamera = uiCam.gameObject.AddComponent<UICamera>();
        scene.UiLayerMananger = ui;
        scene.globleDialog = farm.AddComponent<GlobleDialog>();
        scene.lessonLineManager = manager = farm.AddComponent<LessonLineManager>();
        manager.Creater = farm.AddComponent<SceneCreater>();
        manager.Creater.UI = false;
        manager.Creater.current = new SceneCreater.SceneObject { ResourcePath = new List<string> { "Farm/Ground" } };
        EngineHost.RegisterResource("Farm/Ground", new GameObject("Ground"));
        act = Add<Counted>("Act");
        act.gameObject.SetActive(false);
    }

    FarmArea Area(string name) => Add<FarmArea>(name);

    /// <summary>
    /// Builds a line with one Lesson child per area, named by line name and index (Main0, Main1,
    /// ...). Each lesson is bound to its area, sign id 1, the shared interaction and an empty
    /// Ability list, and the line is registered with the manager.
    /// </summary>
    LessonLine Line(string name, bool active, params FarmArea[] areas)
    {
        LessonLine line = Add<LessonLine>(name);
        line.initActive = active;
        foreach (FarmArea a in areas)
        {
            Lesson l = Add<Lesson>(name + line.lessons.Count, line.gameObject);
            l.LessonArea = a;
            l.DecorationId = 1;
            l.interActionImp = act;
            l.Ability = new List<Account.Ability>();
            line.lessons.Add(l);
        }
        manager.LessonLines.Add(line);
        return line;
    }

    /// <summary>
    /// Searches inactive signs too and picks the one bound to the area's transform; null means no
    /// sign was placed for that area.
    /// </summary>
    UIBillBoard Sign(FarmArea a) => signs.GetComponentsInChildren<UIBillBoard>(true).FirstOrDefault(b => b.bindTransform == a.transform);

    /// <summary>
    /// Reads the account back from the UserAccount pref, which holds what was last saved.
    /// </summary>
    Account Saved() => SeralizeHelper.FromByteString<Account>(PlayerPrefs.GetString("UserAccount"));

    [Fact]
    public void MapShowsFinishedAndCurrentLessonsOfActiveLines()
    {
        FarmArea a0 = Area("A0"), a1 = Area("A1"), a2 = Area("A2"), b0 = Area("B0");
        a0.transform.position = new Vector3(1, 2, 10);
        LessonLine main = Line("Main", true, a0, a1, a2);
        Line("Sub", false, b0);
        Wake();
        // Schedule 1 after waking means lesson 0 is finished and lesson 1 is current; the next
        // frames turn this into signs.
        main.data.schedule = 1;
        Frames(5);
        Assert.True(Sign(a0).Mark.activeSelf);
        Assert.Same(main.lessons[0], a0.lesson);
        Assert.False(Sign(a1).Mark.activeSelf);
        Assert.Same(main.lessons[1], a1.lesson);
        // Lesson 2 lies beyond the current one, so it has neither sign nor lesson; the inactive
        // Sub line shows nothing.
        Assert.Null(Sign(a2));
        Assert.Null(a2.lesson);
        Assert.Null(Sign(b0));
        // The UI camera's projection of the sign must match the main camera's projection of the
        // area to two decimals in x and y.
        Vector3 want = Camera.main.WorldToScreenPoint(a0.transform.position);
        Vector3 got = uiCam.WorldToScreenPoint(Sign(a0).transform.position);
        Assert.Equal(want.x, got.x, 2);
        Assert.Equal(want.y, got.y, 2);
    }

    [Fact]
    public void ForestSignsShowByTheCameraPath()
    {
        ForestArea forest = Add<ForestArea>("Forest");
        ForestEnterArea enter = Add<ForestEnterArea>("Enter");
        CameraPathAnimator path = forest.cameraPathAnimator = enter.cameraPathAnimator = Add<CameraPathAnimator>("Path");
        LessonLine line = Line("Main", true, enter, forest);
        Wake();
        line.data.schedule = 1;
        Frames(5);
        // With schedule 1 the entry is finished and the forest is current, yet only the entry sign
        // shows until the camera path runs.
        Assert.True(Sign(enter).gameObject.activeSelf);
        Assert.False(Sign(forest).gameObject.activeSelf);
        path.Play();
        // Waits a tenth of a second past the path's duration so the path has ended.
        EngineHost.Wait(path.duration + 0.1f);
        Assert.False(Sign(enter).gameObject.activeSelf);
        Assert.True(Sign(forest).gameObject.activeSelf);
    }

    [Fact]
    public void ClickOnSignFliesTheCameraThenStartsTheLesson()
    {
        FarmArea a0 = Area("A0"), a1 = Area("A1");
        a0.cameraPathAnimator = a0.gameObject.AddComponent<CameraPathAnimator>();
        a1.cameraPathAnimator = a1.gameObject.AddComponent<CameraPathAnimator>();
        LessonLine line = Line("Main", true, a0, a1);
        ClickStartLesson button = Add<ClickStartLesson>("Button");
        button.lesson = line.lessons[1];
        Frames(5);
        Sign(a0).SendMessage("OnClick");
        // The second click is ignored: the inits check below proves the interaction's Init runs
        // once.
        Sign(a0).SendMessage("OnClick");
        // One second in, the camera is still flying, UI input is off and the lesson hasn't
        // started; by 2.1 seconds both have changed.
        EngineHost.Wait(1);
        Assert.False(uiCam.GetComponent<UICamera>().enabled);
        Assert.False(line.lessons[0].Actting);
        EngineHost.Wait(1.1f);
        Assert.True(uiCam.GetComponent<UICamera>().enabled);
        Assert.True(line.lessons[0].Actting);
        Assert.True(act.gameObject.activeSelf);
        Assert.Equal(1, ((Counted)act).inits);

        // A button's ClickStartLesson closes layer 4 and flies to its lesson, even one not yet reached.
        button.PlayWithoutEnd();
        Assert.False(ui.layerDatas[4].gameObject.activeSelf);
        EngineHost.Wait(2.1f);
        Assert.Same(line.lessons[1], a1.lesson);
        Assert.True(line.lessons[1].Actting);
    }

    [Fact]
    public void StartAndEndLessonFollowActting()
    {
        Lesson l0 = Line("Main", true, Area("A0")).lessons[0];
        Lesson none = Add<Lesson>("None");
        StartLesson start = Add<StartLesson>("Start");
        EndLesson end = start.gameObject.AddComponent<EndLesson>();
        Frames(5);
        // A lesson that belongs to no line reports null Actting, and starting it leaves it null.
        Assert.Null(none.Actting);
        start.Starter = none;
        start.PlayWithoutEnd();
        Assert.Null(none.Actting);

        start.Starter = end.Starter = l0;
        Assert.False(l0.Actting);
        start.PlayWithoutEnd();
        Assert.True(l0.Actting);
        Assert.True(act.gameObject.activeSelf);
        // Restarting an acting lesson leaves its interaction's state alone, here 2.
        act.state.StateNum = 2;
        start.PlayWithoutEnd();
        Assert.Equal(2, act.state.StateNum);
        // Ending resets the state to 0 and hides the interaction; ending the interaction directly
        // also clears Actting.
        end.PlayWithoutEnd();
        Assert.False(l0.Actting);
        Assert.False(act.gameObject.activeSelf);
        Assert.Equal(0, act.state.StateNum);

        start.PlayWithoutEnd();
        act.End();
        Assert.False(l0.Actting);
    }

    [Fact]
    public void FinishingALessonSavesProgressAbilitiesAndOpensTheSubLine()
    {
        FarmArea a0 = Area("A0"), a1 = Area("A1"), s0 = Area("S0");
        LessonLine main = Line("Main", true, a0, a1), sub = Line("Sub", false, s0);
        Lesson l0 = main.lessons[0];
        l0.Ability.Add(new Account.Ability { type = Account.AbilityType.Memory, value = 2 });
        l0.Ability.Add(new Account.Ability { type = Account.AbilityType.Logical, value = 1 });
        ActionList list = Add<ActionList>("Finish");
        ControlLessonLine progress = Add<ControlLessonLine>("Progress", list.gameObject);
        progress.lessonLine = main;
        progress.CurrentFinish = l0;
        OpenSubLine open = Add<OpenSubLine>("Open", list.gameObject);
        open.openline.Add(sub);
        LessonFinish medal = Add<LessonFinish>("Medal", list.gameObject);
        medal.UiLayer = ui.layerDatas[3];
        medal.UiSprite = Add<UISprite>("Icon");
        medal.IconName = "medal";
        medal.sound = medal.gameObject.AddComponent<PlayEffectSound>();
        EndLesson end = Add<EndLesson>("End", list.gameObject);
        end.Starter = l0;
        // The player runs the list in this order and halts at the medal. After Restart, layer 3 is
        // open and the lesson still acts; the dialog click closes the layer and lets the end
        // action stop the lesson.
        list.actions.AddRange(new FarmActionBase[] { open, progress, medal, end });
        ActionPlayer player = Add<ActionPlayer>("Player");
        player.Current = list;
        Frames(5);
        l0.StartInterAction();
        player.Restart();
        Assert.True(ui.layerDatas[3].gameObject.activeSelf);
        Assert.Equal("medal", medal.UiSprite.spriteName);
        Assert.True(l0.Actting);
        scene.globleDialog.Click();
        Assert.False(ui.layerDatas[3].gameObject.activeSelf);
        Assert.False(l0.Actting);
        // Prefs were cleared, so the saved abilities equal l0's rewards, Memory 2 and Logical 1,
        // and Main's schedule is 1 after finishing lesson 0.
        Account saved = Saved();
        Assert.Equal(1, saved.UserLessonLines.Find(l => l.LineName == "Main").schedule);
        Assert.True(saved.UserLessonLines.Find(l => l.LineName == "Sub").Active);
        Assert.Equal(2, saved.Memory.value);
        Assert.Equal(1, saved.Logical.value);
        // The map refreshes at once: l0's sign is marked finished, and both lines' next lessons
        // are bound to their areas.
        Assert.True(Sign(a0).Mark.activeSelf);
        Assert.Same(main.lessons[1], a1.lesson);
        Assert.Same(sub.lessons[0], s0.lesson);
    }

    [Fact]
    public void NextMovesTheScheduleOnlyForward()
    {
        LessonLine line = Line("Main", true, Area("A0"), Area("A1"), Area("A2"));
        LessonLine off = Line("Off", false, Area("B0"));
        Frames(5);
        // Next sets the schedule to the finished lesson's index plus one, so lesson 1 gives
        // schedule 2 and skips lesson 0.
        line.Next(line.lessons[1]);
        Assert.Equal(2, line.data.schedule);
        Assert.Equal(line.lessons, line.GetCurrentLesson());
        // Earlier lessons, another line's lesson and an inactive line's Next change nothing.
        line.Next(line.lessons[0]);
        line.Next(off.lessons[0]);
        Assert.Equal(2, line.data.schedule);
        Assert.False(line.Finished);
        off.Next(off.lessons[0]);
        Assert.Equal(0, off.data.schedule);
        // Finishing the last of three lessons sets schedule 3, marks the line finished with a date
        // and saves it.
        line.Next(line.lessons[2]);
        Assert.True(line.Finished);
        Assert.Null(line.GetCurrentLesson());
        Assert.NotEqual(default, line.data.FinishDate);
        Assert.Equal(3, Saved().UserLessonLines.Find(l => l.LineName == "Main").schedule);
    }

    [Fact]
    public void AllLinesFinishedShowOneRandomLessonALine()
    {
        FarmArea[] a = { Area("A0"), Area("A1") }, b = { Area("B0"), Area("B1") };
        LessonLine done = Line("Done", true, a), always = Line("Always", true, b);
        always.AlwaysFinish = true;
        Frames(5);
        // Done is at schedule 0 and shows only lesson 0; Always already counts as finished and
        // shows one lesson of its two.
        Assert.Equal(1, a.Count(x => Sign(x) != null));
        Assert.Equal(1, b.Count(x => Sign(x) != null));

        done.Next(done.lessons[1]);
        // Once both lines are finished, each shows one randomly picked lesson. Done's lesson is
        // marked finished and bound to its area, while Always's sign keeps its mark hidden.
        manager.CheckCurrentLesson();
        FarmArea shown = a.Single(x => Sign(x) != null);
        Assert.True(Sign(shown).Mark.activeSelf);
        Assert.Same(done.lessons[System.Array.IndexOf(a, shown)], shown.lesson);
        Assert.Null(a.Single(x => x != shown).lesson);
        Assert.False(Sign(b.Single(x => Sign(x) != null)).Mark.activeSelf);
    }
}
