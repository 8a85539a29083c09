/*
 * Controls a camera reset button for a ProCamera2D view. The button becomes usable once the player
 * zooms. A reset, or a win or setup event from Setup, hands the camera to zoom-to-fit, and two
 * seconds later returns it to free pan and zoom. Event subscriptions are paired in OnEnable and
 * OnDisable.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ZoomReset : MonoBehaviour
{
    Button button;
    public ProCamera2D proCam;
    Camera cam;
    Setup setup;
    ProCamera2DPanAndZoom pz;
    ProCamera2DZoomToFitTargets zfit;

    bool dirty = false;

    void Start()
    {
        button = GetComponent<Button>();
        setup = FindObjectOfType<Setup>();
        // The button stays disabled until a zoom event, so at first there is nothing to reset.
        button.interactable = false;

        cam = proCam.GetComponent<Camera>();
        pz = cam.GetComponent<ProCamera2DPanAndZoom>();
        zfit = cam.GetComponent<ProCamera2DZoomToFitTargets>();
    }

    private void OnEnable() {
        Setup.OnWin += this.HandleWin;
        Setup.OnSetup += this.HandleSetup;
        ProCamera2DPanAndZoom.OnZoom += this.ShowCamReset;
        ProCamera2DPanAndZoom.OnCancelZoom += this.ResetCam;
    }

    private void OnDisable() {
        Setup.OnWin -= this.HandleWin;
        Setup.OnSetup -= this.HandleSetup;
        ProCamera2DPanAndZoom.OnZoom -= this.ShowCamReset;
        ProCamera2DPanAndZoom.OnCancelZoom -= this.ResetCam;
    }

    void PrepareCam() {
        proCam.RemoveAllCameraTargets(0f);
        button.interactable = true;
    }

    void ShowCamReset() {
        button.interactable = true;
    }

    void ResetCam() {
        if (button.interactable) {
            // Cancelling a zoom only resets when the button is enabled, and it goes through the
            // button's click listeners rather than calling ResetCamera directly.
            button.onClick.Invoke();
        }
    }

    public void ResetCameraDelayed(float delay = 1f) {
        StartCoroutine(DelayReset(delay));
    }

    private IEnumerator DelayReset(float delay) {
        yield return new WaitForSeconds(delay);
        ResetCamera();
    }

    public void ResetCamera() {
        pz.enabled = false;
        zfit.enabled = true;
        button.interactable = false;

        setup.ResetZoom();

        // Stopping all coroutines cancels any pending delayed reset or earlier re-enable, so just
        // one re-enable wait is ever pending.
        StopAllCoroutines();
        StartCoroutine(ReEnable());
    }

    void HandleWin() {
        ResetCamera();
    }

    void HandleSetup() {
        ResetCamera();
    }

    private IEnumerator ReEnable() {
        yield return new WaitForSeconds(2f);
        ProCamera2DPanAndZoom.zoomed = false;

        proCam.RemoveAllCameraTargets(0f);
        
        pz.enabled = true;
        pz.Reset();

        zfit.enabled = false;
    }
}
