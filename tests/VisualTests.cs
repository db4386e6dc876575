/*
 * Unit tests that drive scene components through the engine test host and check what they produce.
 * Tests build objects with Add and Obj, let them start with Wake or by stepping Frames, and then
 * assert on generated meshes, materials, camera command buffers, UI sprites, animator states and
 * playing audio. The helpers at the top supply a tolerant vector and float compare, throwaway
 * materials and clips, and ready-made tween nodes and draw zones. Some state is static, such as
 * GlobeAudio.Instance and the BindLightingMap fields, so a test that reads it sets its starting
 * values itself.
 */
using System;
using System.Collections.Generic;
using Assets.Script.CommandBuffer;
using Calravio.Zone;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

public class VisualTests : EngineTest
{
    /// <summary>
    /// Passes when the two vectors are less than 0.001 apart; the message prints the expected and
    /// actual values.
    /// </summary>
    static void Near(Vector3 e, Vector3 a) => Assert.True(Vector3.Distance(e, a) < 1e-3f, $"{e} != {a}");
    static void Near(float e, float a) => Assert.True(Math.Abs(e - a) < 1e-3f, $"{e} != {a}");
    static Material Mat() => new Material((Shader)null);
    static AudioClip Clip(string n) => AudioClip.Create(n, 44100, 1, 44100, false);
    /// <summary>
    /// True if any AudioSource on the GlobeAudio singleton has this clip and is playing, so it
    /// finds a sound whichever source plays it.
    /// </summary>
    static bool Playing(AudioClip c) => Array.Exists(GlobeAudio.Instance.GetComponents<AudioSource>(), s => s.clip == c && s.isPlaying);

    /// <summary>
    /// Builds the five fill-amount tweens for one ability row; each gets its own UISprite and a
    /// target fill of 1.
    /// </summary>
    static List<UITweener> Nodes(string name)
    {
        var list = new List<UITweener>();
        for (int i = 0; i < 5; i++)
        {
            var t = Add<TweenFillAmount>(name + i);
            t.UiSprite = t.gameObject.AddComponent<UISprite>();
            t.to = 1;
            list.Add(t);
        }
        return list;
    }

    /// <summary>
    /// Every zone gets a fresh RegularPolygonData, so a polygon test can add corners to its ploys
    /// before Wake.
    /// </summary>
    static DrawZone Zone(DrawZone.ZoneStyle style, float angle)
    {
        var z = Add<DrawZone>("Zone");
        z.material = Mat();
        z.style = style;
        z.angle = angle;
        z.regularPolygonData = new DrawZone.RegularPolygonData();
        return z;
    }

