/*
 * Drives ActionPlayer over lists of steps, and onEnd counts how many times a list finishes. The
 * first test builds one list with many step types and checks what happens at time 0, after 1.1 s
 * and after 0.6 s more. The second test covers Pause, Continue and forced SetCurrent. The third
 * test traces tween groups, a tween line and dialogs that end on clicks.
 */
using UnityEngine;
using Xunit;

public class ActionTests : EngineTest
{
    int ends;
    ActionPlayer player;

    /// <summary>
    /// Stores the player in a field and counts each finished list in ends, which the tests compare
    /// against 0 or 1.
    /// </summary>
    void Player(ActionList list)
    {
        player = Add<ActionPlayer>("Player");
        player.Current = list;
        player.onEnd = () => ends++;
    }

    /// <summary>
    /// Each step is a component named after its type on the list's own object and is added to the
    /// end of the list, so steps run in the order they are created.
    /// </summary>
    static T Step<T>(ActionList list) where T : FarmActionBase
    {
        T step = Add<T>(typeof(T).Name, list.gameObject);
        list.actions.Add(step);
        return step;
    }

    /// <summary>
    /// A disabled tween that fills a sprite from 0 to 1 over `duration`, so fillAmount shows how
    /// far it has run.
    /// </summary>
    static TweenFillAmount Fill(string name, float duration)
    {
        TweenFillAmount t = Add<TweenFillAmount>(name);
        t.UiSprite = t.gameObject.AddComponent<UISprite>();
        t.UiSprite.fillAmount = 0;
        t.to = 1;
        t.duration = duration;
        t.enabled = false;
        return t;
    }

