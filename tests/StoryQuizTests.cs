/*
 * Tests story pages, help sequences, the word quiz, and the fishing net and fish. The story and
 * help tests give an ActionPlayer a list of the story or help step followed by an Opener on a
 * hidden map, so the map turning active shows that the list moved past that step. The fields user
 * and cross are set by each test or by Quiz and read in the assertions. Seen stories are recorded
 * in the account's StoryOver, and with CheckOver set the tests expect a second run of the list to
 * skip a story already seen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryQuizTests : EngineTest
{
    UserAccount user;
    GameObject cross;

    static OpenClose Opener(GameObject target)
    {
        OpenClose o = Add<OpenClose>("Open");
        o.Opens.Add(target);
        return o;
    }

    static ActionList List(params FarmActionBase[] actions)
    {
        ActionList l = Add<ActionList>("List");
        l.actions.AddRange(actions);
        return l;
    }

    static GameObject Hidden(string name)
    {
        GameObject go = Obj(name);
        go.SetActive(false);
        return go;
    }

    [Fact]
    public void StoryPagesTurnAndTheListGoesOnOnceItIsSeen()
    {
        user = Add<UserAccount>("Account");
        SceneManager sm = Add<SceneManager>("Scene");
        sm.UiLayerMananger = Add<UILayerMananger>("UI");
        UILayerData page = Add<UILayerData>("Page", sm.UiLayerMananger.gameObject);
        // The page is registered as a layer of the scene's UI manager, and the story opens and
        // closes through it.
        sm.UiLayerMananger.layerDatas.Add(page);
        Story story = Add<Story>("Story");
        story.uilayer = page;
        story.Player = story.gameObject.AddComponent<ActionPlayer>();
        story.uiTexture = Add<UITexture>("Picture");
        Texture[] pics = { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
        ShowStory show = Add<ShowStory>("ShowStory");
        show.CheckOver = true;
        show.StoryData = new Story.StoryData { StoryName = "farm", acions = List(Add<Delay>("Turn")) };
        show.StoryData.Textures.AddRange(pics);
        GameObject map = Hidden("Map");
        ActionPlayer player = Add<ActionPlayer>("Lesson");
        player.Current = List(show, Opener(map));
        page.gameObject.SetActive(false);
        Frames(1);
        player.Restart();
        Assert.True(page.gameObject.activeSelf);
        // Going back from the first page keeps the first picture.
        story.Befor();
        Assert.Same(pics[0], story.uiTexture.mainTexture);
        story.Next();
        Assert.Same(pics[1], story.uiTexture.mainTexture);
        story.Befor();
        Assert.Same(pics[0], story.uiTexture.mainTexture);
        EngineHost.Wait(1.1f);
        Assert.Same(pics[1], story.uiTexture.mainTexture);
        story.Next();
        Assert.Same(pics[2], story.uiTexture.mainTexture);
        // Going past the last page closes the page and lets the list continue to the map opener.
        story.Next();
        Assert.False(page.gameObject.activeSelf);
        Assert.True(map.activeSelf);
        // Load rereads the saved account, so the assertion checks that the story was persisted as
        // seen.
        user.Load();
        Assert.Contains("farm", user.account.StoryOver);
        map.SetActive(false);
        player.Restart();
        Assert.True(map.activeSelf);
        Assert.False(page.gameObject.activeSelf);
    }

    [Fact]
    public void HelpPlaysItsStepsThenItsEndStepsAndIsMarkedSeenAsItStarts()
    {
        user = Add<UserAccount>("Account");
        GameObject hand = Hidden("Hand"), bye = Hidden("Bye"), map = Hidden("Map");
        ShowHelp help = Add<ShowHelp>("Help");
        help.CheckOver = true;
        help.playerInside = help.gameObject.AddComponent<ActionPlayer>();
        // The help list opens the hand and then waits. EndAcions opens bye, and the test expects
        // it to run only after that wait.
        help.StoryData = new Story.StoryData { StoryName = "help", acions = List(Opener(hand), Add<Delay>("Wait")), EndAcions = List(Opener(bye)) };
        ActionPlayer player = Add<ActionPlayer>("Lesson");
        player.Current = List(help, Opener(map));
        Frames(1);
        player.Restart();
        Assert.True(hand.activeSelf);
        // While the wait runs, neither the end step nor the map has played, yet the help is
        // already recorded as seen.
        Assert.False(bye.activeSelf || map.activeSelf);
        user.Load();
        Assert.Contains("help", user.account.StoryOver);
        EngineHost.Wait(1.1f);
        Assert.True(bye.activeSelf && map.activeSelf);
        hand.SetActive(false);
        map.SetActive(false);
        // A second run skips the help, so the hand stays hidden and the map opens at once.
        player.Restart();
        Assert.False(hand.activeSelf);
        Assert.True(map.activeSelf);
    }

    WordTest Quiz()
    {
        user = Add<UserAccount>("Account");
        SceneryTests.Messages();
        World world = Add<World>("World");
        world.WPos = Obj("WPos", world.gameObject).transform;
        WordTest quiz = Add<WordTest>("Quiz");
        quiz.Player = quiz.gameObject.AddComponent<ActionPlayer>();
        quiz.Bonus = Add<UILabel>("Bonus");
        quiz.EffectSound = Add<PlayEffectSound>("Say");
        quiz.Pannel = Add<OpenCloseUI>("Pannel");
        cross = Hidden("Cross");
        foreach (string w in new[] { "cat", "duck", "horse" })
        {
            quiz.NameList.Add(w);
            // Word lengths are kept per word, and the test expects the right option's back sprite
            // to be "tzg" plus the length.
            quiz.Namelength.Add(w.Length);
            quiz.Clips.Add(AudioClip.Create(w, 100, 1, 8000, false));
            // Each word has a model resource under "WordTest/", and the test expects a clone of it
            // under World's WPos.
            EngineHost.RegisterResource("WordTest/" + w, Obj(w));
            GameObject tick = Obj("Tick");
            // One option is built per word, giving 3 options, each with its own tick and a shared
            // cross for wrong answers.
            quiz.Options.Add(new WordTest.TestOption
            {
                Word = Add<UISprite>("Word"), WordBack = Add<UISprite>("Back"), gou = tick, EffectSound = Add<PlayEffectSound>("Say"),
                CorrectActions = List(Opener(tick), Add<Delay>("Cheer")), ErrorActions = List(Opener(cross)),
            });
        }
        Frames(1);
        return quiz;
    }

    [Fact]
    public void QuizAsksAWordAndARightAnswerEarnsABonusAndTheNextQuestion()
    {
        WordTest quiz = Quiz();
        int right = quiz.CorrectIndex;
        string word = quiz.Options[right].Word.spriteName;
        // Sorted, the option labels are exactly the three words, so each word shows once.
        Assert.Equal(new[] { "cat", "duck", "horse" }, quiz.Options.Select(o => o.Word.spriteName).OrderBy(w => w));
        Assert.Equal("tzg" + word.Length, quiz.Options[right].WordBack.spriteName);
        Assert.Same(quiz.Clips[quiz.NameList.IndexOf(word)], quiz.EffectSound.clip);
        Assert.Equal(word + "(Clone)", quiz.instance.name);
        Assert.Same(World.Instance.WPos, quiz.instance.transform.parent);
        Assert.Equal("0", quiz.Bonus.text);
        // The select messages are numbered from 1, so index 2 sends Select3.
        quiz.SendMessage("Select" + (right + 1));
        Assert.True(quiz.Options[right].gou.activeSelf);
        user.Load();
        Assert.Equal(1, user.account.Bonus);
        EngineHost.Wait(1.1f);
        Assert.Equal("1", quiz.Bonus.text);
        // After the cheer delay the bonus label updates and SelectIndex returns to -1 for the next
        // question.
        Assert.Equal(-1, quiz.SelectIndex);

        // Four words: the three options still show three different ones.
        quiz.NameList.Add("pig"); quiz.Namelength.Add(3); quiz.Clips.Add(null);
        // Each of the 30 questions drawn from four words must still show three different words on
        // the three options.
        for (int i = 0; i < 30; i++)
        {
            quiz.Question();
            Assert.Equal(3, quiz.Options.Select(o => o.Word.spriteName).Distinct().Count());
        }
    }

    [Fact]
    public void WrongAnswerPlaysItsStepsAndKeepsTheQuestion()
    {
        WordTest quiz = Quiz();
        // This picks another option. For example, a correct index of 2 gives (2 + 1) % 3 = 0.
        int wrong = (quiz.CorrectIndex + 1) % 3;
        GameObject model = quiz.instance;
        quiz.Select(wrong);
        EngineHost.Wait(1.1f);
        Assert.True(cross.activeSelf);
        Assert.Equal(0, user.account.Bonus);
        Assert.Equal(wrong, quiz.SelectIndex);
        Assert.Same(model, quiz.instance);
    }

    [Theory]
    [InlineData(19, true)]
    [InlineData(20, false)]
    public void EveryTwentiethRightAnswerAsksForARest(int bonus, bool rest)
    {
        WordTest quiz = Quiz();
        user.account.Bonus = bonus;
        quiz.Select(quiz.CorrectIndex);
        UIMessage message = GlobleMessage.Instance.message;
        Assert.Equal(rest, message.gameObject.activeSelf);
        message.OnConfirm();
        Assert.Equal(!rest, quiz.Pannel.gameObject.activeSelf);
    }

    [Fact]
    public void NetFollowsThePointerWhilePressedAndEndsOverAFish()
    {
        Camera cam = Add<Camera>("Camera");
        cam.tag = "MainCamera";
        cam.orthographic = true;
        CatchFishUI net = Add<CatchFishUI>("Net");
        CatchFish pond = Add<CatchFish>("Pond");
        Frames(1);
        EngineHost.SetMouse(new Vector3(960, 540), true);
        EngineHost.Frame();
        // The press at (960, 540) places the net, and the release at (100, 100) is expected to
        // leave it there.
        EngineHost.SetMouse(new Vector3(100, 100), false);
        EngineHost.Frame();
        // The expected x, 5 × 16/9 / 2 ≈ 4.44, is half the half-width of a 16:9 view of
        // orthographic size 5, and y 2.5 is half its half-height. That is the point midway between
        // the centre and the top-right corner.
        SceneryTests.Near(new Vector3(5 * 16 / 9f / 2, 2.5f, 0), net.transform.position);
        pond.StartNet();
        // After StartNet, dragging the net over the pond is expected to clear Net.
        pond.SendMessage("OnDragOver", net.gameObject);
        Assert.False(pond.Net);

        // A perspective camera keeps the net at its depth.
        cam.orthographic = false;
        cam.transform.position = new Vector3(0, 0, -10);
        // The pointer at (640, 360) is expected to map to the origin when the camera sits at z =
        // -10 looking along its axis.
        EngineHost.SetMouse(new Vector3(640, 360), true);
        EngineHost.Frame();
        SceneryTests.Near(Vector3.zero, net.transform.position);
    }

    [Fact]
    public void FishSwimsAboutButTurnsBackToItsHome()
    {
        Fish fish = Add<Fish>("Fish");
        fish.range = 1;
        fish.Movement.speed = 0.5f;
        fish.Movement.rotSpeed = 2;
        float far = 0;
        Frames(1);
        for (int i = 0; i < 1800; i++)
        {
            EngineHost.Frame();
            far = Mathf.Max(far, fish.transform.position.magnitude);
        }
        // Over 1800 frames with range 1, the fish is expected to get at least 0.5 from the origin
        // and never more than 4.
        Assert.InRange(far, 0.5f, 4f);
    }
}