    [Fact]
    public void AbilityMapDrawsLevelsOnPentagonAndPraisesTheBest()
    {
        // The map is built inactive and only switched on after Wake and after the account values
        // are set, so it reads the new values when it is enabled.
        var user = Add<UserAccount>("Account");
        Add<GlobeAudio>("Audio");
        var map = Add<ShowUserStateMap>("Map");
        map.logicalNodes = Nodes("L"); map.creativtyNodes = Nodes("C"); map.comprehensiveNodes = Nodes("P");
        map.memoryNodes = Nodes("M"); map.reactivtyNodes = Nodes("R");
        map.Player = Add<ActionPlayer>("Player");
        map.tween = Add<PlayNGUITween>("Grow");
        map.list = Add<ActionList>("List");
        map.list.actions.Add(map.tween);
        map.dz = Zone(DrawZone.ZoneStyle.RegularPolygon, 360);
        for (int i = 0; i < 5; i++) map.dz.regularPolygonData.ploys.Add(new DrawZone.RegularPolygonData.Poly());
        map.Label = Add<UILabel>("Text");
        map.sound = Add<PlayEffectSound>("Voice");
        map.Logical = Clip("l"); map.Creativity = Clip("c"); map.Comprehensive = Clip("p"); map.Memory = Clip("m"); map.Reactivity = Clip("r");
        map.gameObject.SetActive(false);
        Wake();
        Account a = user.account;
        a.Logical.value = 2; a.Creativity.value = 1; a.Comprehensive.value = 12; a.Memory.value = 3; a.Reactivity.value = 2;
        map.gameObject.SetActive(true);
        Frames(40);

        // Expected pentagon radius per axis, in the order logical, creativity, comprehensive,
        // memory, reactivity. The account values 2, 1, 12, 3, 2 are expected to give these levels,
        // so 12 maps to 5.
        int[] levels = { 2, 1, 5, 3, 2 };
        Assert.True(map.comprehensiveNodes[4].gameObject.activeSelf);
        Assert.False(map.comprehensiveNodes[3].gameObject.activeSelf);
        Assert.True(map.dz.gameObject.activeSelf);
        Mesh mesh = map.dz.GetComponent<MeshFilter>().mesh;
        // Corner i points 72*i degrees clockwise from straight up, scaled by its level. For
        // example, i = 2 gives (sin 144, cos 144) * 5 = (2.94, -4.05). The corners start at vertex
        // index 2.
        for (int i = 0; i < 5; i++)
            Near(new Vector3(Mathf.Sin(72 * i * Mathf.Deg2Rad), Mathf.Cos(72 * i * Mathf.Deg2Rad)) * levels[i], mesh.vertices[i + 2]);
        // 15 indices mean five triangles, one for each side of the pentagon.
        Assert.Equal(15, mesh.triangles.Length);
        // The highest value, Comprehensive at 12, is expected to pick this label phrase and to
        // play the Comprehensive clip.
        Assert.Contains("善解人意", map.Label.text);
        Assert.True(Playing(map.Comprehensive));
        // Disabling the map is expected to hide the zone as well, so a second showing draws it
        // again.
        map.gameObject.SetActive(false);
        Assert.False(map.dz.gameObject.activeSelf);
        // Reactivity is now highest. Assert.Single also checks that only one source plays the
        // Reactivity clip after the second showing.
        a.Comprehensive.value = 2; a.Reactivity.value = 12;
        map.gameObject.SetActive(true);
        Frames(40);
        Assert.Contains("反应敏捷", map.Label.text);
        Assert.Single(GlobeAudio.Instance.GetComponents<AudioSource>(), s => s.clip == map.Reactivity && s.isPlaying);
    }

    [Fact]
    public void ReviewPanelMarksLessonsFromTheSavedScheduleEachTimeItShows()
    {
        var user = Add<UserAccount>("Account");
        var line = Add<LessonLine>("Farm");
        line.initActive = true;
        var icons = Add<UserLesson>("Icons");
        icons.Line = line;
        for (int i = 0; i < 3; i++)
        {
            line.lessons.Add(Add<Lesson>("Lesson" + i));
            icons.Icons.Add(Add<UISprite>("Icon" + i));
            icons.Gous.Add(Add<UISprite>("Tick" + i));
            icons.Buttons.Add(Add<UIButton>("Button" + i));
        }
        // The panel starts inactive so that the schedule set after Wake is what its first showing
        // reads.
        var panel = Add<ReviewPannel>("Review");
        panel.LessonIcons = new List<UserLesson> { icons };
        panel.gameObject.SetActive(false);
        Wake();
        // Schedule 1 on the Farm line is expected to open lessons 0 and 1 and leave lesson 2
        // locked. Only lesson 0 shows a tick.
        user.account.UserLessonLines.Find(l => l.LineName == "Farm").schedule = 1;
        panel.gameObject.SetActive(true);
        Assert.Equal(new[] { Color.white, Color.white, Color.gray }, icons.Icons.ConvertAll(s => s.color));
        Assert.Equal(new[] { true, false, false }, icons.Gous.ConvertAll(s => s.gameObject.activeSelf));
        Assert.Equal(new[] { true, true, false }, icons.Buttons.ConvertAll(b => b.enabled));

        // Hiding and showing again must refresh the icons. With the line inactive, every icon
        // turns gray and every button is disabled.
        panel.gameObject.SetActive(false);
        line.data.Active = false;
        panel.gameObject.SetActive(true);
        Assert.All(icons.Icons, s => Assert.Equal(Color.gray, s.color));
        Assert.All(icons.Buttons, b => Assert.False(b.enabled));
    }

