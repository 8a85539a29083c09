/*
 * Tweens the object vertically between its starting local y and yOffPosition, with each Toggle
 * reversing the direction.
 */
using UnityEngine;
using DG.Tweening;

public class SlideIn : MonoBehaviour {

    public float tweenTime;
    public float yOffPosition;
    float yPos;

    Tween tween;

    void Awake() {
        yPos = transform.localPosition.y;
        // Jumps off-screen instantly, so the Toggle that follows sees y different from yPos and
        // slides the object back in.
        transform.DOLocalMoveY(yOffPosition, 0).Complete();
        Toggle();
    }

    public void Toggle() {
        // Completing a running tween first leaves y exactly at an endpoint, which the equality
        // check below relies on.
        if (tween != null && tween.IsPlaying()) {
            tween.Complete();
        }
        if (transform.localPosition.y == yPos) {
            tween = transform.DOLocalMoveY(yOffPosition, tweenTime);
        } else {
            tween = transform.DOLocalMoveY(yPos, tweenTime);
        }
    }
}
