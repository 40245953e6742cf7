using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

// job 16: the camera
public class CameraTests : SceneTest
{
    Transform cam { get { return level.camera.transform; } }

    [Fact]
    public void PanLimitsComeFromHiddenBoundaryMarkers()
    {
        Begin();
        CameraPan pan = level.camera.GetComponent<CameraPan>();
        Assert.Equal(new[] { -20f, 20f, -20f, 20f }, new[] { pan.xmin, pan.xmax, pan.zmin, pan.zmax });
        Assert.All(Object.FindObjectsOfType<CameraBoundary>(), b => Assert.False(b.GetComponent<MeshRenderer>().enabled));
    }

    [Fact]
    public void AMouseDragMovesTheCameraAgainstItInsideTheLimits()
    {
        Begin();
        Host.MoveMouse(640, 360);
        Frames(1);
        float x = cam.position.x;
        Host.Press();
        Host.MoveMouse(660, 360);
        Frames(1);
        Assert.Equal(x - 4, cam.position.x, 3);
        Host.MoveMouse(1000, 360);
        Frames(1);
        Assert.Equal(-20f, cam.position.x);
        Host.Release();
        Host.MoveMouse(200, 360);
        Frames(1);
        Assert.Equal(-20f, cam.position.x);
    }

    [Fact]
    public void AOneFingerDragMovesTheCamera()
    {
        Begin();
        level.camera.GetComponent<CameraPan>().speed = 1;
        float x = cam.position.x;
        Host.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(-50, 0) });
        Frames(1);
        Assert.Equal(x + 1, cam.position.x, 3);
    }

    [Fact]
    public void ShakeLastsItsTimeAndNotWhenTheGameIsOver()
    {
        Begin();
        Vector3 start = cam.position;
        level.camera.GetComponent<CameraChake>().shakeCamera(0.1f, 0.5f);
        Frames(3);
        Assert.NotEqual(start, cam.position);
        Frames(5);
        Vector3 settled = cam.position;
        Frames(5);
        Assert.Equal(settled, cam.position);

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
        Assert.Equal(2 * Mathf.Cos(5 * Time.time) + 1, effect.chromaticAberration, 3);
        Assert.Equal(effect.chromaticAberration / 2, effect.intensity, 3);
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
        Assert.Equal(new Vector3(5, 10, 5), cam.position);
        cam.position = new Vector3(5, 10, 0);
        Frames(10);
        Assert.Equal(new Vector3(5, 10, 3), glider.transform.position);
        Frames(20);
        Assert.Equal(cam.position, glider.transform.position);
    }
}