    [Fact]
    public void ZoneShowsSectorMeshWithOwnMaterialAndTriggerCollider()
    {
        // A Rect zone of 90 degrees gives a single triangle whose rim corner is the top-left
        // corner (-1, 1) of the unit square.
        var zone = Zone(DrawZone.ZoneStyle.Rect, 90);
        zone.Collider = true;
        zone.color = Color.black;
        Wake();
        zone.Show();
        Mesh mesh = zone.GetComponent<MeshFilter>().mesh;
        Near(new Vector3(-1, 1), mesh.vertices[2]);
        Assert.Equal(new[] { 0, 2, 3 }, mesh.triangles);
        Near(new Vector3(0.293f, 0.707f), mesh.uv[2]);
        Material own = zone.GetComponent<Renderer>().sharedMaterial;
        // The renderer must use a copy of the zone's material, so the color and render queue of
        // 1000 do not change the shared asset.
        Assert.NotSame(zone.material, own);
        Assert.Equal(Color.black, own.color);
        Assert.Equal(1000, own.renderQueue);
        var col = zone.GetComponent<MeshCollider>();
        // The collider reuses the generated mesh as a convex trigger. The Rigidbody has gravity
        // off so the zone does not fall.
        Assert.Same(mesh, col.sharedMesh);
        Assert.True(col.isTrigger && col.convex);
        Assert.False(zone.GetComponent<Rigidbody>().useGravity);

        // Showing again with Collider off removes the collider and body. The check waits one frame
        // first.
        zone.Collider = false;
        zone.Show();
        Frames(1);
        Assert.Null(zone.GetComponent<MeshCollider>());
        Assert.Null(zone.GetComponent<Rigidbody>());
    }

    // Rim starts on the left edge: top side to 90 degrees, left to 270, bottom beyond; 400 is clamped.
    [Theory]
    [InlineData(60f, 4, 1, -0.5774f, 1f)]
    [InlineData(200f, 6, 3, -1f, -0.1763f)]
    [InlineData(300f, 8, 5, -0.5774f, -1f)]
    [InlineData(400f, 8, 5, 0f, -1f)]
    public void RectZoneSectorByAngle(float angle, int verts, int tris, float x, float y)
    {
        // The sector is centred on straight up and spans the given angle. For 60, each edge is 30
        // degrees from up and meets the top side at x = -tan 30 = -0.5774. For 200, 100 degrees
        // from up is 10 degrees below horizontal, so it meets the left side at y = -tan 10 =
        // -0.1763. For 300, it meets the bottom side at x = -0.5774. The last vertex mirrors
        // vertex 2 in x.
        var zone = Zone(DrawZone.ZoneStyle.Rect, angle);
        Wake();
        zone.Show();
        Mesh mesh = zone.GetComponent<MeshFilter>().mesh;
        Assert.Equal(verts, mesh.vertices.Length);
        Assert.Equal(tris * 3, mesh.triangles.Length);
        Near(new Vector3(x, y), mesh.vertices[2]);
        Near(new Vector3(-x, y), mesh.vertices[verts - 1]);
    }

    // Not square: the plain quad spans its own width and height, a rim meets the bottom side past the
    // bottom corner, and a tall ellipse's left side is sampled from its bottom.
    [Fact]
    public void NonSquareZonesKeepToTheirRectangle()
    {
        var plain = Zone(DrawZone.ZoneStyle.None, 0);
        var rect = Zone(DrawZone.ZoneStyle.Rect, 260);
        // Half-width 2 for the plain quad and the 260 degree rect. The 130 degree edge (-0.766,
        // -0.643) then meets y = -1 at x = -0.766 / 0.643 = -1.1918, inside the corner at x = -2.
        plain.HelfWidth = rect.HelfWidth = 2;
        var left = Zone(DrawZone.ZoneStyle.Circle, 300);
        var bottom = Zone(DrawZone.ZoneStyle.Circle, 340);
        left.HelfHeight = bottom.HelfHeight = 2;
        // Tall ellipses with four tangents: the 300 and 340 degree sectors are expected to yield
        // 26 and 32 vertices.
        left.tangents = bottom.tangents = 4;
        Wake();
        plain.Show(); rect.Show(); left.Show(); bottom.Show();
        Mesh quad = plain.GetComponent<MeshFilter>().mesh;
        Near(new Vector3(2, 1), quad.vertices[3]);
        // The far corner of the 2-wide quad still gets UV (1, 1), so the texture stretches over
        // the rectangle.
        Assert.Equal(new Vector2(1, 1), quad.uv[3]);
        Near(new Vector3(-1.1918f, -1), rect.GetComponent<MeshFilter>().mesh.vertices[2]);
        Assert.Equal(26, left.GetComponent<MeshFilter>().mesh.vertices.Length);
        Assert.Equal(32, bottom.GetComponent<MeshFilter>().mesh.vertices.Length);
    }

