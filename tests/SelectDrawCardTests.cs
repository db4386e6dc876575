/*
 * Exercises lesson interactions that are built by hand from scene components: an option that
 * reacts to a press, select lessons that light stars and end once the right options are picked, a
 * drag option dropped onto a slot, one-line drawing lessons crossed through check points, and
 * click-to-play cards started by a tracked target. The helpers Select, Choice, OneLine, Stroke and
 * the Steps class wire each interaction's ActionPlayer, colliders and step lists before the first
 * frame runs. Each test then runs a frame so the components initialise, starts the lesson, and
 * drives input by sending the same messages the UI would send.
 */
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

public class SelectDrawCardTests : EngineTest
{
    // Stars, the select interaction on its player, and a select lesson whose intro lasts 1 s.
    static SelectLesson Select(Stars stars, params Option[] options)
    {
        // Three star objects are parented under the Stars object, and Lit counts the active ones,
        // so a count of 3 means every star is shown.
        for (int i = 0; i < 3; i++) stars.stars.Add(Obj("Star" + i, stars.gameObject));
        SelectInterAction select = Add<SelectInterAction>("Select");
        select.actionPlayer = select.gameObject.AddComponent<ActionPlayer>();
        Delay intro = Add<Delay>("Intro");
        SelectLesson lesson = Add<SelectLesson>("Lesson");
        lesson.interActionImp = select;
        lesson.StartActions = Steps.List(intro);
        lesson.Options = options.ToList();
        foreach (Option o in options)
        {
            o.Player = select.actionPlayer;
            // Every option needs a collider because the tests read its enabled flag to see whether
            // the lesson accepts input yet.
            o.gameObject.AddComponent<Collider>();
        }
        return lesson;
    }

    static Option Choice(string name, bool correct)
    {
        Option o = Add<Option>(name);
        o.Correct = correct;
        return o;
    }

    static int Lit(Stars stars) => stars.stars.Count(s => s.activeSelf);

    [Fact]
    public void AnOptionOnPressSelectsOnceATouch()
    {
        // FingerGestures exists before the option's first frame, and with UseClick off the option
        // is driven by OnPress instead of OnClick.
        Add<FingerGestures>("Gestures");
        Option o = Choice("O", true);
        o.UseClick = false;
        o.Player = o.gameObject.AddComponent<ActionPlayer>();
        Frames(1);
        o.SendMessage("OnPress", true);
        Assert.True(o.Selected);
        // Reset clears Selected, so the release that follows is checked on its own, and the test
        // expects a release not to select.
        o.Reset();
        o.SendMessage("OnPress", false);
        Assert.False(o.Selected);
    }

    [Fact]
    public void SelectLessonEndsWhenTheRightOptionIsPicked()
    {
        Stars stars = Add<Stars>("Stars");
        Option apple = Choice("Apple", true), stone = Choice("Stone", false);
        SelectLesson lesson = Select(stars, apple, stone);
        Frames(1);
        lesson.StartInterAction();
        Frames(1);
        Assert.False(apple.GetComponent<Collider>().enabled);
        EngineHost.Wait(1.1f);
        Assert.True(apple.GetComponent<Collider>().enabled);
        // A wrong click lights no stars and leaves the lesson running.
        stone.SendMessage("OnClick");
        Frames(1);
        Assert.Equal(0, Lit(stars));
        Assert.True(lesson.Actting);
        apple.SendMessage("OnClick");
        Frames(1);
        // The only right option picked gives all 3 stars and ends the lesson.
        Assert.Equal(3, Lit(stars));
        Assert.False(lesson.Actting);
    }

