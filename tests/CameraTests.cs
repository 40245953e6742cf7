/*
 * Drives the level's camera through the scene host and checks how it responds: pan limits read
 * from boundary markers, mouse and one-finger drags kept inside those limits, a timed shake that
 * the game-over flag blocks, a chromatic distortion that fades, and a MoveToward object that first
 * takes the camera rig and then glides back to it. Each test starts with Begin and advances time
 * in frames of 0.02 s.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

// the camera
public class CameraTests : SceneTest
{
    Transform cam { get { return level.camera.transform; } }
    // CameraPan moves the untilted rig that holds the camera
    Transform rig { get { return level.cameraPan.transform; } }

    [Fact]
    public void PanLimitsComeFromHiddenBoundaryMarkers()
    {
        Begin();
        CameraPan pan = level.cameraPan;
        Assert.Equal(new[] { -20f, 20f, -20f, 20f }, new[] { pan.xmin, pan.xmax, pan.zmin, pan.zmax });
        Assert.All(Object.FindObjectsOfType<CameraBoundary>(), b => Assert.False(b.GetComponent<MeshRenderer>().enabled));
    }

    [Fact]
    public void AMouseDragMovesTheCameraAgainstItInsideTheLimitsAtItsHeight()
    {
        Begin();
        Host.MoveMouse(640, 360);
        Frames(1);
        Vector3 start = cam.position;
        Host.Press();
        Host.MoveMouse(660, 380);
        Frames(1);
        // The drag of 20 pixels right and up moves the camera 4 units back on both x and z, so 0.2
        // units per pixel, against the drag.
        Assert.Equal(start + new Vector3(-4, 0, -4), cam.position);
        Host.MoveMouse(1000, 700);
        Frames(1);
        // A drag this far would overshoot, so the rig stops at the -20 corner and keeps its height
        // of 30.
        Assert.Equal(new Vector3(-20, 30, -20), rig.position);
        Assert.Equal(start.y, cam.position.y);
        Host.Release();
        // Once the button is released, moving the mouse no longer pans.
        Host.MoveMouse(200, 100);
        Frames(1);
        Assert.Equal(new Vector3(-20, 30, -20), rig.position);
    }

    [Fact]
    public void AOneFingerDragMovesTheCameraAtTheSceneSpeed()
    {
        Begin();
        Vector3 start = cam.position;
        Host.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(640, 360), deltaPosition = new Vector2(-50, 50) });
        Frames(1);
        // A finger delta of (-50, 50) gives (1, 0, -1): 0.02 units per pixel, against the finger
        // on both axes.
        Assert.Equal(start + new Vector3(1, 0, -1), cam.position);

        // a drag that starts on a GUI element, away from the screen's centre, leaves the camera
        GameObject panel = Level.Make("Panel", null, typeof(Collider));
        panel.tag = "GUI";
        panel.transform.position = new Vector3(10, 0, 5);
        // ScreenPoint projects the panel's world position, so the touch lands on its collider.
        Vector3 onPanel = Host.ScreenPoint(panel.transform.position);
        Host.SetTouches(new Touch { phase = TouchPhase.Moved, position = onPanel, deltaPosition = new Vector2(-50, 50) });
        Frames(1);
        Assert.Equal(start + new Vector3(1, 0, -1), cam.position);
    }

    [Fact]
    public void ShakeLastsItsTimeAndNotWhenTheGameIsOver()
    {
        Begin();
        Vector3 start = cam.position;
        level.camera.GetComponent<CameraChake>().shakeCamera(0.1f, 0.5f);
        // Three frames are 0.06 s, still inside the 0.1 s shake.
        Frames(3);
        Assert.NotEqual(start, cam.position);
        // By 0.16 s the shake is over and the camera holds still.
        Frames(5);
        Vector3 settled = cam.position;
        Frames(5);
        Assert.Equal(settled, cam.position);

        // With the game over, even a one-second shake leaves the camera where it was.
        PauseScript.isGameOver = true;
        level.camera.GetComponent<CameraChake>().shakeCamera(1, 0.5f);
        Frames(5);
        Assert.Equal(settled, cam.position);
    }

    [Fact]
    public void DistortDrivesTheEffectForASecondThenLetsItFall()
    {
        Begin();
        VignetteAndChromaticAberration effect = level.camera.GetComponent<VignetteAndChromaticAberration>();
        level.camera.GetComponent<CameraDistort>().distort(2, 5);
        Frames(10);
        // The effect follows 2·cos(5t)+1 of the current time, and intensity is half the
        // aberration.
        Assert.Equal(2 * Mathf.Cos(5 * Time.time) + 1, effect.chromaticAberration, 3);
        Assert.Equal(effect.chromaticAberration / 2, effect.intensity, 3);
        // At 1.4 s after the call, both values have fallen to zero or below.
        Frames(60);
        Assert.True(effect.chromaticAberration <= 0);
        Assert.True(effect.intensity <= 0);
    }

    [Fact]
    public void MoveTowardPutsTheCameraOnTheObjectWhichGlidesToTheCamera()
    {
        Begin();
        MoveToward glider = Level.Make("Glider", null, typeof(MoveToward)).GetComponent<MoveToward>();
        glider.transform.position = new Vector3(5, 10, 5);
        glider.speed = 10;
        Frames(1);
        // One frame after it appears, the rig has been put on the glider.
        Assert.Equal(new Vector3(5, 10, 5), rig.position);
        rig.position = new Vector3(5, 10, 0);
        Frames(10);
        // At speed 10, ten frames of 0.02 s carry the glider 2 units, from z 5 toward the rig at z
        // 0.
        Assert.Equal(new Vector3(5, 10, 3), glider.transform.position);
        Frames(20);
        // The remaining 3 units take 0.3 s, so within the next 0.4 s it reaches the rig.
        Assert.Equal(rig.position, glider.transform.position);
    }
}