    [Fact]
    public void CircleZoneFollowsEllipseAndPolygonNeedsFiveCorners()
    {
        var circle = Zone(DrawZone.ZoneStyle.Circle, 90);
        // An ellipse twice as wide as it is tall, with four tangents over 90 degrees, gives 6
        // vertices and 3 triangles.
        circle.HelfWidth = 2;
        circle.tangents = 4;
        var poly = Zone(DrawZone.ZoneStyle.RegularPolygon, 360);
        for (int i = 0; i < 4; i++) poly.regularPolygonData.ploys.Add(new DrawZone.RegularPolygonData.Poly { distance = 1 });
        Wake();
        circle.Show();
        poly.Show();
        Mesh mesh = circle.GetComponent<MeshFilter>().mesh;
        Assert.Equal(6, mesh.vertices.Length);
        Assert.Equal(9, mesh.triangles.Length);
        // The 45 degree edge scaled onto x^2/4 + y^2 = 1 gives t^2/4 + t^2 = 1, so t = 0.8944. The
        // loop then checks that every rim vertex lies on that ellipse.
        Near(new Vector3(-0.8944f, 0.8944f), mesh.vertices[2]);
        for (int i = 2; i < 6; i++) Near(1, mesh.vertices[i].x * mesh.vertices[i].x / 4 + mesh.vertices[i].y * mesh.vertices[i].y);
        Assert.True(mesh.uv[2].y > 0.9f);
        // With only four corners the polygon yields just 2 vertices and no triangles.
        Assert.Equal(2, poly.GetComponent<MeshFilter>().mesh.vertices.Length);
        Assert.Empty(poly.GetComponent<MeshFilter>().mesh.triangles);
    }

    [Fact]
    public void RenderPassesReplaceOldBuffersOnMainCameraOnce()
    {
        var cam = Add<Camera>("Main");
        cam.tag = "MainCamera";
        // A stale buffer already sits at BeforeForwardAlpha. The grab pass is expected to replace
        // it, and two CbGrapPass components must still leave a single buffer.
        cam.AddCommandBuffer(CameraEvent.BeforeForwardAlpha, new CommandBuffer { name = "old" });
        var fx = Obj("Effects");
        var gb = fx.AddComponent<CbGbuffer>();
        fx.AddComponent<CbGrapPass>();
        fx.AddComponent<CbGrapPass>();
        var ball = Add<MeshFilter>("Ball", Obj("Big"));
        // The parent is scaled by 2, so the DrawMesh command must carry the world matrix of the
        // ball, not its local one.
        ball.transform.parent.localScale = Vector3.one * 2;
        ball.mesh = new Mesh { name = "ball" };
        gb.trans.Add(ball);
        Frames(1);
        CommandBuffer opaque = Assert.Single(cam.GetCommandBuffers(CameraEvent.BeforeForwardOpaque));
        Assert.Equal("drawGbuffer", opaque.name);
        // The G-buffer pass renders into the screen copy target, draws each listed mesh, returns
        // to the camera target and then publishes the copy as _GBufferTexture.
        Assert.Equal("SetRenderTarget _GBufferScreenCopyTexture", opaque.Commands[1]);
        Assert.StartsWith("DrawMesh ball", opaque.Commands[3]);
        Assert.EndsWith(ball.transform.localToWorldMatrix.ToString(), opaque.Commands[3]);
        Assert.Equal("SetRenderTarget CameraTarget", opaque.Commands[4]);
        Assert.Equal("SetGlobalTexture _GBufferTexture _GBufferScreenCopyTexture", opaque.Commands[5]);
        CommandBuffer grab = Assert.Single(cam.GetCommandBuffers(CameraEvent.BeforeForwardAlpha));
        Assert.Equal(new[] { "GetTemporaryRT _ScreenCopyTexture -1 -1 0 Bilinear", "Blit CurrentActive _ScreenCopyTexture",
            "SetGlobalTexture _GrabTexture _ScreenCopyTexture" }, grab.Commands);
    }

