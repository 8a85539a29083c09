/*
 * Slides a UI element away while ProCamera2D's pan-and-zoom reports a zoom and brings it back when
 * the zoom is cancelled. Both moves mirror the anchored x about zero.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;

public class SlideOnZoom : MonoBehaviour {

    RectTransform pos;
    float xPos;
    public float tweenTime = 0.1f;

    Tween hideTween;
    Tween showTween;
    /// <summary>
    /// Keeps repeated zoom events from mirroring twice, so Hide and Show alternate.
    /// </summary>
    bool hidden;

    void Start() {
        pos = GetComponent<RectTransform>();
    }

    void OnEnable() {
        ProCamera2DPanAndZoom.OnZoom += Hide;
        ProCamera2DPanAndZoom.OnCancelZoom += Show;
    }

    void OnDisable() {
        ProCamera2DPanAndZoom.OnZoom -= Hide;
        ProCamera2DPanAndZoom.OnCancelZoom -= Show;
    }

    void Hide() {
        if (hidden) {
            return;
        }
        hidden = true;
        if (showTween != null && showTween.IsPlaying()) {
            showTween.Complete();
        }
        // Negating x once hides the element and negating again restores it, e.g. 120 goes to -120
        // and back. Completing the other tween first makes the x read here an endpoint rather than
        // a mid-tween value.
        hideTween = pos.DOAnchorPos3DX(-1 * pos.anchoredPosition3D.x, tweenTime);
    }

    void Show() {
        if (!hidden) {
            return;
        }
        hidden = false;
        if (hideTween != null && hideTween.IsPlaying()) {
            hideTween.Complete();
        }
        showTween = pos.DOAnchorPos3DX(-1 * pos.anchoredPosition3D.x, tweenTime);
    }

}
