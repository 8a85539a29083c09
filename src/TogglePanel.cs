/*
 * Opens or closes a panel with a quarter-second fade of a blocking image and a slider sound.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TogglePanel : MonoBehaviour {

    public GameObject panel;
    public Image blockingPanel;
    Color originalColor;

    Tween colorTween;

    void Awake() {
        originalColor = blockingPanel.color;
        // The blocker starts transparent, and its scene colour is kept as the fade-in target.
        blockingPanel.color = Color.clear;
    }

    public void Toggle() {
        // Completing the previous fade first runs its deactivation callback, so activeSelf
        // reflects the finished state.
        if (colorTween != null && colorTween.IsPlaying()) {
            colorTween.Complete();
        }

        if (panel.activeSelf) {
            // The panel is deactivated only after the fade-out finishes, so it stays visible
            // during the fade.
            colorTween = blockingPanel.DOColor(Color.clear, 0.25f).OnComplete(
                () => {
                    panel.SetActive(false);
                }
            );
            SoundEffects.INSTANCE.PlaySlider(false, -1, 0);
        } else {
            panel.SetActive(true);
            colorTween = blockingPanel.DOColor(originalColor, 0.25f);
            SoundEffects.INSTANCE.PlaySlider(true, -1, 0);
        }
    }

}