    [Fact]
    public void LightingTweensBlendFromTo()
    {
        // These are static and survive between tests, so they are zeroed before the tweens run.
        BindLightingMap.LMLerp = BindLightingMap.Snow = 0;
        Add<TweenLM>("Night").to = 1;
        Add<TweenSnow>("Winter").to = 0.5f;
        var dim = Add<TweenLight>("Dim");
        dim.light = Add<Light>("Sun");
        dim.from = 1; dim.to = 0.2f;
        var rain = Add<TweenPartical>("Rain");
        rain.particle = Add<ParticleSystem>("Drops");
        rain.to = 50;
        var fill = Add<TweenFillAmount>("Fill");
        fill.UiSprite = Add<UISprite>("Bar");
        fill.from = 1;
        var wind = Add<TweenWindoZone>("Gust");
        wind.zone = Add<WindZone>("Wind");
        wind.to = 3;
        var house = Add<MeshRenderer>("House");
        Material snowy = Mat(), plain = Mat();
        snowy.SetFloat("_Snow", 0);
        house.sharedMaterials = new[] { snowy, plain };
        var bind = house.gameObject.AddComponent<BindLightingMap>();
        bind.LMInfo.lightmapIndex = 2;
        // After 15 frames each tween is expected to sit halfway. For example, the light goes from
        // 1 to 0.2 and reads 0.6, rain goes from 0 to 50 and reads 25, wind reads 1.5, and the
        // fill goes from 1 to 0.5.
        Frames(15);
        Assert.Equal(2, house.lightmapIndex);
        Near(0.5f, snowy.color.a);
        Near(0.5f, plain.color.a);
        // Snow at 0.5 gives a material _Snow of 0.25. The plain material lacks the property and
        // must not gain it.
        Near(0.25f, snowy.GetFloat("_Snow"));
        Assert.False(plain.HasProperty("_Snow"));
        Near(0.6f, dim.light.intensity);
        Near(25, rain.particle.emissionRate);
        Near(0.5f, fill.UiSprite.fillAmount);
        Near(1.5f, wind.zone.windMain);
    }

    [Fact]
    public void WaterDepthTrailAndViewportCameras()
    {
        var main = Add<Camera>("Main");
        main.tag = "MainCamera";
        main.orthographic = true;
        main.transform.position = new Vector3(0, 0, -10);
        // The Depth component must add the Depth flag without clearing the MotionVectors flag
        // already set.
        main.depthTextureMode = DepthTextureMode.MotionVectors;
        main.gameObject.AddComponent<Depth>();
        var pool = Add<MeshRenderer>("Pool");
        pool.sharedMaterial = Mat();
        var water = pool.gameObject.AddComponent<waterCamera>();
        water.WaterCamera = Add<Camera>("WaterCam");
        water.render = pool;
        var trail = Add<TrailRenderer>("Trail");
        trail.sharedMaterial = Mat();
        trail.gameObject.AddComponent<TrailQueue>();
        var view = Add<Camera>("ViewCam").gameObject.AddComponent<UIViewport>();
        view.topLeft = Obj("TL").transform;
        // The corners are at half of the main camera's orthographic extent: 2.5 of the default
        // size 5, with x scaled by 16:9 to 40/9. So the viewport rect is expected to start at 0.25
        // and be 0.5 wide.
        view.topLeft.position = new Vector3(-40 / 9f, 2.5f, 0);
        view.bottomRight = Obj("BR").transform;
        view.bottomRight.position = new Vector3(40 / 9f, -2.5f, 0);
        view.fullSize = 2;
        Frames(1);
        RenderTexture rt = water.WaterCamera.targetTexture;
        // The water camera renders into a 1024x576 texture with a 16-bit depth buffer. It copies
        // the main camera's position and feeds the pool material's _GrabTexture.
        Assert.Equal((1024, 576, 16), (rt.width, rt.height, rt.depth));
        Near(main.transform.position, water.WaterCamera.transform.position);
        Assert.Equal(LayerMask.NameToLayer("Water"), pool.gameObject.layer);
        Assert.Same(rt, pool.sharedMaterial.GetTexture("_GrabTexture"));
        Assert.Equal(DepthTextureMode.MotionVectors | DepthTextureMode.Depth, main.depthTextureMode);
        Assert.Equal(4000, trail.sharedMaterial.renderQueue);
        Rect r = view.GetComponent<Camera>().rect;
        Near(new Vector3(0.25f, 0.25f, 0.5f), new Vector3(r.x, r.y, r.width));
        Near(1, view.GetComponent<Camera>().orthographicSize);
    }

