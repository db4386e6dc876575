/*
 * Runs each AR card interaction end to end on the test engine. Every scene gets a gesture object,
 * a Stars object with three star children and a hidden "Done" object. Each interaction gets an
 * ActionPlayer and an end list that opens "Done", and each card target's tracking status is
 * switched by Track. Input is faked with SendMessage calls and EngineHost.SetMouse. Frames and
 * Wait move time forward, so the tests can check lit stars, the end showing "Done" and progress
 * being reset when the card is lost. The setup helpers run before one Frames(1), and only then is
 * the card first tracked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Vuforia;
using Xunit;

public class ARInteractionTests : EngineTest
{
    /// <summary>
    /// Filled by Scene; Lit reads its star list, so Scene must run before any test uses Lit.
    /// </summary>
    Stars stars;
    GameObject done;

    /// <summary>
    /// Counts the active stars, but only while the Stars object itself is active, so hiding the
    /// whole object reads as 0. For example, two of three stars active gives 2, and after a card
    /// loss that hides Stars it gives 0.
    /// </summary>
    int Lit => stars.gameObject.activeSelf ? stars.stars.FindAll(s => s.activeSelf).Count : 0;

    /// <summary>
    /// Builds the objects shared by most tests: exactly three stars, so Lit ranges from 0 to 3, and
    /// a "Done" object that starts inactive, so turning it on marks the end list having played.
    /// </summary>
    void Scene()
    {
        Add<FingerGestures>("FingerGestures");
        stars = Add<Stars>("Stars");
        for (int i = 0; i < 3; i++) stars.stars.Add(Obj("Star" + i, stars.gameObject));
        done = Obj("Done");
        done.SetActive(false);
    }

    // An end list whose one step opens "Done".
    ActionList EndList()
    {
        ActionList list = Add<ActionList>("OnEnd");
        OpenClose open = list.gameObject.AddComponent<OpenClose>();
        open.Opens.Add(done);
        list.actions.Add(open);
        return list;
    }

    /// <summary>
    /// Builds a card with a TrackableBehaviour, which Track reads back with GetComponent.
    /// WorldObject starts inactive and ShowObject active; the tests expect these to swap when the
    /// card is found and to swap back when it is lost.
    /// </summary>
    static T Target<T>(string name) where T : InterActionTrack
    {
        GameObject go = Obj(name);
        go.AddComponent<TrackableBehaviour>();
        T t = go.AddComponent<T>();
        t.WorldObject = Obj(name + "World");
        t.WorldObject.SetActive(false);
        t.ShowObject = Obj(name + "Show");
        return t;
    }

    /// <summary>
    /// Maps true to TRACKED and false to NOT_FOUND on the card's TrackableBehaviour, so it needs a
    /// component built by Target.
    /// </summary>
    static void Track(Component t, bool found) => t.GetComponent<TrackableBehaviour>().SetStatus(found ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);

    /// <summary>
    /// Presses at x = from, starts the drag, releases at x = to and ends the drag, with y fixed at
    /// 300, so only the horizontal distance changes. In the tests, 190 px (100 to 290) leaves the
    /// fruit whole, while 210 px (100 to 310) and 400 px split it.
    /// </summary>
    static void Swipe(Component fruit, float from, float to)
    {
        EngineHost.SetMouse(new Vector3(from, 300), true);
        fruit.SendMessage("OnDragStart");
        EngineHost.SetMouse(new Vector3(to, 300), false);
        fruit.SendMessage("OnDragEnd");
    }

    /// <summary>
    /// Wires the plant interaction. The basket's collider is handed back so tests can pass it to
    /// the drag image's OnTriggerEnter, and the basket gets two slots, one per plant that tests
    /// harvest.
    /// </summary>
    PlantInterAction PlantScene(out Collider basket)
    {
        PlantInterAction ia = Add<PlantInterAction>("Plant");
        ia.uiCamera = Add<Camera>("UICamera");
        ia.plantUI = Add<PlantUIGameObject>("DragImage");
        ia.plantUI.gameObject.AddComponent<UITexture>();
        ia.BasketUI = Add<BasketUIGameObject>("Basket");
        basket = ia.BasketUI.gameObject.AddComponent<Collider>();
        for (int i = 0; i < 2; i++) ia.BasketUI.PlanTextures.Add(Add<UITexture>("Slot" + i, ia.BasketUI.gameObject));
        ia.Player = Add<ActionPlayer>("Player");
        ia.OnEnd = EndList();
        return ia;
    }

    /// <summary>
    /// Adds a MeshRenderer because the tests check that the plant's Renderer is turned off while it
    /// is dragged. The two 1x1 textures are separate objects, so Assert.Same can tell which one a
    /// UI element shows.
    /// </summary>
    static Plant3DGameObject Plant(GameObject go)
    {
        go.AddComponent<MeshRenderer>();
        Plant3DGameObject p = go.AddComponent<Plant3DGameObject>();
        p.dragUI = new Texture2D(1, 1);
        p.basketUI = new Texture2D(1, 1);
        return p;
    }

    /// <summary>
    /// The order matters: press, drag, enter the basket while still pressed, then release. A
    /// release after OnTriggerExit puts the plant back instead of harvesting it.
    /// </summary>
    static void Harvest(Plant3DGameObject p, Collider basket, PlantInterAction ia)
    {
        p.SendMessage("OnPress", true);
        p.SendMessage("OnDrag", new Vector2(1, 1));
        ia.plantUI.SendMessage("OnTriggerEnter", basket);
        p.SendMessage("OnPress", false);
    }

    /// <summary>
    /// Two plants, carrot at index 0 and apple at index 1, match the basket's two slots. The card
    /// is tracked only after one frame has run.
    /// </summary>
    PlantTrackHandler PlantCard(out PlantInterAction ia, out Collider basket)
    {
        Scene();
        ia = PlantScene(out basket);
        PlantTrackHandler h = Target<PlantTrackHandler>("PlantCard");
        h.plant3d = new List<Plant3DGameObject> { Plant(Obj("Carrot")), Plant(Obj("Apple")) };
        Frames(1);
        Track(h, true);
        return h;
    }

    [Fact]
    public void PlantsDraggedIntoTheBasketAreHarvestedAndTheLastPlaysTheEnd()
    {
        PlantTrackHandler h = PlantCard(out PlantInterAction ia, out Collider basket);
        Assert.True(h.WorldObject.activeSelf);

        Plant3DGameObject carrot = h.plant3d[0];
        EngineHost.SetMouse(new Vector3(900, 500), true);
        carrot.SendMessage("OnPress", true);
        // The test expects the gesture object to be switched off for the whole drag.
        Assert.False(FingerGestures.Instance.gameObject.activeSelf);
        Assert.True(ia.plantUI.gameObject.activeSelf);
        Assert.False(carrot.GetComponent<Renderer>().enabled);
        Assert.Same(carrot.dragUI, ia.plantUI.DragUI.mainTexture);
        carrot.SendMessage("OnDrag", new Vector2(1, 1));
        // The drag image's position is checked only after a frame has passed.
        Frames(1);
        Assert.Equal(ia.uiCamera.ScreenToWorldPoint(Input.mousePosition), ia.plantUI.transform.position);
        ia.plantUI.SendMessage("OnTriggerEnter", basket);
        // Releasing while inside the basket hides both the plant and the drag image and puts the
        // plant's basket texture into slot 0.
        carrot.SendMessage("OnPress", false);
        Assert.False(carrot.gameObject.activeSelf || ia.plantUI.gameObject.activeSelf);
        Assert.Same(carrot.basketUI, ia.BasketUI.PlanTextures[0].mainTexture);
        Assert.True(ia.BasketUI.PlanTextures[0].gameObject.activeSelf);
        // One harvest out of two lights one star.
        Assert.Equal(1, Lit);
        Frames(1);
        // Even after a frame, the end has not played with one plant still left.
        Assert.False(done.activeSelf);

        Harvest(h.plant3d[1], basket, ia);
        // The last harvest lights all three stars, not two, so the star count is not one per
        // plant.
        Assert.Equal(3, Lit);
        Frames(1);
        // The end list takes effect a frame after the last harvest, not during the release itself.
        Assert.True(done.activeSelf);
    }

    [Fact]
    public void APlantLetGoOffTheBasketGoesBackAndLosingTheCardClearsTheHarvest()
    {
        PlantTrackHandler h = PlantCard(out PlantInterAction ia, out Collider basket);
        Plant3DGameObject carrot = h.plant3d[0];
        carrot.SendMessage("OnPress", true);
        ia.plantUI.SendMessage("OnTriggerEnter", basket);
        // Leaving the basket before letting go cancels the harvest: the plant comes back visible
        // and Progress stays 0.
        ia.plantUI.SendMessage("OnTriggerExit", basket);
        carrot.SendMessage("OnPress", false);
        Assert.True(carrot.gameObject.activeSelf && carrot.GetComponent<Renderer>().enabled && !ia.plantUI.gameObject.activeSelf);
        Assert.Equal(0, ia.BasketUI.Progress);

        Harvest(carrot, basket, ia);
        Assert.Equal(1, ia.BasketUI.Progress);
        // Losing the card hides the interaction and the stars, resets Progress from 1 to 0 and
        // hides the filled slot.
        Track(h, false);
        Assert.False(ia.gameObject.activeSelf || stars.gameObject.activeSelf);
        Assert.Equal(0, ia.BasketUI.Progress);
        Assert.False(ia.BasketUI.PlanTextures[0].gameObject.activeSelf);
        // With the card lost, pressing the second plant no longer opens the drag image.
        h.plant3d[1].SendMessage("OnPress", true);
        Assert.False(ia.plantUI.gameObject.activeSelf);
    }

    /// <summary>
    /// Builds the scrub card. The cursor effect root gets two children: index 0 (MoveParticle) and
    /// index 1 (Sparkle), which the tests read by index. Each of the three spots has max = 2, so
    /// two drag-overs clear it, and all spots share one inactive drop object that has a Rigidbody.
    /// The group is parented under the card.
    /// </summary>
    ScrubTrackHandler ScrubScene(out ScrubGroup group, out GameObject cursorRoot)
    {
        Scene();
        GlobleCursor cursor = Add<GlobleCursor>("Cursor");
        cursorRoot = cursor.CursorEffectRoot = Obj("Effects", cursor.gameObject);
        Obj("MoveParticle", cursorRoot);
        Obj("Sparkle", cursorRoot);
        ScrubInterAction ia = Add<ScrubInterAction>("Scrub");
        ia.Player = Add<ActionPlayer>("Player");
        ia.OnEnd = EndList();
        ScrubTrackHandler h = Target<ScrubTrackHandler>("PigCard");
        group = h.group = Add<ScrubGroup>("Mud", h.gameObject);
        GameObject drop = Obj("Dirt");
        drop.AddComponent<Rigidbody>();
        drop.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            ScrubObject s = Add<ScrubObject>("Spot" + i, h.gameObject);
            s.gameObject.AddComponent<Collider>();
            s.max = 2;
            s.DropItem = drop;
            group.SubObjects.Add(s);
        }
        Frames(1);
        return h;
    }

    [Fact]
    public void ScrubbingEverySpotDropsItsItemAndPlaysTheEnd()
    {
        ScrubTrackHandler h = ScrubScene(out ScrubGroup group, out GameObject cursorRoot);
        Track(h, true);
        Assert.True(h.WorldObject.activeSelf && !h.ShowObject.activeSelf);
        // Once the card is found, the move particle is on and the sparkle stays off.
        Assert.True(cursorRoot.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(cursorRoot.transform.GetChild(1).gameObject.activeSelf);

        for (int i = 0; i < 3; i++)
        {
            ScrubObject spot = group.SubObjects[i];
            // Trace for one spot with max = 2: the first drag-over leaves it visible, and the
            // second hides it.
            spot.SendMessage("OnDragOver", cursorRoot);
            Assert.True(spot.gameObject.activeSelf);
            spot.SendMessage("OnDragOver", cursorRoot);
            Assert.False(spot.gameObject.activeSelf);
            // Each cleared spot adds one child under the group, so after spot i the group holds i
            // + 1 children and i + 1 stars are lit.
            Assert.Equal(i + 1, group.transform.childCount);
            Assert.Equal(i + 1, Lit);
        }
        Assert.True(group.transform.GetChild(0).gameObject.activeSelf);
        Frames(1);
        // After a frame, the end has played and the move particle is off.
        Assert.True(done.activeSelf && !cursorRoot.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void LosingTheScrubCardStopsTheCursorAndAFreshFindStartsFromZero()
    {
        ScrubTrackHandler h = ScrubScene(out ScrubGroup group, out GameObject cursorRoot);
        Track(h, true);
        ScrubObject spot = group.SubObjects[0];
        spot.SendMessage("OnDragOver", cursorRoot);
        spot.SendMessage("OnDragOver", cursorRoot);
        // Spot 1 gets only one of its two hits before the card is lost.
        group.SubObjects[1].SendMessage("OnDragOver", cursorRoot);
        Track(h, false);
        Frames(1);
        Assert.False(cursorRoot.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(!h.WorldObject.activeSelf && h.ShowObject.activeSelf);
        // Losing the card removes the group's dropped children, shows the cleared spot again and
        // sets spot 1's count back to 0.
        Assert.Equal(0, group.transform.childCount);
        Assert.True(spot.gameObject.activeSelf);
        Assert.Equal(0, group.SubObjects[1].current);

        Track(h, true);
        Assert.True(cursorRoot.transform.GetChild(0).gameObject.activeSelf);
        // Because the count was reset, a single hit after the re-find leaves spot 1 visible.
        group.SubObjects[1].SendMessage("OnDragOver", cursorRoot);
        Assert.True(group.SubObjects[1].gameObject.activeSelf);
        spot.SendMessage("OnDragOver", cursorRoot);
        spot.SendMessage("OnDragOver", cursorRoot);
        // Clearing one spot in the new round lights only one star, so progress from before the
        // loss is not carried over.
        Assert.Equal(1, Lit);
    }

    /// <summary>
    /// Builds the split interaction with a touch marker, which the tests expect to follow the
    /// pointer through UiCamera, and an end list that opens "Done".
    /// </summary>
    SplitInterAction SplitIA()
    {
        SplitInterAction ia = Add<SplitInterAction>("Split");
        ia.TouchUI = Obj("Touch");
        ia.UiCamera = Add<Camera>("UICamera");
        ia.Player = Add<ActionPlayer>("Player");
        ia.OnEnd = EndList();
        return ia;
    }

    /// <summary>
    /// Creates one piece per entry of plants. Piece i sits at local x = i, which is the position a
    /// card loss is expected to restore, and gets a Collider and a Rigidbody. A true entry also
    /// makes the piece a plant through Plant.
    /// </summary>
    static SplitObject Fruit(GameObject parent, params bool[] plants)
    {
        SplitObject fruit = Add<SplitObject>("Watermelon", parent);
        fruit.gameObject.AddComponent<Collider>();
        for (int i = 0; i < plants.Length; i++)
        {
            GameObject piece = Obj("Piece" + i, fruit.gameObject);
            piece.transform.localPosition = new Vector3(i, 0, 0);
            piece.AddComponent<Collider>();
            piece.AddComponent<Rigidbody>();
            if (plants[i]) Plant(piece);
            fruit.SubObjects.Add(piece.transform);
        }
        return fruit;
    }

    /// <summary>
    /// Gives the fruit card two pieces, neither of them a plant, and tracks the card after one
    /// frame.
    /// </summary>
    SplitFruitTrackHandler FruitCard(out SplitInterAction ia, out SplitObject fruit)
    {
        Scene();
        ia = SplitIA();
        SplitFruitTrackHandler h = Target<SplitFruitTrackHandler>("FruitCard");
        fruit = h.SplitObject = Fruit(h.gameObject, false, false);
        Frames(1);
        Track(h, true);
        return h;
    }

    [Fact]
    public void ASwipeAcrossTheFruitSplitsItApart()
    {
        SplitFruitTrackHandler h = FruitCard(out SplitInterAction ia, out SplitObject fruit);
        Assert.True(h.WorldObject.activeSelf && !h.ShowObject.activeSelf);
        EngineHost.SetMouse(new Vector3(100, 300), true);
        fruit.SendMessage("OnDragStart");
        // The touch marker appears as soon as the drag starts.
        Assert.True(ia.TouchUI.activeSelf);
        EngineHost.SetMouse(new Vector3(400, 300), null);
        Frames(1);
        // After a frame, the touch marker sits at the pointer mapped through UiCamera.
        Assert.Equal(ia.UiCamera.ScreenToWorldPoint(Input.mousePosition), ia.TouchUI.transform.position);
        EngineHost.SetMouse(new Vector3(400, 300), false);
        fruit.SendMessage("OnDragEnd");

        // A long enough swipe hides the marker and turns off the whole fruit's collider.
        Assert.False(ia.TouchUI.activeSelf || fruit.GetComponent<Collider>().enabled);
        Rigidbody a = fruit.SubObjects[0].GetComponent<Rigidbody>(), b = fruit.SubObjects[1].GetComponent<Rigidbody>();
        Assert.True(a.useGravity && b.useGravity && fruit.SubObjects[1].GetComponent<Collider>().enabled);
        // The pieces fly apart: piece 0 moves up and forward (+y, +z) and piece 1 moves back (−z),
        // and the end shows without a further frame.
        Assert.True(a.velocity.y > 0 && a.velocity.z > 0 && b.velocity.z < 0 && done.activeSelf);
    }

    [Fact]
    public void AShortSwipeLeavesTheFruitWholeAndLosingTheCardPutsThePiecesBack()
    {
        SplitFruitTrackHandler h = FruitCard(out SplitInterAction ia, out SplitObject fruit);
        // A 190 px swipe changes nothing: the marker hides, the fruit keeps its collider, gravity
        // stays off and the end does not play.
        Swipe(fruit, 100, 290);
        Assert.True(!ia.TouchUI.activeSelf && fruit.GetComponent<Collider>().enabled);
        Assert.False(fruit.SubObjects[0].GetComponent<Rigidbody>().useGravity || done.activeSelf);

        Swipe(fruit, 100, 310);
        Assert.True(done.activeSelf);
        // Moves piece 1 away so the loss below has something to undo.
        fruit.SubObjects[1].localPosition = new Vector3(5, -3, 2);
        Track(h, false);
        // The loss puts piece 1 back at (1, 0, 0), the place Fruit gave it, turns its gravity and
        // collider off again and turns the fruit's own collider back on.
        Assert.Equal(new Vector3(1, 0, 0), fruit.SubObjects[1].localPosition);
        Assert.False(fruit.SubObjects[1].GetComponent<Rigidbody>().useGravity || fruit.SubObjects[1].GetComponent<Collider>().enabled);
        Assert.True(fruit.GetComponent<Collider>().enabled);
        Assert.True(!h.WorldObject.activeSelf && h.ShowObject.activeSelf);
    }

    [Fact]
    public void SplitPiecesThatArePlantsAreCollectedIntoTheBasket()
    {
        Scene();
        // The split interaction is created but its reference is not kept; only the
        // split-and-collect and plant interactions are used through their variables below.
        SplitIA();
        PlantInterAction plant = PlantScene(out Collider basket);
        Add<SplitAndCollectInterAction>("SplitAndCollect");
        SplitAndCollectTrackHandler h = Target<SplitAndCollectTrackHandler>("CollectCard");
        // The differently spelled fields are pointed at the same objects that Target created.
        h.WorldOBject = h.WorldObject;
        h.ShowOBject = h.ShowObject;
        // Pieces 0 and 2 are plants and piece 1 is not, which matches the basket's two slots.
        SplitObject fruit = h.SplitObject = Fruit(h.gameObject, true, false, true);
        Frames(1);
        Track(h, true);
        Assert.True(h.WorldOBject.activeSelf && !h.ShowOBject.activeSelf);
        Swipe(fruit, 100, 500);
        Assert.True(fruit.SubObjects[0].GetComponent<Rigidbody>().useGravity);
        done.SetActive(false);

        Harvest(fruit.SubObjects[0].GetComponent<Plant3DGameObject>(), basket, plant);
        // A harvested piece is hidden, and the basket counts it.
        Assert.False(fruit.SubObjects[0].gameObject.activeSelf);
        Assert.Equal(1, plant.BasketUI.Progress);
        Harvest(fruit.SubObjects[2].GetComponent<Plant3DGameObject>(), basket, plant);
        // Two harvested pieces light all three stars, as in the plain plant test.
        Assert.Equal(3, Lit);
        Frames(1);
        Assert.True(done.activeSelf);

        Track(h, false);
        // Losing the card brings the harvested piece back with gravity off and clears the basket's
        // progress.
        Assert.True(fruit.SubObjects[0].gameObject.activeSelf && !fruit.SubObjects[0].GetComponent<Rigidbody>().useGravity);
        Assert.Equal(0, plant.BasketUI.Progress);
        Assert.True(!h.WorldOBject.activeSelf && h.ShowOBject.activeSelf);
    }

    /// <summary>
    /// Builds the blow card. The monkey character gets a SkillDefault, and the bubble particle
    /// system sits under the character. The button object is the one that receives the presses.
    /// </summary>
    BubbleTrack BubbleScene(out BubbleObject blow)
    {
        Scene();
        BubbleInterAction ia = Add<BubbleInterAction>("Bubble");
        ia.Player = Add<ActionPlayer>("Player");
        ia.OnEnd = EndList();
        BubbleTrack h = Target<BubbleTrack>("MonkeyCard");
        blow = h.BubbleObj = Add<BubbleObject>("BlowButton");
        blow.character = Add<Character>("Monkey");
        blow.character.gameObject.AddComponent<SkillDefault>();
        blow.Bubble = Obj("Bubbles", blow.character.gameObject).AddComponent<ParticleSystem>();
        Frames(1);
        Track(h, true);
        return h;
    }

    [Fact]
    public void ThreeLongBlowsMakeBubblesAndPlayTheEnd()
    {
        BubbleTrack h = BubbleScene(out BubbleObject blow);
        Animator anim = blow.character.anim;
        Assert.True(h.WorldObject.activeSelf && !h.ShowObject.activeSelf);
        for (int i = 1; i <= 3; i++)
        {
            blow.SendMessage("OnPress", true);
            // Three frames into a press, the "skill" animation flag is on but bubbles have not
            // started.
            Frames(3);
            Assert.True(anim.GetBool("skill") && !blow.Bubble.isPlaying);
            // Bubbles only start once the press has lasted about 4.2 s.
            EngineHost.Wait(4.2f);
            Assert.True(blow.Bubble.isPlaying);
            blow.SendMessage("OnPress", false);
            Frames(1);
            // Letting go clears the flag and stops the bubbles; each blow lights one more star,
            // and only the third shows "Done".
            Assert.False(anim.GetBool("skill") || blow.Bubble.isPlaying);
            Assert.Equal(i, Lit);
            Assert.Equal(i == 3, done.activeSelf);
        }
    }

    [Fact]
    public void AShortBlowCountsWithoutBubblesAndLosingTheCardStartsTheCountAgain()
    {
        BubbleTrack h = BubbleScene(out BubbleObject blow);
        blow.SendMessage("OnPress", true);
        EngineHost.Wait(1);
        blow.SendMessage("OnPress", false);
        // A 1 s press still counts as a blow, but no bubbles start even 4 s later.
        EngineHost.Wait(4);
        Assert.False(blow.Bubble.isPlaying);
        Assert.Equal(1, Lit);
        // A second release with no press in between does not count again.
        blow.SendMessage("OnPress", false);
        Assert.Equal(1, Lit);

        Track(h, false);
        Assert.True(!h.WorldObject.activeSelf && h.ShowObject.activeSelf);
        Track(h, true);
        blow.SendMessage("OnPress", true);
        Frames(1);
        blow.SendMessage("OnPress", false);
        // After a loss and a re-find, one short blow reads 1 again, so the count restarted from
        // zero.
        Assert.Equal(1, Lit);
    }

    [Fact]
    public void HoldingTheSpeakButtonRecordsAndLettingGoPlaysTheVoiceBack()
    {
        // The file name includes the process id so that parallel test runs do not share a file.
        string wav = Path.Combine(Path.GetTempPath(), "voice-" + Environment.ProcessId + ".wav");
        using (BinaryWriter w = new BinaryWriter(File.Create(wav)))
        {
            // Writes a standard RIFF/WAVE header for one second of 16-bit mono sound at 44100 Hz
            // (88200 data bytes), then 44100 samples, each equal to 16384.
            w.Write("RIFF"u8); w.Write(36 + 88200); w.Write("WAVEfmt "u8); w.Write(16); w.Write(0x10001);
            w.Write(44100); w.Write(88200); w.Write(0x100002); w.Write("data"u8); w.Write(88200);
            for (int i = 0; i < 44100; i++) w.Write((short)16384);
        }
        // The variable is cleared in finally so that later tests run without it.
        Environment.SetEnvironmentVariable("UNITY_MICROPHONE_WAV", wav);
        try
        {
            GlobeAudio audio = Add<GlobeAudio>("Audio");
            audio.Player = Add<AudioSource>("VoicePlayer");
            audio.Recorder = Add<AudioSource>("VoiceRecorder");
            SpeechInterAction ia = Add<SpeechInterAction>("Speech");
            ia.UIPlayProcess = Add<UISprite>("PlayBar");
            ia.UIRecordProcess = Add<UISprite>("RecordBar");
            ia.MicroPhone = Add<MicroPhoneInput>("Microphone");
            Add<FingerGestures>("FingerGestures");
            SpeechTrack h = Target<SpeechTrack>("ParrotCard");
            h.SpeekObj = Add<SpeekObject>("Speak", h.gameObject);
            Character parrot = h.SpeekObj.character = Add<Character>("Parrot");
            parrot.gameObject.AddComponent<SpeekDefault>();
            SpeekObjectAgent button = Add<SpeekObjectAgent>("SpeakButton");
            Frames(1);
            ia.MicroPhone.Play();
            Track(h, true);
            Assert.True(audio.GetComponent<AudioSource>().mute);

            button.SendMessage("OnPress", true);
            EngineHost.Wait(2);
            Assert.True(audio.Recorder.isPlaying);
            Assert.True(parrot.anim.GetBool("listen"));
            // Two seconds into the recording, the record bar's fill is expected between 0.18 and
            // 0.21.
            Assert.InRange(ia.UIRecordProcess.fillAmount, 0.18f, 0.21f);
            button.SendMessage("OnPress", false);
            Frames(1);
            Assert.False(audio.Recorder.isPlaying);
            Assert.True(audio.Player.isPlaying);
            float[] heard = new float[2];
            // Reads two samples from offset 1000 of the played clip. Each written sample is 16384,
            // and 16384 / 32768 = 0.5, which is the value checked to 3 decimals.
            audio.Player.clip.GetData(heard, 1000);
            Assert.Equal(0.5f, heard[0], 3);
            Assert.False(parrot.anim.GetBool("listen"));
            Assert.True(parrot.anim.GetBool("speek"));
            EngineHost.Wait(1);
            // One second into playback, the play bar's fill is expected near 0.1.
            Assert.InRange(ia.UIPlayProcess.fillAmount, 0.09f, 0.11f);
            EngineHost.Wait(1.2f);
            // By 2.2 s into playback, the parrot's "speek" flag is off again.
            Assert.False(parrot.anim.GetBool("speek"));

            Track(h, false);
            Assert.False(audio.GetComponent<AudioSource>().mute);
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_MICROPHONE_WAV", null);
        }
    }

    /// <summary>
    /// Adds `buttons` change buttons to the shared interaction and builds a card whose dress has
    /// `datas` entries. Each entry has its own textures and a state named "Dance" + index. The card
    /// name includes datas so two cards in one test get different names. The material with a null
    /// shader gives the renderer a sharedMaterial to receive the texture.
    /// </summary>
    ChangeTrackHandler ChangeScene(int buttons, ChangeInterAction ia, int datas)
    {
        for (int i = 0; i < buttons; i++)
        {
            ChangeUI b = Add<ChangeUI>("Button" + i);
            b.gameObject.AddComponent<UITexture>();
            ia.changeUIs.Add(b);
        }
        ChangeTrackHandler h = Target<ChangeTrackHandler>("DressCard" + datas);
        h.changeObj = Add<ChangeOBject>("Dress", h.WorldObject);
        h.changeObj.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
        for (int i = 0; i < datas; i++)
            h.changeObj.datas.Add(new ChangeOBject.ChangeData { ShowUI = new Texture2D(1, 1), Textrue = new Texture2D(1, 1), ChangeAnimStateName = "Dance" + i });
        return h;
    }

    /// <summary>
    /// Replaces changeUIs with an empty list that ChangeScene then fills with the buttons.
    /// </summary>
    ChangeInterAction ChangeIA()
    {
        ChangeInterAction ia = Add<ChangeInterAction>("Change");
        ia.changeUIs = new List<ChangeUI>();
        ia.Player = Add<ActionPlayer>("Player");
        ia.OnEnd = EndList();
        return ia;
    }

    [Fact]
    public void EachChangeButtonDressesAndAnimatesAndAllOfThemPlayTheEnd()
    {
        Scene();
        ChangeInterAction ia = ChangeIA();
        ChangeTrackHandler h = ChangeScene(2, ia, 2);
        ChangeOBject dress = h.changeObj;
        dress.animator = dress.gameObject.AddComponent<Animator>();
        Frames(1);
        Track(h, true);
        Assert.True(h.WorldObject.activeSelf);
        // Once the card is tracked, each button shows the ShowUI texture of the data entry with
        // the same index.
        Assert.Same(dress.datas[1].ShowUI, ia.changeUIs[1].ShowUI.mainTexture);

        ia.changeUIs[1].SendMessage("OnClick");
        // Clicking button 1 puts data 1's texture on the dress and starts "Dance1".
        Assert.Same(dress.datas[1].Textrue, dress.GetComponent<Renderer>().sharedMaterial.mainTexture);
        Assert.True(dress.animator.GetCurrentAnimatorStateInfo(0).IsName("Dance1"));
        Frames(1);
        // One button clicked out of two is not enough to play the end.
        Assert.False(done.activeSelf);
        ia.changeUIs[0].SendMessage("OnClick");
        Assert.True(dress.animator.GetCurrentAnimatorStateInfo(0).IsName("Dance0"));
        Frames(1);
        // Once both buttons have been clicked, the end plays a frame later.
        Assert.True(done.activeSelf);
    }

    [Fact]
    public void ButtonsPastTheDataReuseTheLastAndWithoutAnAnimatorClicksNeverEnd()
    {
        Scene();
        ChangeInterAction ia = ChangeIA();
        // Three buttons for two data entries: the test expects button 2 to show data 1, the last
        // entry.
        ChangeTrackHandler h = ChangeScene(3, ia, 2);
        ChangeTrackHandler empty = ChangeScene(0, ia, 0);
        Frames(1);
        Track(h, true);
        Assert.Same(h.changeObj.datas[1].ShowUI, ia.changeUIs[2].ShowUI.mainTexture);
        Track(h, false);
        Track(empty, true);
        // After switching to the card with no data, the buttons keep the textures from the earlier
        // card.
        Assert.Same(h.changeObj.datas[1].ShowUI, ia.changeUIs[2].ShowUI.mainTexture);
        ia.changeUIs[0].SendMessage("OnClick");
        // A click with the empty card tracked still applies the earlier card's data 0 to the empty
        // card's renderer.
        Assert.Same(h.changeObj.datas[0].Textrue, empty.changeObj.GetComponent<Renderer>().sharedMaterial.mainTexture);
        ia.changeUIs[1].SendMessage("OnClick");
        ia.changeUIs[2].SendMessage("OnClick");
        Frames(1);
        // No Animator was added in this test, and even after all three clicks and a frame the end
        // does not play.
        Assert.False(done.activeSelf);
    }

    [Fact]
    public void TheHitMouseGameRunsWhileItsCardIsSeenAndStartsAgainWhenFoundAgain()
    {
        // The interaction stays inactive until its card is found, and no Scene is built for this
        // test.
        HitMouseInterAction ia = Add<HitMouseInterAction>("HitMouse");
        HitMouseTracker h = Target<HitMouseTracker>("MouseCard");
        Frames(1);
        Assert.False(ia.gameObject.activeSelf);
        // Two rounds show that a second find sets the same state again: CurrentTrack points to the
        // card while it is seen and is null after the loss.
        for (int round = 0; round < 2; round++)
        {
            Track(h, true);
            Assert.Same(h, InterActionTrack.CurrentTrack);
            Assert.True(h.Actting);
            Assert.True(ia.gameObject.activeSelf && h.WorldObject.activeSelf && !h.ShowObject.activeSelf);
            Track(h, false);
            Assert.Null(InterActionTrack.CurrentTrack);
            Assert.False(h.Actting);
            Assert.True(!ia.gameObject.activeSelf && !h.WorldObject.activeSelf && h.ShowObject.activeSelf);
        }
    }
}
