/*
 * Tests the scenery behaviours. These are the dog's look-and-fetch interaction driven by dragging
 * a UI handle, the reward stars, image-target tracking, the start-up camera check and magnifier
 * texture, switching camera sides, and the animator flags a character's behaviours set. LookScene
 * builds the fetch scene and starts its lesson. Drag and LetGo work the handle through the press,
 * drag and mouse state the UI would send. Tests then advance frames or wait seconds and compare
 * positions within 0.05.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Vuforia;
using Xunit;
using Dir = Vuforia.CameraDevice.CameraDirection;
using Status = Vuforia.TrackableBehaviour.Status;

public class SceneryTests : EngineTest
{
    /// <summary>
    /// Builds the message object with three inactive labelled layers, added in the order UIMessage,
    /// UIError, UINotice.
    /// </summary>
    internal static GlobleMessage Messages()
    {
        GlobleMessage m = Add<GlobleMessage>("Messages");
        m.layerDatas.AddRange(new UILayerData[] { Layer<UIMessage>(m), Layer<UIError>(m), Layer<UINotice>(m) });
        return m;
    }

    static T Layer<T>(GlobleMessage m) where T : UIMessage
    {
        T l = Add<T>(typeof(T).Name, m.gameObject);
        l.label = Add<UILabel>("Label", l.gameObject);
        l.gameObject.SetActive(false);
        return l;
    }

    /// <summary>
    /// Two vectors count as equal within a distance of 0.05; the failure message shows both.
    /// </summary>
    internal static void Near(Vector3 want, Vector3 got)
    {
        Assert.True(Vector3.Distance(want, got) < 0.05f, got + " not near " + want);
    }

    /// <summary>
    /// Where the ball and the handle must be after a reset.
    /// </summary>
    static readonly Vector3 BallHome = new Vector3(1, 0, -1), HandleRest = new Vector3(400, 0, 0);
    InterActionStarter lesson;
    LookInterAction look;
    Character dog;
    GameObject ball, mouth, head;
    Stars stars;
    PlayAnimByState reward;

    // The dog at the origin faces the player (-z); its view box stands up, so dragging the handle down
    // the screen moves the view target towards the player.
    void LookScene()
    {
        SceneManager sm = Add<SceneManager>("Scene");
        sm.ARDrawViewCamera = Add<Camera>("ARCamera");
        ViewBox box = sm.dogViewBox = Add<ViewBox>("ViewBox");
        box.transform.rotation = Quaternion.Euler(-90, 0, 0);
        box.transform.localScale = Vector3.one * 0.05f;
        box.ViewTarget = Obj("ViewTarget", box.gameObject);
        // This collider is what OnTriggerStay receives in the fetch test.
        box.ViewTarget.AddComponent<Collider>();
        stars = Add<Stars>("Stars");
        stars.stars.AddRange(new[] { Obj("1", stars.gameObject), Obj("2", stars.gameObject), Obj("3", stars.gameObject) });
        dog = Add<Character>("Dog");
        dog.transform.rotation = Quaternion.Euler(0, 180, 0);
        MoveDefault move = dog.gameObject.AddComponent<MoveDefault>();
        // With StopDistance 1, the fetch test expects the dog back within 1.1 of Home, which sits
        // at the origin.
        move.Movement = new Fish.MovementInfo { speed = 2, rotSpeed = 3, StopDistance = 1 };
        move.backPostion = Obj("Home").transform;
        mouth = Obj("Mouth", dog.gameObject);
        // Shown in place of the ball once the dog picks it up.
        mouth.SetActive(false);
        dog.gameObject.AddComponent<PickDefault>().pickedItemAgent = mouth.transform;
        head = Obj("Head", dog.gameObject);
        Look2GameObject eyes = head.AddComponent<Look2GameObject>();
        eyes.view = box;
        eyes.SpecialUp = Vector3.up;
        ball = Obj("Ball");
        ball.transform.position = BallHome;
        look = Add<LookInterAction>("Look");
        look.Animal = new LookInterAction.LookAnimal { character = dog, pickTarget = ball };
        look.viewTarget = Add<UIViewTarget>("Handle");
        look.viewTarget.transform.localPosition = HandleRest;
        reward = Add<PlayAnimByState>("Reward");
        reward.anim = dog.GetComponent<Animator>();
        // State 2 is what letting the handle go far from its rest sets, so the reward applies in
        // that state.
        reward.State = 2;
        reward.PlayStateName = "happy";
        lesson = Add<InterActionStarter>("Lesson");
        // One frame wakes the scene before the lesson gets its interaction and starts.
        Frames(1);
        lesson.SetInterAction(look, null);
        lesson.StartInterAction();
    }

    /// <summary>
    /// Presses the handle, moves the mouse to screen point (x, y), sends a drag and runs a frame so
    /// the handle follows.
    /// </summary>
    void Drag(float x, float y)
    {
        look.viewTarget.SendMessage("OnPress", true);
        EngineHost.SetMouse(new Vector3(x, y), true);
        look.viewTarget.SendMessage("OnDrag", Vector2.zero);
        EngineHost.Frame();
    }

    void LetGo()
    {
        // Releases at the current mouse position, so the handle is let go where it was dragged.
        EngineHost.SetMouse(Input.mousePosition, false);
        look.viewTarget.SendMessage("OnPress", false);
    }

    [Fact]
    public void DogLooksAtTheDraggedTargetAndFetchesIt()
    {
        LookScene();
        Drag(840, 60);
        ViewBox box = look.viewTarget.viewBox;
        Vector3 seen = box.ViewTarget.transform.position;
        // The view target's local position is the handle's times 0.1 / sin 60°, about 0.1155.
        Near(look.viewTarget.transform.localPosition * 0.1f / Mathf.Sin(Mathf.PI / 3), box.ViewTarget.transform.localPosition);
        // Fakes the trigger contact; one frame later the head faces the seen point.
        box.SendMessage("OnTriggerStay", box.ViewTarget.GetComponent<Collider>());
        EngineHost.Frame();
        Near((seen - head.transform.position).normalized, head.transform.forward);
        LetGo();
        Assert.Equal(2, look.state.StateNum);
        // Letting go sets state 2 and drops the ball on the ground below the seen point, at y 0.
        Near(new Vector3(seen.x, 0, seen.z), ball.transform.position);
        EngineHost.Frames(150);
        Assert.True(dog.anim.GetBool("canpick"));
        // The controller leaves its pick state: the dog takes the ball and brings it home.
        dog.anim.Play("pick");
        dog.anim.Play("walk");
        Assert.False(ball.activeSelf);
        Assert.True(mouth.activeSelf);
        // Another 150 frames bring the dog home to within 1.1 of the origin, which is StopDistance
        // 1 plus a margin.
        EngineHost.Frames(150);
        Assert.True(dog.transform.position.magnitude < 1.1f);
        // The reward drops the ball from the mouth. 3.1 seconds later the state is 0, the first
        // star is on, and the ball and handle are back.
        reward.SendMessage("OnClick");
        Assert.False(mouth.activeSelf);
        EngineHost.Wait(3.1f);
        Assert.Equal(0, look.state.StateNum);
        Assert.Equal(new[] { true, false, false }, stars.stars.ConvertAll(s => s.activeSelf));
        Assert.True(ball.activeSelf);
        Near(BallHome, ball.transform.position);
        Near(HandleRest, look.viewTarget.transform.localPosition);
    }

    [Fact]
    public void HandleLetGoNearItsRestGoesBackAndTheDogStays()
    {
        LookScene();
        // Point (1000, 380) puts the handle at (360, 20, 0), about 45 from its rest at (400, 0,
        // 0). Let go there, it returns, the state stays 0, and neither dog nor ball moves.
        Drag(1000, 380);
        Near(new Vector3(360, 20, 0), look.viewTarget.transform.localPosition);
        LetGo();
        EngineHost.Frames(30);
        Assert.Equal(0, look.state.StateNum);
        Near(HandleRest, look.viewTarget.transform.localPosition);
        Near(Vector3.zero, dog.transform.position);
        Near(BallHome, ball.transform.position);
    }

    [Fact]
    public void StoppingTheLessonMidFetchPutsTheDogBallAndViewBack()
    {
        LookScene();
        // A star is already shown before the lesson stops, so stopping must hide the stars object
        // as well as the view target and the look.
        Stars.Star(1);
        Drag(840, 60);
        LetGo();
        EngineHost.Frames(30);
        // Stopping mid-fetch, 30 frames after letting go, puts the dog, ball and state back at
        // once.
        lesson.StopInterAction();
        Assert.Equal(0, look.state.StateNum);
        Near(Vector3.zero, dog.transform.position);
        Near(BallHome, ball.transform.position);
        Assert.False(look.viewTarget.viewBox.ViewTarget.activeSelf || stars.gameObject.activeSelf || look.gameObject.activeSelf);
    }

    [Fact]
    public void EachRewardCountsOnceAndTheThirdPlaysTheEnd()
    {
        LookScene();
        GameObject done = Obj("Done");
        done.SetActive(false);
        look.Player = look.gameObject.AddComponent<ActionPlayer>();
        look.OnEnd = look.gameObject.AddComponent<ActionList>();
        look.OnEnd.actions.Add(Add<OpenClose>("Open"));
        ((OpenClose)look.OnEnd.actions[0]).Opens.Add(done);
        for (int i = 1; i <= 3; i++)
        {
            // Each round forces state 2 and clicks twice. The star count grows by one per round,
            // so the double click counts once.
            look.state.StateNum = 2;
            reward.SendMessage("OnClick");
            reward.SendMessage("OnClick");
            EngineHost.Wait(3.1f);
            Assert.Equal(i, stars.stars.FindAll(s => s.activeSelf).Count);
            // Only the third reward runs OnEnd, whose OpenClose opens Done.
            Assert.Equal(i == 3, done.activeSelf);
        }
    }

    [Fact]
    public void ImageTargetLoadsItsPrefabOnceAndShowsOnlyWhileTracked()
    {
        EngineHost.RegisterResource("AR/Cow", Obj("Cow"));
        TrackableBehaviour card = Add<TrackableBehaviour>("CowCard");
        TrackableEventHandler loader = card.gameObject.AddComponent<TrackableEventHandler>();
        loader.ResourcePath = "AR/Cow";
        loader.OpenClose = new List<OpenCloseUI> { Add<OpenCloseUI>("ScanHint") };
        card.gameObject.AddComponent<ARDrawTrackHandler>();
        InterActionTrack track = card.gameObject.AddComponent<InterActionTrack>();
        MeshRenderer model = Add<MeshRenderer>("Model", card.gameObject);
        Collider touch = model.gameObject.AddComponent<Collider>();
        Frames(1);
        // The first TRACKED status instantiates the registered prefab and enables the card's
        // renderer and collider.
        card.SetStatus(Status.TRACKED);
        GameObject cow = loader.prefabInstance;
        Assert.Equal("Cow(Clone)", cow.name);
        Assert.True(model.enabled && touch.enabled);
        Assert.Same(track, InterActionTrack.CurrentTrack);
        card.SetStatus(Status.NOT_FOUND);
        Assert.False(model.enabled || touch.enabled);
        Assert.Null(InterActionTrack.CurrentTrack);
        // EXTENDED_TRACKED counts as tracked: the same instance is reused rather than loaded
        // again, and the scan hint is closed.
        card.SetStatus(Status.EXTENDED_TRACKED);
        Assert.Same(cow, loader.prefabInstance);
        Assert.False(loader.OpenClose[0].gameObject.activeSelf);
        Assert.True(model.enabled);
    }

    [Fact]
    public void CameraCheckAtLoadThenTheLessonOpensTheArCameraInTheMagnifier()
    {
        GlobleMessage messages = Messages();
        ChangeScene.ChangeProcess = 0;
        EngineHost.RegisterResource("Farm/Barn", Obj("Barn"));
        SceneCreater creater = Add<SceneCreater>("Creater");
        creater.current = new SceneCreater.SceneObject { ResourcePath = new List<string> { "Farm/Barn" } };
        GameObject ar = Obj("AR");
        Camera arCamera = Add<Camera>("ARCamera", ar);
        ar.SetActive(false);
        ARCameraTest check = Add<ARCameraTest>("CameraCheck");
        check.ArBehaviour = ar;
        check.Creater = creater;
        check.player = check.gameObject.AddComponent<ActionPlayer>();
        check.OnFinish = check.gameObject.AddComponent<ActionList>();
        check.OnFinish.actions.Add(Add<StartArCamera>("OpenAr"));
        ((StartArCamera)check.OnFinish.actions[0]).ArBehaviour = ar;
        MagnifyingGlass glass = Add<MagnifyingGlass>("Glass");
        glass.texture = Add<UITexture>("Lens");
        glass.ArCamera = arCamera;
        glass.defaultText = new Texture2D(2, 2);
        SetTexture preview = Add<SetTexture>("Preview");
        preview.getTexture = Add<GetTexture>("Capture");
        preview.getTexture.RenderCamera = arCamera;
        preview.UiTexture = Add<UITexture>("Picture");
        // Ten frames let the camera check start: the notice label shows its message and the
        // magnifier shows its default texture.
        Frames(10);
        Assert.StartsWith("正在进行照相机检查", messages.notice.label.text);
        Assert.Same(glass.defaultText, glass.texture.mainTexture);
        // The check turns the AR object on at one second and off by 1.5 seconds. Then the finish
        // list's StartArCamera changes the notice and turns the AR object on again by 2.5 seconds.
        EngineHost.Wait(1);
        Assert.True(ar.activeSelf);
        EngineHost.Wait(0.5f);
        Assert.False(ar.activeSelf);
        Assert.Equal("正在打开照相机...", messages.notice.label.text);
        EngineHost.Wait(1);
        Assert.True(ar.activeSelf);
        // Once the AR camera runs, the magnifier lens and the preview both show the magnifier's
        // ArTexture.
        Assert.Same(glass.ArTexture, glass.texture.mainTexture);
        Assert.Same(glass.ArTexture, preview.UiTexture.mainTexture);
    }

    [Theory]
    [InlineData(Dir.CAMERA_BACK, Dir.CAMERA_FRONT)]
    [InlineData(Dir.CAMERA_FRONT, Dir.CAMERA_BACK)]
    public void ChangeCameraSwitchesSidesAtMostEveryThreeSeconds(Dir from, Dir to)
    {
        // CameraDevice is a shared instance, so each case reinitialises it to its starting side
        // and leaves a started back camera at the end.
        CameraDevice cam = CameraDevice.Instance;
        cam.Deinit();
        cam.Init(from);
        ChangeCamera change = Add<ChangeCamera>("Switch");
        // A call right after creation does not switch. After 3.1 seconds the first call switches,
        // and the call straight after it is ignored.
        change.Change();
        Assert.Equal(from, cam.GetCameraDirection());
        Thread.Sleep(3100);
        change.Change();
        change.Change();
        Assert.Equal(to, cam.GetCameraDirection());
        cam.Deinit();
        cam.Init(Dir.CAMERA_BACK);
        cam.Start();
    }

    [Fact]
    public void CharacterShowsWhatItsBehavioursDoAndResets()
    {
        Character cow = Add<Character>("Cow");
        GameObject c = cow.gameObject;
        c.transform.position = new Vector3(1, 0, 1);
        MoveDefault move = c.AddComponent<MoveDefault>();
        // Speed 2 is what the animator's speed float reports while the cow walks.
        move.Movement.speed = 2;
        Transform grass = Obj("Grass").transform, gate = Obj("Gate").transform;
        grass.position = new Vector3(1, 0, 2);
        // The grass is one unit away and the gate 39, so 60 frames in, the cow is still walking
        // and has left the grass.
        gate.position = new Vector3(1, 0, 40);
        c.AddComponent<PickDefault>().SetPickTarget(grass);
        c.AddComponent<EatDefault>().SetEatTarget(grass);
        c.AddComponent<SpeekDefault>().Listen(true);
        c.AddComponent<SkillDefault>().Skill(true);
        Frames(1);
        Animator a = cow.anim;
        // Pick, eat, listen and skill raise their flags; nothing set speek.
        Assert.True(a.GetBool("canpick") && a.GetBool("caneat") && a.GetBool("listen") && a.GetBool("skill"));
        Assert.False(a.GetBool("speek"));
        move.MoveTo(gate);
        EngineHost.Frames(60);
        Assert.Equal(2f, a.GetFloat("speed"), 2);
        Assert.False(a.GetBool("canpick") || a.GetBool("caneat"));
        // Reset zeroes speed, clears listen and skill, and moves the cow back to (1, 0, 1).
        cow.Reset();
        Assert.Equal(0f, a.GetFloat("speed"));
        Assert.False(a.GetBool("listen") || a.GetBool("skill"));
        Near(new Vector3(1, 0, 1), c.transform.position);
    }
}
