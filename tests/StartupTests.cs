/*
 * Tests startup and scene switching: the global prefab is created once and kept across level
 * loads, ChangeScene shows a loading screen driven by a process mask, the scene stack goes back,
 * and GlobleMessage layers and notices show and hide. Farm registers resource objects and sets
 * EngineHost.LevelBuilder, a callback run on each level load, which builds a SceneCreater for
 * "Farm" whose OnFinish increments finished. Messages, On and Loader are internal static helpers
 * that other test classes use too. The constructor resets LevelBuilder, ChangeProcess and
 * sceneStack, which are static and would otherwise outlive each test.
 */
using System.Collections.Generic;
using Assets.Script.Global;
using UnityEngine;
using Xunit;

public class StartupTests : EngineTest
{
    /// <summary>
    /// This counts SceneCreater OnFinish calls for one test instance, and each load is expected to
    /// raise it exactly once.
    /// </summary>
    int finished;

    public StartupTests()
    {
        EngineHost.LevelBuilder = null;
        ChangeScene.ChangeProcess = 0;
        ChangeScene.sceneStack.Clear();
    }

    internal static GlobleMessage Messages(GameObject parent = null)
    {
        GlobleMessage m = Add<GlobleMessage>("Message", parent);
        // The layers are added in the order message, error, notice, and the tests expect that
        // order as layer ids 0, 1 and 2 (notice has LayerId 2, and HideLayer(1) hides the error).
        foreach (UIMessage l in new[] { Add<UIMessage>("Msg", m.gameObject), Add<UIError>("Err", m.gameObject), Add<UINotice>("Notice", m.gameObject) })
        {
            l.label = l.gameObject.AddComponent<UILabel>();
            // Every layer starts hidden, so On reports whether it has been shown.
            l.gameObject.SetActive(false);
            m.layerDatas.Add(l);
        }
        return m;
    }

    internal static bool On(Component c) => c.gameObject.activeSelf;

    internal static LoadingUI Loader()
    {
        GameObject global = Obj("Global");
        ChangeScene change = global.AddComponent<ChangeScene>();
        // Globle's changeScene is the same component that owns the loading UI.
        global.AddComponent<Globle>().changeScene = change;
        change.UI = Add<LoadingUI>("Loading", global);
        change.UI.label = change.UI.gameObject.AddComponent<UILabel>();
        return change.UI;
    }

    LoadingUI Farm(params string[] paths)
    {
        LoadingUI loading = Loader();
        // Substring(5) drops "Farm/", so "Farm/Ground" registers an object named "Ground", which
        // is later found at Farm/Root/Ground.
        foreach (string p in paths) EngineHost.RegisterResource(p, Obj(p.Substring(5)));
        EngineHost.LevelBuilder = level =>
        {
            // Any other level, such as Menu, loads with nothing built.
            if (level != "Farm") return;
            SceneCreater creater = Add<SceneCreater>("Farm");
            creater.current = new SceneCreater.SceneObject { ResourcePath = new List<string>(paths) };
            creater.Root = Obj("Root", creater.gameObject).transform;
            creater.OnFinish += () => finished++;
        };
        return loading;
    }

    static ChangeSceneAgent Agent(bool change = true, bool create = true)
    {
        ChangeSceneAgent agent = Add<ChangeSceneAgent>("Agent");
        agent.SceneName = "Farm";
        agent.processMask = new ChangeScene.ProcessMask { ChangeScene = change, ScenCreate = create };
        return agent;
    }

