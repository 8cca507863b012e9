/*
 * Runs several MonoBehaviours through a scripted frame loop. Each test builds GameObjects, sets
 * the components' fields, advances whole 1/30 s frames through RunFrames and then checks
 * transforms, active flags or widget sizes. The constructor destroys every root object before each
 * test, so no test sees objects left by another. Because the scene is shared by the whole process,
 * the assembly attribute below keeps the tests from running at the same time.
 */
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene for the whole process: tests that run frames must not run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// First-commit MonoBehaviours driven by the stand-in engine's frame loop.
public class EngineTests
{
    /// <summary>
    /// One frame's delta in seconds, so 30 frames make one second of game time; the frame counts in
    /// the tests are worked out from this.
    /// </summary>
    const float kFrame = 1f / 30f;

    /// <summary>
    /// Only root objects are destroyed: their children go with them. The null check passes over
    /// objects that Unity already reports as destroyed.
    /// </summary>
    public EngineTests()
    {
        // A fresh scene for each test.
        foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
        {
            if (go != null && go.transform.parent == null) Object.DestroyImmediate(go);
        }
    }

    /// <summary>
    /// Each call hands EngineLoop the same fixed delta, so n frames always advance n × kFrame
    /// seconds.
    /// </summary>
    static void RunFrames(int n)
    {
        for (int i = 0; i < n; i++) EngineLoop.RunFrame(kFrame);
    }

    [Fact]
    public void MoveAlongCircleMakesAQuarterTurnInOneSecondAtQuarterSpeed()
    {
        GameObject go = new GameObject("orbiter");
        MoveAlongCircle circle = go.AddComponent<MoveAlongCircle>();
        circle.Speed = 0.25f;
        circle.R = 2f;

        // 30 frames make 1 s. At speed 0.25 that is a quarter turn, and at radius 2 the expected
        // point is (2, 0), with the z angle at 270.
        RunFrames(30);

        Vector3 p = go.transform.localPosition;
        Assert.InRange(p.x, 1.99f, 2.01f);
        Assert.InRange(p.y, -0.01f, 0.01f);
        Assert.InRange(go.transform.localEulerAngles.z, 269.9f, 270.1f);
    }

    [Fact]
    public void DelayPlayEffectHidesEffectsOnEnableAndShowsThemAfterItsTime()
    {
        GameObject go = new GameObject("delayed");
        go.SetActive(false);
        GameObject effect = new GameObject("effect");
        DelayPlayEffect delay = go.AddComponent<DelayPlayEffect>();
        delay.time = 0.5f;
        delay.effects = new[] { effect };

        go.SetActive(true);
        Assert.False(effect.activeSelf);
        // 12 frames are 0.4 s, still short of the 0.5 s delay. Four more make 16 frames, about
        // 0.533 s, which passes it.
        RunFrames(12);
        Assert.False(effect.activeSelf);
        RunFrames(4);
        Assert.True(effect.activeSelf);

        // Re-enabling restarts the delay.
        delay.enabled = false;
        delay.enabled = true;
        Assert.False(effect.activeSelf);
        // The delay counts from the new enable, so it takes the same 16 frames again.
        RunFrames(16);
        Assert.True(effect.activeSelf);
    }

    [Fact]
    public void DelayPlayEffectWithNoDelayShowsItsEffectsOnTheFirstFrame()
    {
        GameObject go = new GameObject("undelayed");
        go.SetActive(false);
        GameObject effect = new GameObject("effect");
        DelayPlayEffect delay = go.AddComponent<DelayPlayEffect>();
        delay.effects = new[] { effect };

        go.SetActive(true);
        Assert.False(effect.activeSelf);
        // With time left at its default, a single frame is enough to show the effect.
        RunFrames(1);
        Assert.True(effect.activeSelf);
    }

    [Fact]
    public void ObjLookAtCameraTurnsBackToTheMainCameraOnItsYAxis()
    {
        GameObject cam = new GameObject("camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.transform.rotation = Quaternion.Euler(20f, 30f, 0f);
        GameObject go = new GameObject("billboard");
        go.transform.rotation = Quaternion.Euler(10f, 0f, 0f);
        ObjLookAtCamera look = go.AddComponent<ObjLookAtCamera>();
        look.isOnlyYAxis = true;

        // The camera's yaw is 30, so the expected yaw is 30 + 180 = 210. Only the Y axis turns, so
        // the billboard's own 10° pitch stays.
        RunFrames(1);

        Vector3 e = go.transform.eulerAngles;
        Assert.InRange(e.y, 209.9f, 210.1f);
        Assert.InRange(e.x, 9.9f, 10.1f);
    }

    [Fact]
    public void ObjLookAtCameraDisablesItselfWithoutACamera()
    {
        GameObject go = new GameObject("billboard");
        ObjLookAtCamera look = go.AddComponent<ObjLookAtCamera>();

        // The constructor has cleared the scene, so no MainCamera exists and the component must
        // already be off right after AddComponent. The frame that follows must then run without
        // failing.
        Assert.False(look.enabled);
        RunFrames(1);
    }

    [Fact]
    public void RecycleScrollViewBoundSpansItsLinesAlongTheScrollDirection()
    {
        DlgRecycleScrollView view = new GameObject("recycle").AddComponent<DlgRecycleScrollView>();
        view._scrollBound = new GameObject("bound").AddComponent<UIWidget>();
        view._cellSize = new Vector2(100f, 50f);
        view._rowCount = 3;
        view.SetCellCount(10);

        // Vertical: 3 cells across each line, 4 lines down.
        RunFrames(1);
        Assert.Equal(300, view._scrollBound.width);
        Assert.Equal(200, view._scrollBound.height);
        view._direction = DlgScrollView.ScrollDirection.Horizontal;
        // Horizontal: the 4 lines of 100 make a width of 400, and the 3 cells of 50 across each
        // line make a height of 150.
        RunFrames(1);
        Assert.Equal(400, view._scrollBound.width);
        Assert.Equal(150, view._scrollBound.height);
    }
}
