/*
 * Checks the camera in the scene. Scroll input zooms through ProCamera2DPanAndZoom and slides the
 * menu elements aside. A zoom reset, a scroll back out past the start or a win hands control to
 * ProCamera2DZoomToFitTargets to refit the board, and afterwards back to pan and zoom. Each test
 * first runs three seconds of frames before it gives input.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;

public class CameraTests : SceneTest {
    ProCamera2DPanAndZoom panAndZoom { get { return scene.cam.GetComponent<ProCamera2DPanAndZoom>(); } }
    ProCamera2DZoomToFitTargets zoomToFit { get { return scene.cam.GetComponent<ProCamera2DZoomToFitTargets>(); } }

    [Fact]
    public void ScrollingInZoomsOnceAndSlidesTheElements() {
        Host.Run(3);
        float size = scene.cam.orthographicSize;
        // The Zoom Reset button can't be tapped until a zoom has happened.
        Assert.False(Tap("Zoom Reset"));
        Host.Scroll(0.5f);
        Host.Run(0.5f);
        Host.Scroll(0.5f);
        Host.Run(0.5f);
        // Two scrolls of 0.5 each lower orthographicSize by 1 in total and push the menu slide to
        // x = 480.
        Assert.Equal((size - 1, true, 480f), (scene.cam.orthographicSize, ProCamera2DPanAndZoom.zoomed, scene.menuSlide.transform.localPosition.x));
        Assert.True(Tap("Zoom Reset"));
    }

    [Fact]
    public void TheResetButtonFitsTheBoardThenHandsBackToPanAndZoom() {
        Host.Run(3);
        Host.Scroll(1);
        Tap("Zoom Reset");
        Host.Run(0.5f);
        // Half a second after the reset, the fit component holds the camera at size 2.75 and x =
        // 1.75, pan and zoom is off and the slide is back at -480. Two seconds later the targets
        // are cleared and pan and zoom is on again.
        Assert.Equal((false, true, 2.75f, 1.75f, -480f), (panAndZoom.enabled, zoomToFit.enabled, scene.cam.orthographicSize, scene.cam.transform.position.x, scene.menuSlide.transform.localPosition.x));
        Host.Run(2);
        Assert.Equal((false, 0, true, false), (ProCamera2DPanAndZoom.zoomed, scene.setup.proCam.CameraTargets.Count, panAndZoom.enabled, zoomToFit.enabled));
    }

    [Fact]
    public void ScrollingBackOutCancelsTheZoom() {
        Host.Run(3);
        Host.Scroll(1);
        Host.Run(0.5f);
        // Scrolling out by 3 after zooming in by 1 passes the starting size, which cancels the
        // zoom the same way as the reset button.
        Host.Scroll(-3);
        Host.Run(0.5f);
        Assert.Equal((false, true, 2.75f, -480f), (panAndZoom.enabled, zoomToFit.enabled, scene.cam.orthographicSize, scene.menuSlide.transform.localPosition.x));
        Host.Run(2);
        Assert.Equal((false, true), (ProCamera2DPanAndZoom.zoomed, panAndZoom.enabled));
    }

    [Fact]
    public void AWinAndADelayedResetResetTheCamera() {
        scene.setup.boardHash = Board(1, 1, 1, 0);
        Host.Run(3);
        Tap("Coin 3");
        Assert.Equal((false, true), (panAndZoom.enabled, zoomToFit.enabled));
        Host.Run(2.5f);
        // The delayed reset waits 1 s: pan and zoom, back on after the win, is still on at 0.5 s
        // and off by 1.1 s.
        scene.zoomReset.ResetCameraDelayed(1);
        Host.Run(0.5f);
        Assert.True(panAndZoom.enabled);
        Host.Run(0.6f);
        Assert.False(panAndZoom.enabled);
    }
}
