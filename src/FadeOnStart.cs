/*
 * Drives a full-screen Image together with the global audio volume. The screen starts black and
 * silent; FadeIn reveals it and raises the sound over 1.5 seconds, and FadeOut notifies OnFade
 * listeners and then reverses both.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

[RequireComponent(typeof(Image))]
public class FadeOnStart : MonoBehaviour
{
    Image image;

    public float delay = 0.1f;

    public delegate void FadeAction();
    public static event FadeAction OnFade;

    void Start()
    {
        image = GetComponent<Image>();

        image.color = Color.black;

        image.DOFade(1, 0.0f);
        AudioListener.volume = 0.0f;
    }

    public Tween FadeOut()
    {

        if (OnFade != null) {
            OnFade();
        }
        
        DOTween.To(() => AudioListener.volume, x => AudioListener.volume = x, 0.0f, 1.5f);
        // The tween is returned so callers can wait on the fade or chain it.
        return image.DOFade(1, 1.5f);
    }
    public Tween FadeIn()
    {
        
        DOTween.To(() => AudioListener.volume, x => AudioListener.volume = x, 1.0f, 1.5f);
        return image.DOFade(0, 1.5f).SetDelay(delay);
    }
}