    // Two right options and a wrong one dragged onto its slot (300 units reach): one right gives
    // 3/2 = 1 star; a wrong one dropped in reach keeps the lesson from ending.
    [Fact]
    public void StarsCountRightChoicesAndAWrongDropBlocksTheEnd()
    {
        Add<FingerGestures>("Gestures");
        Camera cam = Add<Camera>("UICam");
        cam.orthographic = true;
        // The orthographic half-height equals half the screen height in pixels, so one world unit
        // is one pixel and the DropAt offsets are pixel distances from the screen centre.
        // Screen.height / 2 is integer division.
        cam.orthographicSize = Screen.height / 2;
        GameObject panel = Obj("Panel");
        DragOption drag = Add<DragOption>("Pig", panel);
        drag.TargetUiWidget = Add<UIWidget>("Slot", panel);
        drag.uiCamera = cam;
        drag.StartLocalPostion = new Vector3(-400, 0, 0);
        Stars stars = Add<Stars>("Stars");
        Option a = Choice("A", true), b = Choice("B", true);
        SelectLesson lesson = Select(stars, a, b, drag);
        Frames(1);
        lesson.StartInterAction();
        EngineHost.Wait(1.1f);

        void DropAt(float x, float y)
        {
            drag.SendMessage("OnPress", true);
            drag.SendMessage("OnDragStart");
            // The pointer goes to the screen centre plus the offset, and the slot sits at that
            // centre.
            EngineHost.SetMouse(new Vector3(Screen.width / 2 + x, Screen.height / 2 + y, 0), true);
            drag.SendMessage("OnDrag", Vector2.zero);
            Frames(1);
            drag.SendMessage("OnDragEnd");
            drag.SendMessage("OnPress", false);
            Frames(1);
        }
        // The offset (0, 340) is 340 units from the slot, which is beyond the 300 reach, so the
        // option stays unselected.
        DropAt(0, 340);
        Assert.False(drag.Selected);
        a.SendMessage("OnClick");
        Frames(1);
        Assert.Equal(1, Lit(stars));
        // The offset (100, 50) is about 112 units away, which is inside the reach, so the option
        // is selected and snapped to the slot.
        DropAt(100, 50);
        Assert.True(drag.Selected);
        Assert.Equal(Vector3.zero, drag.transform.localPosition);
        b.SendMessage("OnClick");
        // Both right options are now picked and give 3 stars, but the wrong drag still sits on its
        // slot, so the lesson keeps acting.
        Frames(2);
        Assert.Equal(3, Lit(stars));
        Assert.True(lesson.Actting);
    }

    // A one-line lesson over n check points; LineComplete shows the full picture.
    static OneLineLesson OneLine(int n, GameObject full, params FarmActionBase[] complete)
    {
        Add<FingerGestures>("Gestures");
        OneLineInterAction line = Add<OneLineInterAction>("OneLine");
        line.actionPlayer = line.gameObject.AddComponent<ActionPlayer>();
        line.LineUI = Add<UITexture>("Line", line.gameObject);
        line.FullUI = Add<UITexture>("Full", line.gameObject);
        line.TouchUI = Obj("Touch", line.gameObject);
        line.UiCamera = Add<Camera>("UICam");
        line.backBoard = Add<BackBorad>("Board", line.gameObject);
        OneLineLesson lesson = Add<OneLineLesson>("Lesson");
        lesson.interActionImp = line;
        // The tests expect this 4×4 texture to become LineUI's texture as soon as the interaction
        // starts.
        lesson.lineUI = new Texture2D(4, 4);
        lesson.CheckPoints = Enumerable.Range(0, n).Select(i => Add<CheckPoint>("P" + i, line.gameObject)).ToList();
        lesson.CheckPoints.ForEach(p => p.gameObject.AddComponent<Collider>());
        // Showing the full picture comes first and any extra steps follow in the order given, so
        // FinishOneLine runs after the picture is visible.
        lesson.LineComplete = Steps.List(new FarmActionBase[] { Steps.Show(full) }.Concat(complete).ToArray());
        return lesson;
    }

    static void Stroke(OneLineLesson lesson, int over)
    {
        // The back board is the object being dragged: each check point receives it as the
        // OnDragOver argument.
        GameObject board = ((OneLineInterAction)lesson.interActionImp).backBoard.gameObject;
        board.SendMessage("OnDragStart");
        // Only the first over points are crossed, in list order, between one drag start and one
        // drag end.
        for (int i = 0; i < over; i++) lesson.CheckPoints[i].SendMessage("OnDragOver", board);
        board.SendMessage("OnDragEnd");
        Frames(1);
    }

