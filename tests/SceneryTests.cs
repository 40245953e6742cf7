/*
 * Checks the level's decorative behaviours by building each one in the scene and sampling it frame
 * by frame. The behaviours are explosion and water animations that switch child objects on and
 * off, a bobbing float, critters walking an iTween path and a tree spawner. The rest are a line
 * drawn through child spheres and a close button that hides a box and later destroys it. The
 * helpers create inactive child frames and report which one is active.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// scenery
public class SceneryTests : SceneTest
{
    GameObject[] FramesUnder(GameObject parent, int count)
    {
        // Every frame starts inactive, so only the component under test turns frames on.
        return Enumerable.Range(0, count).Select(i => { GameObject f = Level.Make("Frame" + i, parent); f.SetActive(false); return f; }).ToArray();
    }

    static int Shown(GameObject[] frames)
    {
        // Returns the index of the first active frame, or -1 when none is shown.
        return System.Array.FindIndex(frames, f => f.activeSelf);
    }

    [Fact]
    public void ExplosionShowsItsFramesInTurnThenIsDestroyed()
    {
        Begin();
        Explosion explosion = Level.Make("Explosion", null, typeof(Explosion)).GetComponent<Explosion>();
        explosion.explosionFrames = FramesUnder(explosion.gameObject, 3);
        explosion.frameDelay = 0.1f;
        var seen = new List<int>();
        // Stops after 20 frames or as soon as the explosion has been destroyed.
        for (int i = 0; i < 20 && explosion != null; i++)
        {
            Frames(1);
            // Records the shown index only when it changes; the default of -2 makes sure the first
            // reading is always recorded.
            if (seen.LastOrDefault(-2) != Shown(explosion.explosionFrames)) seen.Add(Shown(explosion.explosionFrames));
        }
        Assert.Equal(new[] { 0, 1, 2, -1 }, seen);
        // Six more frames, 0.12 s, are enough for the explosion to destroy itself after its last
        // frame.
        Frames(6);
        Assert.True(explosion == null);
    }

    [Theory]
    [InlineData(1, new[] { 0, 0, 0, 0, 0 })]
    [InlineData(2, new[] { 0, 1, 0, 1, 0 })]
    [InlineData(3, new[] { 0, 1, 2, 0, 1 })]
    public void WaterLoopsItsFramesOneDelayApart(int count, int[] expected)
    {
        Begin();
        WaterAnimator water = Level.Make("Water", null, typeof(WaterAnimator)).GetComponent<WaterAnimator>();
        water.waterFrames = FramesUnder(water.gameObject, count);
        water.frameDelay = 0.1f;
        Frames(1);
        // Restarting the timer from now puts each 6-frame sample (0.12 s) just past one more 0.1 s
        // delay.
        water.lastFrameChange = Time.time;
        var shown = new List<int>();
        for (int i = 0; i < expected.Length; i++)
        {
            shown.Add(Shown(water.waterFrames));
            // Exactly one water frame is visible at each sample.
            Assert.Single(water.waterFrames, f => f.activeSelf);
            Frames(6);
        }
        // With three frames the loop reads 0, 1, 2, 0, 1, and a single frame never changes.
        Assert.Equal(expected, shown);
    }

    [Fact]
    public void FloatBobsUpAndDown()
    {
        Begin();
        Transform buoy = Level.Make("Buoy", null, typeof(Float)).transform;
        var heights = new List<float>();
        // 300 frames cover six seconds of bobbing.
        for (int i = 0; i < 300; i++)
        {
            Frames(1);
            heights.Add(buoy.position.y);
        }
        Assert.True(heights.Max() > 0);
        Assert.True(heights.Min() < heights.Max());
        // Successive heights both rise and fall at some point in the run.
        Assert.True(heights.Zip(heights.Skip(1), (a, b) => b > a).Distinct().Count() == 2);
    }

    Critter MakeCritter(bool rotateModel)
    {
        GameObject go = Level.Make("Critter", null, typeof(iTweenPath), typeof(Critter));
        iTweenPath path = go.GetComponent<iTweenPath>();
        // Path names include the flag, so the two critters' paths have different names.
        path.pathName = "CritterPath" + rotateModel;
        path.nodes.AddRange(new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0) });
        Critter critter = go.GetComponent<Critter>();
        critter.critterPrefab = Host.Hold(Level.Make("Bug", null));
        critter.moveSpeed = 5;
        critter.rotateModel = rotateModel;
        return critter;
    }

    [Fact]
    public void CritterWalksItsPathAndStartsOverBackwardsWhenRotated()
    {
        Critter forward = MakeCritter(false), backward = MakeCritter(true);
        Begin();
        // Together with Begin's two frames this makes 50 frames, one second at speed 5, so both
        // bugs are halfway along the 10-unit path.
        Frames(48);
        Assert.Equal(new Vector3(5, 0, 0), forward.transform.GetChild(0).position);
        Assert.Equal(new Vector3(5, 0, 0), backward.transform.GetChild(0).position);
        Assert.Equal(new Vector3(1, 0, 0), forward.transform.GetChild(0).forward);
        // At 2.2 s the forward bug has started over from the first node and is 1 unit in, while
        // the rotated bug walks back from the far end and is at 9.
        Frames(60);
        Assert.Equal(new Vector3(1, 0, 0), forward.transform.GetChild(0).position);
        Assert.Equal(new Vector3(9, 0, 0), backward.transform.GetChild(0).position);
    }

    [Fact]
    public void TreeSpawnerScattersTreesAndClearsThem()
    {
        Begin();
        TreeSpawner spawner = Level.Make("Trees", null, typeof(TreeSpawner)).GetComponent<TreeSpawner>();
        spawner.tree = Host.Hold(Level.Make("Tree", null));
        spawner.numberOfTrees = 5;
        spawner.rangeOfSpawnArea = 10;
        spawner.spawnOn = true;
        Frames(2);
        Assert.Equal(5, spawner.transform.childCount);
        // A range of 10 bounds every x, including the spawner's own transform, which is part of
        // the list.
        Assert.All(spawner.GetComponentsInChildren<Transform>(), t => Assert.InRange(t.position.x, -10, 10));
        // Setting clearChildren removes every spawned tree within one frame.
        spawner.clearChildren = true;
        Frames(1);
        Assert.Equal(0, spawner.transform.childCount);
    }

    [Fact]
    public void SphereWebDrawsItsLineThroughItsSpheresAndBack()
    {
        Begin();
        GameObject web = Level.Make("Web", null, typeof(LineRenderer), typeof(sphereWebConnector));
        for (int i = 0; i < 8; i++)
        {
            Level.Make("Sphere", web).transform.position = new Vector3(i, 0, i * i);
        }
        Frames(1);
        LineRenderer line = web.GetComponent<LineRenderer>();
        for (int i = 0; i < 8; i++)
        {
            Assert.Equal(new Vector3(i, 0, i * i), line.GetPosition(i));
        }
        // The ninth point goes back to the first sphere, closing the loop.
        Assert.Equal(new Vector3(0, 0, 0), line.GetPosition(8));
    }

    [Fact]
    public void CloseBoxPlaysHidesAndDestroysTheBoxLater()
    {
        Begin();
        closeBox close = Level.Make("Close", null, typeof(AudioSource), typeof(closeBox)).GetComponent<closeBox>();
        close.myAudio = close.GetComponent<AudioSource>();
        close.box = Level.Make("Box", null);
        close.Close();
        Assert.True(close.myAudio.isPlaying);
        Assert.False(close.box.activeSelf);
        // 1.8 s later the box still exists, and by 2.1 s it has been destroyed.
        Frames(90);
        Assert.True(close.box != null);
        Frames(15);
        Assert.True(close.box == null);
    }
}
