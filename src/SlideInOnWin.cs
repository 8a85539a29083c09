/*
 * Slides the object horizontally between its starting x and an offset position. Show slides it in
 * and raises the static OnShow event. Hide slides it out, and it is also triggered by
 * FadeOnStart.OnFade while the object is enabled.
 */
using UnityEngine;
using DG.Tweening;

public class SlideInOnWin : MonoBehaviour {

    public float tweenTime;
    public float xOffPosition;
    float xPos;

    Tween tween;

    public delegate void ShowAction();
    public static event ShowAction OnShow;

    void Awake() {
        xPos = transform.localPosition.x;
        // Converts the Inspector offset into an absolute x, e.g. xPos 100 with an offset of 500
        // gives 600.
        xOffPosition = xOffPosition + xPos;
    }

    void OnEnable() {
        FadeOnStart.OnFade += Hide;
    }

    void OnDisable() {
        FadeOnStart.OnFade -= Hide;
    }

    public void Show() {
        // Finishing an in-flight tween first keeps two tweens from driving x at once.
        if (tween != null && tween.IsPlaying()) {
            tween.Complete();
        }
        tween = transform.DOLocalMoveX(xPos, tweenTime);
        if (OnShow != null)
            OnShow();
    }

    public void Hide() {
        if (tween != null && tween.IsPlaying()) {
            tween.Complete();
        }
        tween = transform.DOLocalMoveX(xOffPosition, tweenTime);
    }
}
