/*
 * Tests activation and lessons. Two lesson tests run the cow find with a feeding lesson and the
 * unactivated path, which plays its activation list instead. A QR code served as the camera
 * picture is scanned and refused by the server. CheckActive and CheckPirate are run against
 * different saved marks. EncodeTool round-trips a value, and sharing either saves a screenshot or
 * shows an error.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Script.Activation;
using Assets.Script.MulityLanguage;
using Assets.Tools.Script.Serialized.LocalCache;
using Integrations.Zxing;
using StbImageSharp;
using StbImageWriteSharp;
using UnityEngine;
using Vuforia;
using Xunit;
using ZXing;
using ZXing.Common;

public class ActivationTests : EngineTest
{
    // The activation's local mark, as Activation keeps it.
    static readonly LcStringFile mark = new LcStringFile("Dalledor_user_key");

    /// <summary>
    /// xUnit makes a new instance for each test, so each test starts with no saved mark.
    /// </summary>
    public ActivationTests()
    {
        if (mark.HasCache()) mark.DeleteCache();
        OSPNative.Init("ARFarm", "农场");
    }

    /// <summary>
    /// Builds the three message layers, each with a label and hidden, and returns the error layer
    /// at index 1, which the tests check.
    /// </summary>
    static UIError Messages()
    {
        GlobleMessage g = Add<GlobleMessage>("Message");
        UIMessage[] layers = { Add<UIMessage>("Msg", g.gameObject), Add<UIError>("Error", g.gameObject), Add<UINotice>("Notice", g.gameObject) };
        foreach (UIMessage m in layers)
        {
            m.label = m.gameObject.AddComponent<UILabel>();
            m.gameObject.SetActive(false);
        }
        g.layerDatas.AddRange(layers);
        return (UIError)layers[1];
    }

    /// <summary>
    /// HintWordLength 3 cuts the hint word down to its first three letters, "COW", as the test
    /// below checks.
    /// </summary>
    static ARFindInterAction Find(ARFindLesson lesson)
    {
        ARFindInterAction find = Add<ARFindInterAction>("ARFind");
        find.Player = find.gameObject.AddComponent<ActionPlayer>();
        find.Hint = Obj("Hint", find.gameObject);
        find.HintLabel = Add<UILabel>("Word", find.Hint);
        find.HintTexture = Add<UITexture>("Picture", find.Hint);
        find.Hint.SetActive(false);
        lesson.interActionImp = find;
        lesson.CheckName = "Cow";
        lesson.hintWord = "COWBOY";
        lesson.HintWordLength = 3;
        return find;
    }

    // The cow card is found, the dog is fed through a second lesson; the second meal ends both.
    [Fact]
    public void ARFindThenFeedEndsAfterTheMeals()
    {
        ARFindLesson lesson = Add<ARFindLesson>("Find");
        ARFindInterAction find = Find(lesson);
        EatInterAction eat = Add<EatInterAction>("Eat");
        eat.Player = eat.gameObject.AddComponent<ActionPlayer>();
        eat.character = Add<Character>("Dog");
        eat.character.gameObject.AddComponent<EatDefault>();
        eat.food = Obj("Bone").transform;
        eat.food.position = new Vector3(1, 0, 0);
        Check2FinishArFind check = Add<Check2FinishArFind>("Check");
        check.ArFind = find;
        check.EatInterAction = eat;
        check.MaxCount = 2;
        eat.OnEat = Steps.List(check);
        Lesson feed = Add<Lesson>("Feed");
        feed.interActionImp = eat;
        StartLesson startFeed = Add<StartLesson>("StartFeed");
        startFeed.Starter = feed;
        lesson.foundActions = Steps.List(startFeed);
        GameObject done = Steps.Hidden("Done");
        lesson.finishActions = Steps.List(Steps.Show(done));
        TrackableBehaviour cow = Add<TrackableBehaviour>("Cow");
        cow.gameObject.AddComponent<InterActionTrack>();
        Frames(1);
        lesson.StartInterAction();
        // Starting the lesson shows the hint; the card is not tracked yet.
        Assert.True(find.Hint.activeSelf);
        Assert.Equal("COW", find.HintLabel.text);
        cow.SetStatus(TrackableBehaviour.Status.TRACKED);
        // Two frames after the cow is tracked, the feeding lesson is running and the food is
        // hidden.
        Frames(2);
        Assert.True(feed.Actting);
        Assert.False(eat.food.gameObject.activeSelf);
        EngineHost.Wait(2.1f);
        // The first meal lands by 2.1 s, and the find lesson keeps running.
        Assert.Equal(1, eat.EatCount);
        Assert.True(lesson.Actting);
        // The food is shown again so that a second meal can happen.
        eat.food.gameObject.SetActive(true);
        EngineHost.Wait(2.2f);
        Assert.Equal(2, eat.EatCount);
        Assert.False(feed.Actting);
        // With MaxCount 2, the second meal stops both lessons, hides the hint and shows "Done".
        Assert.False(lesson.Actting);
        Assert.False(find.Hint.activeSelf);
        Assert.True(done.activeSelf);
    }

    // While not activated the lesson keeps its activation list, which plays instead of the lesson.
    [Fact]
    public void UnactivatedLessonPlaysItsActivationActions()
    {
        ARFindLesson lesson = Add<ARFindLesson>("Find");
        ARFindInterAction find = Find(lesson);
        GameObject activate = Steps.Hidden("ActivatePanel");
        lesson.CheckActivationActions = Steps.List(Steps.Show(activate));
        Frames(1);
        lesson.StartInterAction();
        Assert.True(activate.activeSelf);
        // The activation list is still set after it has played.
        Assert.NotNull(lesson.CheckActivationActions);
        Assert.False(find.Hint.activeSelf);
        Assert.False(lesson.Actting);
    }

    // A QR code in the camera's picture is sent to the licence server, whose refusal is shown.
    [Fact]
    public void ScannedActivationCodeIsRefusedAndShown()
    {
        string png = Path.Combine(Path.GetTempPath(), "qr-" + Environment.ProcessId + ".png");
        // Renders the code as a 200×200 QR image and saves it as a PNG; the camera device is
        // started after the variable below is set.
        var qr = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = 200, Height = 200 } }.Write("ACT-2024-0001");
        using (FileStream f = File.Create(png))
            new ImageWriter().WritePng(qr.Pixels, qr.Width, qr.Height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, f);
        Environment.SetEnvironmentVariable("VUFORIA_CAMERA_IMAGE", png);
        CameraDevice.Instance.Init(CameraDevice.CameraDirection.CAMERA_BACK);
        CameraDevice.Instance.Start();
        string scanned = null;
        // The handler is kept in a variable so that the same delegate can be removed in finally.
        Action<string> seen = s => scanned = s;
        VuforiaScanner.OnScanned += seen;
        try
        {
            UIError error = Messages();
            ActionPlayer player = Add<ActionPlayer>("Player");
            player.Current = Steps.List(Add<ControlActivation>("Activate"));
            Wake();
            player.Restart();
            // Nothing is shown at Restart; the scan and the refusal appear two frames later.
            Assert.False(error.gameObject.activeSelf);
            Frames(2);
            Assert.Equal("ACT-2024-0001", scanned);
            Assert.True(error.gameObject.activeSelf);
            Assert.Equal("The licence server refuses the activation code.", error.label.text);
            // The player keeps playing after the refusal, and no mark is saved.
            Assert.True(player.playing);
            Assert.False(mark.HasCache());
        }
        finally
        {
            VuforiaScanner.OnScanned -= seen;
            VuforiaScanner.EndScane();
            Environment.SetEnvironmentVariable("VUFORIA_CAMERA_IMAGE", null);
        }
    }

    [Theory]
    [InlineData(null)]              // no mark: the server is asked
    [InlineData("another-device")]  // a mark of another device: the server is asked
    [InlineData("#")]               // a mark that is not one: the check fails
    public void CheckActiveAnswersFalseAndKeepsTheMark(string marked)
    {
        // "#" is stored raw, and other values are passed through EncodeTool first.
        if (marked != null) mark.Value = marked == "#" ? marked : EncodeTool.Encode(marked);
        // The mark expected afterwards: none when none was set, otherwise the stored value
        // unchanged.
        string before = marked == null ? null : mark.Value;
        // Collects every callback, so a missing or second answer would change the array from {
        // false }.
        bool?[] answers = new bool?[0];
        Activation.CheckActive(b => answers = answers.Append(b).ToArray());
        Assert.Equal(new bool?[] { false }, answers);
        Assert.Equal(before, mark.HasCache() ? mark.Value : null);
    }

    // The server's refusal is not a piracy verdict: no onPirate, the mark stays.
    [Fact]
    public void CheckPirateOnARefusalKeepsTheMark()
    {
        mark.Value = EncodeTool.Encode("another-device");
        int pirates = 0;
        // onPirate is static, so it is cleared before and after to keep listeners out of other
        // tests.
        Activation.onPirate.Clear();
        Activation.onPirate.AddEventListener(() => pirates++);
        Activation.CheckPirate();
        Assert.Equal(0, pirates);
        Assert.True(mark.HasCache());
        Activation.onPirate.Clear();
    }

    [Fact]
    public void EncodeToolRoundTrips()
    {
        string id = "设备-0123456789abcdef";
        string encoded = EncodeTool.Encode(id);
        // The encoded text must not hold the digits in plain form, and Decode must return the
        // value exactly.
        Assert.DoesNotContain("0123456789", encoded);
        Assert.Equal(id, EncodeTool.Decode(encoded));
    }

    [Fact]
    public void ShareSavesTheScreenToTheAlbum()
    {
        string album = Environment.GetEnvironmentVariable("PHONE_ALBUM_DIR");
        // The album is emptied first so that Single finds only the file this share writes.
        if (Directory.Exists(album)) Directory.Delete(album, true);
        ClickShare share = Add<ClickShare>("Share");
        share.ScreenShot = Add<ScreenShot>("Shot");
        share.ScreenShot.ShotCamera = share.ScreenShot.gameObject.AddComponent<Camera>();
        Wake();
        share.Share();
        string saved = Directory.GetFiles(album).Single();
        Assert.StartsWith("ARFarm", Path.GetFileName(saved));
        Assert.EndsWith(".jpg", saved);
        ImageResult jpg = ImageResult.FromMemory(File.ReadAllBytes(saved));
        // The saved JPEG must have the screen's size.
        Assert.Equal((Screen.width, Screen.height), (jpg.Width, jpg.Height));
    }

    [Fact]
    public void ShareWithoutACameraShowsShareFail()
    {
        UIError error = Messages();
        ClickShare share = Add<ClickShare>("Share");
        // No ShotCamera is set here, unlike in the test above, and the share shows ShareFail on
        // the error layer.
        share.ScreenShot = Add<ScreenShot>("Shot");
        Wake();
        share.Share();
        Assert.True(error.gameObject.activeSelf);
        Assert.Equal(ErrorTextString.ShareFail, error.label.text);
    }
}