    [Fact]
    public void GlobalObjectsComeUpOnceAndStayAcrossScenes()
    {
        Add<OSPIniter>("Init");
        Frames(1);
        EngineHost.DeferWake = true;
        GameObject prefab = Obj("Globle");
        prefab.AddComponent<Globle>();
        Add<UserAccount>("Account", prefab);
        Add<GlobeAudio>("Audio", prefab);
        Messages(prefab);
        Add<QualityTest>("Quality", prefab);
        EngineHost.RegisterResource("Globle", prefab);
        EngineHost.LevelBuilder = level => Add<GlobleCreator>("Creator").globalPrefab = prefab;
        Application.LoadLevel("Farm");
        Frames(1);
        GameObject global = GlobleCreator.globalInstance;
        Application.LoadLevel("Farm");
        Frames(1);

        Assert.NotNull(GameObject.Find("OSPNative"));
        Assert.True(global);
        Assert.Same(global, Globle.instance.gameObject);
        Assert.True(UserAccount.Instance);
        // The account is expected to take the device identifier as its UID and to be saved to
        // PlayerPrefs.
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, UserAccount.Instance.account.UID);
        Assert.NotEmpty(PlayerPrefs.GetString("UserAccount"));
        Assert.True(GlobeAudio.Instance);
        Assert.Equal(2, GlobleMessage.Instance.notice.LayerId);
        // The debug console exposes actions by name. "[Good]" is expected to set quality level 3,
        // and "ClearCache" to empty the saved account.
        DebugConsole.Buttons["[Good]"]();
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        DebugConsole.Buttons["ClearCache"]();
        Assert.Equal("", PlayerPrefs.GetString("UserAccount"));
    }

    [Fact]
    public void SceneChangeShowsLoadingUntilTheSceneIsBuiltAndGoesBack()
    {
        LoadingUI loading = Farm("Farm/Ground", "Farm/Tree");
        Wake();
        Application.LoadLevel("Menu");
        Frames(1);
        Assert.False(On(loading));

        // The test steps 10 frames one at a time and records the loading label only while it is
        // visible, and expects both "50%" and "90%" among the recorded values.
        Agent().ChangeToSceneAsyncUI();
        List<string> shown = new List<string>();
        for (int i = 0; i < 10; i++)
        {
            EngineHost.Frame();
            if (On(loading)) shown.Add(loading.label.text);
        }
        Assert.Equal("Farm", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("Farm/Root/Ground"));
        Assert.NotNull(GameObject.Find("Farm/Root/Tree"));
        Assert.Equal(1, finished);
        Assert.Contains("90%", shown);
        Assert.Contains("50%", shown);
        Assert.False(On(loading));

        // Going back returns to Menu and pops the stack, and a direct ChangeToScene followed by
        // ChangeBack also leaves the stack empty.
        Add<ChangeSceneAgent>("Back").ChangeBack();
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Empty(ChangeScene.sceneStack);
        ChangeScene.ChangeToScene("Farm");
        ChangeScene.ChangeBack();
        Assert.Empty(ChangeScene.sceneStack);
    }

    // ToMask: bit 1 the scene change, bit 2 the content; the loading screen stays while either is set.
    [Theory]
    [InlineData(true, false, 1)]
    [InlineData(false, true, 2)]
    public void EachMaskBitHoldsTheLoadingScreenUntilItsStageEnds(bool change, bool create, int mask)
    {
        LoadingUI loading = Farm("Farm/Ground");
        ChangeSceneAgent agent = Agent(change, create);
        Frames(1);
        agent.ChangeToSceneAsyncUI();
        // The mask is already set when the call returns, before any frame runs.
        Assert.Equal(mask, ChangeScene.ChangeProcess);
        EngineHost.Frame();
        Assert.True(On(loading));
        // Eight more frames are enough for either stage to end. In both rows the content is built
        // once and the loading screen hides.
        EngineHost.Frames(8);
        Assert.Equal(0, ChangeScene.ChangeProcess);
        Assert.False(On(loading));
        Assert.Equal(1, finished);
    }

    [Fact]
    public void MessagesLayersAndPanelsShowAndHide()
    {
        GlobleMessage messages = Messages();
        OpenCloseUI panel = Add<OpenCloseUI>("Panel");
        Wake();
        int confirmed = 0;
        GlobleMessage.Instance.ShowMessage("Reset?", () => confirmed++);
        Assert.Equal("Reset?", messages.message.label.text);
        Assert.True(On(messages.message));
        messages.message.OnConfirm();
        Assert.False(On(messages.message));
        Assert.Equal(1, confirmed);
        GlobleMessage.Instance.ShowError("Oops");
        Assert.Equal("Oops", messages.error.label.text);
        // HideLayer takes a layer index, and 1 is the error layer.
        messages.HideLayer(1);
        Assert.False(On(messages.error));

        // A notice without AutoHide stays; showing it again restarts its time.
        messages.ShowNotice("Hi");
        EngineHost.Wait(2);
        Assert.True(On(messages.notice));
        // A notice lasting 1 s is shown again after 0.6 s, which restarts its time, so at 1.2 s it
        // is still on. It goes off 1.1 s after the second show.
        messages.ShowNotice("Saved", 1);
        EngineHost.Wait(0.6f);
        messages.ShowNotice("Again", 1);
        EngineHost.Wait(0.6f);
        Assert.True(On(messages.notice));
        EngineHost.Wait(0.5f);
        Assert.False(On(messages.notice));

        // The panel starts active, so the first OpenClose hides it and the second shows it again.
        panel.OpenClose();
        Assert.False(On(panel));
        panel.OpenClose();
        Assert.True(On(panel));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void EachMessageButtonClosesAndCallsOnlyItsHandler(bool confirm)
    {
        GlobleMessage messages = Messages();
        Wake();
        int yes = 0, no = 0;
        messages.ShowMessage("Quit?", () => yes++, () => no++);
        if (confirm) messages.message.OnConfirm(); else messages.message.OnCancel();
        Assert.Equal(confirm ? 1 : 0, yes);
        Assert.Equal(confirm ? 0 : 1, no);
        Assert.False(On(messages.message));
        // A later message without handlers does not call the old ones.
        messages.ShowMessage("Quit?");
        messages.message.OnConfirm();
        messages.message.OnCancel();
        Assert.Equal(1, yes + no);
    }
}