    [Fact]
    public void PlainStepsPlayInOrder()
    {
        OSPNative.Init("Kaleeto", "Kaleeto");
        Add<UserAccount>("Account");
        GlobeAudio audio = Add<GlobeAudio>("Audio");
        World world = Add<World>("World");
        Stars stars = Add<Stars>("Stars");
        for (int i = 0; i < 3; i++) stars.stars.Add(Obj("Star" + i, stars.gameObject));
        UILayerMananger ui = Add<UILayerMananger>("UI");
        ui.layerDatas.Add(Add<UILayerData>("L0", ui.gameObject));
        ui.layerDatas.Add(Add<UILayerData>("L1", ui.gameObject));
        // Layer 0 starts hidden and layer 1 visible, so the mask {true, false} should swap them.
        ui.layerDatas[0].gameObject.SetActive(false);
        GameObject door = Obj("Door"), gate = Obj("Gate"), box = Obj("Box"), dog = Obj("Dog");
        door.SetActive(false);
        box.SetActive(false);
        dog.SetActive(false);
        Obj("Body", dog).AddComponent<Animator>();
        Schedule schedule = Add<Schedule>("Schedule");
        AudioClip song = AudioClip.Create("song", 44100, 1, 44100, false);

        ActionList list = Add<ActionList>("List");
        OpenClose openClose = Step<OpenClose>(list);
        openClose.Opens.Add(door);
        openClose.Closes.Add(gate);
        ControlUILayer layers = Step<ControlUILayer>(list);
        layers.uiLayerMananger = ui;
        layers.LayerShowMask.AddRange(new[] { true, false });
        Step<Delay>(list).DelaySecound = 1;
        SetTransform move = Step<SetTransform>(list);
        move.target = box;
        move.LocalPostion = new Vector3(1, 2, 3);
        move.LocalActive = true;
        Step<ShowStar>(list).starCount = 2;
        Step<SceduleControl>(list).Schedule = schedule;
        PutObjectIntoWorld put = Step<PutObjectIntoWorld>(list);
        put.target = dog;
        put.Instantiate = true;
        put.LocalPostion = Vector3.one;
        put.LocalActive = true;
        PlayAnim anim = Step<PlayAnim>(list);
        anim.PutObject = put;
        anim.StateName = "Run";
        anim.EndSecound = 0.5f;
        RemovePutObject remove = Step<RemovePutObject>(list);
        remove.PutObject = put;
        remove.Destroy = false;
        SetUiTexture paint = Step<SetUiTexture>(list);
        paint.Texture = new Texture2D(1, 1);
        paint.renderer = Add<MeshRenderer>("Board");
        paint.renderer.sharedMaterial = new Material((Shader)null);
        Step<PlayBGMAction>(list).Clip = song;
        Step<MuteBGM>(list).Mute = true;
        Player(list);
        Wake();

        // Restart runs the steps before the Delay at once; the box stays hidden until the delay
        // has passed.
        player.Restart();
        Assert.True(door.activeSelf);
        Assert.False(gate.activeSelf);
        Assert.True(ui.layerDatas[0].gameObject.activeSelf);
        Assert.False(ui.layerDatas[1].gameObject.activeSelf);
        Assert.False(box.activeSelf);

        // After 1.1 s, the steps from SetTransform up to PlayAnim have run.
        EngineHost.Wait(1.1f);
        Assert.True(box.activeSelf);
        Assert.Equal(new Vector3(1, 2, 3), box.transform.localPosition);
        // starCount 2 lights stars 0 and 1 and leaves star 2 off.
        Assert.True(stars.stars[1].activeSelf);
        Assert.False(stars.stars[2].activeSelf);
        Assert.Equal(1, schedule.CurrentSchedule);
        // With Instantiate set, a copy is placed under World, and the original dog stays hidden.
        GameObject copy = put.targetInstance;
        Assert.NotSame(dog, copy);
        Assert.Same(world.transform, copy.transform.parent);
        Assert.Equal(Vector3.one, copy.transform.localPosition);
        Assert.True(copy.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Run"));
        Assert.True(copy.activeSelf);
        Assert.False(dog.activeSelf);
        Assert.Equal(0, ends);

        // PlayAnim holds for its 0.5 s; 0.6 s later the remove step has hidden the copy (Destroy
        // is false), and the remaining steps have run.
        EngineHost.Wait(0.6f);
        Assert.False(copy.activeSelf);
        Assert.Same(paint.Texture, paint.renderer.material.mainTexture);
        AudioSource music = audio.GetComponent<AudioSource>();
        Assert.Same(song, music.clip);
        Assert.True(music.isPlaying);
        Assert.True(music.mute);
        // The list has ended exactly once, and the player has stopped.
        Assert.Equal(1, ends);
        Assert.False(player.playing);
    }

    [Fact]
    public void PausedPlayerHoldsUntilContinueAndAStoppedOneDropsTheRest()
    {
        ActionList list = Add<ActionList>("List"), other = Add<ActionList>("Other");
        Step<Delay>(list);
        GameObject door = Obj("Door");
        door.SetActive(false);
        Step<OpenClose>(list).Opens.Add(door);
        Player(list);
        Wake();
        // A Pause before Restart has no effect.
        player.Pause();
        Assert.False(player.pausing);

        player.Restart();
        // Pause, Continue, Pause leaves the player paused.
        player.Pause();
        player.Continue();
        player.Pause();
        EngineHost.Wait(1.5f);
        // The delay time has passed, but the door waits until Continue.
        Assert.False(door.activeSelf);
        player.Continue();
        Assert.True(door.activeSelf);
        Assert.Equal(1, ends);

        door.SetActive(false);
        player.Restart();
        // SetCurrent refuses a new list while one is playing; passing true forces it and stops the
        // player, so the rest of the old list never runs.
        Assert.False(player.SetCurrent(other));
        Assert.True(player.SetCurrent(other, true));
        Assert.False(player.playing);
        EngineHost.Wait(1.5f);
        Assert.False(door.activeSelf);
        Assert.Equal(1, ends);
    }

    [Fact]
    public void TweensAndDialogEndTheirStepsInTurn()
    {
        SceneManager scene = Add<SceneManager>("Scene");
        GlobleDialog dialog = scene.globleDialog = scene.gameObject.AddComponent<GlobleDialog>();
        // The durations set the timing: a 1 s, b 0.5 s, then the line's c 1 s followed by d 0.5 s,
        // and e 0.5 s inside the dialog.
        TweenFillAmount a = Fill("A", 1), b = Fill("B", 0.5f), c = Fill("C", 1), d = Fill("D", 0.5f), e = Fill("E", 0.5f);
        ActionList list = Add<ActionList>("List");
        PlayNGUITween pop = Step<PlayNGUITween>(list);
        pop.Tweeners.Add(a);
        // Null entries are put in the tween lists alongside the real tweens.
        pop.Tweeners.Add(null);
        pop.PlayTween = b.gameObject.AddComponent<UIPlayTween>();
        PlayNGUITweenLine line = Step<PlayNGUITweenLine>(list);
        line.Tweeners.Add(c);
        line.Tweeners.Add(d);
        line.Tweeners.Add(null);
        Step<ShowDialog>(list).AutoEnd = true;
        ShowDialog say = Step<ShowDialog>(list);
        say.uiDialog = Add<UILabel>("Label");
        say.dialog = "Well done";
        say.Tweeners.Add(e);
        Step<ShowDialog>(list);
        Player(list);
        Wake();

        player.Restart();
        EngineHost.Wait(0.7f);
        // At 0.7 s, b (0.5 s) is done and a is midway; the line has not started, so the group step
        // waits for its longest tween.
        Assert.Equal(1, b.UiSprite.fillAmount);
        Assert.InRange(a.UiSprite.fillAmount, 0.5f, 0.9f);
        Assert.Equal(0, c.UiSprite.fillAmount);

        EngineHost.Wait(0.5f);
        Assert.Equal(1, a.UiSprite.fillAmount);
        // At 1.2 s, a has finished and c has run about 0.2 s, so the line starts only after the
        // group step ends.
        Assert.InRange(c.UiSprite.fillAmount, 0.05f, 0.5f);
        Assert.Equal("", say.uiDialog.text);

        EngineHost.Wait(1.5f);
        // By 2.7 s, c and then d have both finished, the AutoEnd dialog has passed on its own, and
        // the text dialog has shown its words and run e.
        Assert.Equal(1, c.UiSprite.fillAmount);
        Assert.Equal(1, d.UiSprite.fillAmount);
        Assert.Equal(1, e.UiSprite.fillAmount);
        Assert.Equal("Well done", say.uiDialog.text);
        Assert.Equal(0, ends);
        // The two dialogs without AutoEnd each need one click, so the list ends only on the second
        // click.
        dialog.Click();
        Assert.Equal(0, ends);
        dialog.Click();
        Assert.Equal(1, ends);
    }
}