    /// <summary>
    /// Where a line sprite ends: its local position plus its width along its own rotated x axis.
    /// </summary>
    static Vector3 End(GameObject line) =>
        line.transform.localPosition + line.transform.localRotation * new Vector3(line.GetComponent<UISprite>().width, 0, 0);

    [Fact]
    public void LinesDrawnOnUiRunFromPointToPoint()
    {
        var board = Add<UISprite>("Board");
        board.depth = 3;
        var drawer = Add<GBDrawLine>("Drawer");
        drawer.LinePrefab = Add<UISprite>("Line").gameObject;
        drawer.PointPrefab = Add<UISprite>("Point").gameObject;
        EngineHost.RegisterResource("Line", drawer.LinePrefab);
        EngineHost.RegisterResource("Point", drawer.PointPrefab);
        drawer.parent = board;
        drawer.color = Color.red;
        var simple = Add<DrawLine>("Simple");
        simple.Line = Add<UISprite>("Stretch");
        Wake();
        drawer.StartDraw();
        // The first segment runs from (10, 10) to (40, 50), a 30 by 40 step, so the sprite is 50
        // wide. Its depth is 4, one above the board's 3.
        GBDrawLine.MoveTo(new Vector2(10, 10));
        GameObject right = GBDrawLine.LineTo(new Vector2(40, 50));
        GameObject left = GBDrawLine.LineTo(new Vector2(10, 10));
        // With the flag set, the line is expected to overshoot by 2. It runs 40 long from (10, 10)
        // but ends at (10, 52).
        GameObject up = GBDrawLine.LineTo(new Vector2(10, 50), true);
        GameObject dot = GBDrawLine.DrawPoint(new Vector2(5, 6));
        var s = right.GetComponent<UISprite>();
        Assert.Equal((50, 10, 4, Color.red), (s.width, s.height, s.depth, s.color));
        Assert.Same(board.transform, right.transform.parent);
        Near(new Vector3(40, 50), End(right));
        Near(new Vector3(10, 10), End(left));
        Near(new Vector3(10, 52), End(up));
        Near(new Vector3(5, 6), dot.transform.localPosition);
        Assert.Equal(10, dot.GetComponent<UISprite>().width);
        // EndDraw clears every line and point under the board. Destruction is checked after one
        // frame.
        drawer.EndDraw();
        Frames(1);
        Assert.Equal(0, board.transform.childCount);

        // From (1, 2) to (4, 6) the distance is 5, so the stretch line is scaled to 5 along x.
        simple.Draw(new Vector3(1, 2), new Vector3(4, 6));
        Near(new Vector3(5, 1, 1), simple.Line.transform.localScale);
    }

    [Fact]
    public void ClickPlaysAnimationEffectParticlesAndSound()
    {
        Add<UserAccount>("Account");
        Add<GlobeAudio>("Audio");
        var fg = Add<FingerGestures>("Gestures");
        var click = Add<ClickPlayAnim>("Flower");
        var anim = click.gameObject.AddComponent<Animator>();
        click.StateName = "Bloom";
        click.effect = Obj("Sparkle");
        click.effect.SetActive(false);
        click.particle = Add<ParticleSystem>("Petals");
        click.Sound = Add<PlayEffectSound>("Ding");
        click.Sound.clip = Clip("ding");
        Frames(1);
        // Pressing hides the gesture object, and the click shows it again. Afterwards the effect
        // must turn off again after 5.1 seconds.
        click.SendMessage("OnPress", true);
        Assert.False(fg.gameObject.activeSelf);
        click.SendMessage("OnPress", false);
        click.SendMessage("OnClick");
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Bloom"));
        Assert.True(click.effect.activeSelf);
        Assert.True(click.particle.isPlaying);
        Assert.True(Playing(click.Sound.clip));
        Assert.True(fg.gameObject.activeSelf);
        EngineHost.Wait(5.1f);
        Assert.False(click.effect.activeSelf);
    }