    [Fact]
    public void OneLineDrawingPlaysLineCompleteThenFinishes()
    {
        GameObject full = Steps.Hidden("FullPicture"), done = Steps.Hidden("Done");
        FinishOneLine finish = Add<FinishOneLine>("Finish");
        OneLineLesson lesson = OneLine(4, full, finish);
        // The finish step needs the interaction, which exists only after OneLine has built it.
        OneLineInterAction line = finish.oneline = (OneLineInterAction)lesson.interActionImp;
        lesson.FinishActions = Steps.List(Steps.Show(done));
        Frames(1);
        lesson.StartInterAction();
        Assert.Same(lesson.lineUI, line.LineUI.mainTexture);
        Assert.False(lesson.CheckPoints[0].GetComponent<Collider>().enabled);
        // All 4 points are crossed, so the full picture shows, the finish list shows done, and the
        // lesson stops acting.
        Stroke(lesson, 4);
        Assert.True(full.activeSelf);
        Assert.True(done.activeSelf);
        Assert.False(lesson.Actting);
    }

    // 5 points: 1 crossed clears them all; 2 (5 / 2 rounded down) is enough.
    [Fact]
    public void AStrokeNeedsHalfThePointsRoundedDown()
    {
        GameObject full = Steps.Hidden("FullPicture");
        OneLineLesson lesson = OneLine(5, full);
        Frames(1);
        lesson.StartInterAction();
        Stroke(lesson, 1);
        Assert.False(full.activeSelf);
        Assert.All(lesson.CheckPoints, p => Assert.False(p.Checked || p.GetComponent<Collider>().enabled));
        // A fresh stroke over 2 of the 5 points reaches the threshold after the failed stroke
        // reset everything.
        Stroke(lesson, 2);
        Assert.True(full.activeSelf);
    }

    // The card's target is found: the start list plays; the back step plays the finish list and ends.
    [Fact]
    public void ClickToPlayCardPlaysAndClickBackEndsIt()
    {
        Click2PlayInterAction play = Add<Click2PlayInterAction>("Click2Play");
        play.actionPlayer = play.gameObject.AddComponent<ActionPlayer>();
        GameObject toy = Steps.Hidden("Toy"), bye = Steps.Hidden("Bye");
        TrackableBehaviour card = Add<TrackableBehaviour>("Card");
        Click2PlayTrackHandler handler = card.gameObject.AddComponent<Click2PlayTrackHandler>();
        handler.StartActions = Steps.List(Steps.Show(toy));
        handler.FinishAction = Steps.List(Steps.Show(bye));
        ClickBack back = Add<ClickBack>("Back");
        back.click2PlayInterAction = play;
        ActionPlayer button = Add<ActionPlayer>("BackButton");
        button.Current = Steps.List(back);
        Frames(1);
        card.SetStatus(TrackableBehaviour.Status.TRACKED);
        Assert.True(toy.activeSelf);
        Assert.True(handler.Actting);
        button.Restart();
        Assert.True(bye.activeSelf);
        Assert.False(handler.Actting);
    }

    [Fact]
    public void ClickToPlayLessonGivesItsListsToTheInteraction()
    {
        Click2PlayInterAction play = Add<Click2PlayInterAction>("Click2Play");
        play.actionPlayer = play.gameObject.AddComponent<ActionPlayer>();
        GameObject toy = Steps.Hidden("Toy"), bye = Steps.Hidden("Bye");
        Click2PlayLesson lesson = Add<Click2PlayLesson>("Lesson");
        lesson.interActionImp = play;
        lesson.Start = Steps.List(Steps.Show(toy));
        lesson.finish = Steps.List(Steps.Show(bye));
        Frames(1);
        lesson.StartInterAction();
        Assert.True(toy.activeSelf);
        // Calling Finish on the interaction is expected to play the lesson's finish list and end
        // the lesson.
        play.Finish();
        Assert.True(bye.activeSelf);
        Assert.False(lesson.Actting);
    }
}

/// <summary>
/// Builds step objects for the tests, each on its own new GameObject, so lists and steps never
/// share an object.
/// </summary>
static class Steps
{
    public static ActionList List(params FarmActionBase[] steps)
    {
        ActionList list = new GameObject("List").AddComponent<ActionList>();
        // Steps are added in the order they are passed, which is the order the tests expect them
        // to play.
        list.actions.AddRange(steps);
        return list;
    }

    public static OpenClose Show(GameObject go)
    {
        OpenClose step = new GameObject("Show" + go.name).AddComponent<OpenClose>();
        // The target goes into Opens, and the tests treat running this step as making the target
        // active.
        step.Opens.Add(go);
        return step;
    }

    public static GameObject Hidden(string name)
    {
        GameObject go = new GameObject(name);
        // The object starts inactive, so activeSelf turning true proves a Show step ran.
        go.SetActive(false);
        return go;
    }
}