    [Theory]
    [InlineData(-0.6f, true)]
    [InlineData(-0.4f, false)]
    public void DragDownMoreThanOnePlays(float dy, bool plays)
    {
        var fg = Add<FingerGestures>("Gestures");
        var drag = Add<Drag2Play>("Frog");
        drag.anim = drag.gameObject.AddComponent<Animator>();
        drag.StateName = "Jump";
        Wake();
        // This drag comes before OnDragStart and must not count. Otherwise both cases would pass
        // the threshold.
        drag.SendMessage("OnDrag", new Vector2(0, -5));
        drag.SendMessage("OnDragStart");
        Assert.False(fg.gameObject.activeSelf);
        // Two steps of dy add up. -0.6 twice is -1.2, which passes the threshold of -1 and plays.
        // -0.4 twice is only -0.8, which does not.
        drag.SendMessage("OnDrag", new Vector2(0, dy));
        drag.SendMessage("OnDrag", new Vector2(0, dy));
        drag.SendMessage("OnDragEnd");
        Assert.True(fg.gameObject.activeSelf);
        Assert.Equal(plays, drag.anim.GetCurrentAnimatorStateInfo(0).IsName("Jump"));
    }

    [Fact]
    public void PressHoldsWashAndTrailAndGroundGivesGesturesBack()
    {
        var fg = Add<FingerGestures>("Gestures");
        var w = Add<wash>("Sponge");
        w.anim = w.gameObject.AddComponent<Animator>();
        w.ps = Add<ParticleSystem>("Foam");
        var trail = Add<TrailRenderer>("Trail");
        Add<PressTrail>("Finger").Trail = trail;
        var ground = Add<Ground>("Ground");
        Frames(1);
        Assert.False(trail.enabled);
        EngineHost.SetMouse(new Vector3(5, 5), true);
        w.SendMessage("OnPress", true);
        ground.SendMessage("OnPress", true);
        Frames(1);
        Assert.True(trail.enabled && w.anim.GetBool("skill") && w.ps.isPlaying && fg.gameObject.activeSelf);
        // The gesture object is switched off by hand so that the Ground release can be seen
        // turning it back on.
        fg.gameObject.SetActive(false);
        EngineHost.SetMouse(new Vector3(5, 5), false);
        w.SendMessage("OnPress", false);
        ground.SendMessage("OnPress", false);
        Frames(1);
        Assert.False(trail.enabled || w.anim.GetBool("skill") || w.ps.isPlaying);
        Assert.True(fg.gameObject.activeSelf);
    }

    [Fact]
    public void CursorShowsOneEffectAndCameraTargetReverts()
    {
        var cursor = Add<GlobleCursor>("Cursor");
        cursor.CursorEffectRoot = Obj("Effects", cursor.gameObject);
        GameObject move = Obj("Move", cursor.CursorEffectRoot), star = Obj("Star", cursor.CursorEffectRoot);
        var orbit = Add<TBOrbit>("Camera");
        orbit.target = Obj("Home").transform;
        var toy = Obj("Toy");
        toy.transform.position = new Vector3(5, 0, 0);
        var ct = orbit.gameObject.AddComponent<CameraTarget>();
        ct.tbo = orbit;
        Frames(1);
        // The later call must leave only the MoveParticle effect active, so the star effect is
        // off.
        GlobleCursor.Instance.UseCursorEffect(1);
        GlobleCursor.Instance.UseCursorEffect(GlobleCursor.CursorEffect.MoveParticle);
        Assert.True(move.activeSelf);
        Assert.False(star.activeSelf);
        GlobleCursor.Instance.StopEffect();
        Assert.False(move.activeSelf);

        // The orbit keeps its -10 z offset. It moves onto the toy at x 5, then back to Home at the
        // origin after Revert.
        ct.SetTarget(toy.transform);
        Frames(1);
        Near(new Vector3(5, 0, -10), orbit.transform.position);
        ct.Revert();
        Frames(1);
        Near(new Vector3(0, 0, -10), orbit.transform.position);
    }
}
