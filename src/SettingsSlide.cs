/*
 * Slides a settings panel in and out horizontally with DOTween and moves an inner menu strip
 * vertically to show one of four pages. The panel counts as open while its anchored x is positive.
 * Opening moves it to +xPos and the strip left by twice xPos, and closing reverses both. Each page
 * method completes any running vertical tween, moves the strip to a precomputed y and disables
 * only that page's button. Closing returns to the game settings page once the slide ends, and
 * raises OnClose.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
public class SettingsSlide : MonoBehaviour {

	public delegate void CloseAction ();
	/// <summary>
	/// Raised on each close from Toggle or CloseIfOpen, right as the slide starts rather than when
	/// it ends.
	/// </summary>
	public static event CloseAction OnClose;

	public Button systemSettingsButton;
	public Button tutorialButton;
	public Button qrButton;
	public Button gameSettingsButton;
	public Image gameBlocker;
	public Button melreliaLogo;
	public Image menuOptions;

	public float tweenTime = .1f;
	RectTransform pos;
	float xPos;
	Tween tween;
	Tween menuTween;
	Canvas canvas;
	float qrYpos;
	float gameSettingsYpos;
	float tutorialYpos;
	float systemSettingsYpos;
	Tween yTween;
	// Use this for initialization
	void Awake () {
		canvas = FindObjectOfType<Canvas> ();
		pos = GetComponent<RectTransform> ();
		// The absolute starting x is the slide distance; a start x of -300 gives xPos 300, so the
		// panel sits at 300 when open and -300 when closed.
		xPos = Mathf.Abs (pos.anchoredPosition3D.x);
		if (menuOptions != null) {

			// Page positions are offsets of the strip height h from its start y0: QR at y0+h, game
			// settings at y0-h, tutorial at y0-2h, system settings at y0. With y0 0 and h 100
			// these are 100, -100, -200 and 0.
			qrYpos = menuOptions.rectTransform.localPosition.y + menuOptions.GetComponent<RectTransform> ().rect.height;
			gameSettingsYpos = menuOptions.rectTransform.localPosition.y - menuOptions.GetComponent<RectTransform> ().rect.height;
			tutorialYpos = menuOptions.rectTransform.localPosition.y - menuOptions.GetComponent<RectTransform> ().rect.height * 2;
			systemSettingsYpos = menuOptions.rectTransform.localPosition.y;

		}
		gameBlocker.gameObject.SetActive (false);
		melreliaLogo.gameObject.SetActive (false);

	}

	void Start () {
		// Begins on the game settings page.
		GameSettings ();
	}

	public void CloseIfOpen () {
		// As in Toggle, a running slide is finished first.
		if (tween != null && tween.IsPlaying()) {
			tween.Complete ();
			menuTween.Complete ();
		}
		// Acts only when open, so a closed panel stays put; unlike Toggle it also tells Setup the
		// options closed.
		if (pos.anchoredPosition3D.x > 0) {
			SoundEffects.INSTANCE.PlaySlider (false);
			tween = pos.DOAnchorPos3DX (-xPos, tweenTime).OnComplete (() => GameSettings ());
			menuTween = menuOptions.rectTransform.DOAnchorPos3DX (menuOptions.rectTransform.anchoredPosition3D.x + xPos * 2, tweenTime);
			gameBlocker.gameObject.SetActive (false);
			melreliaLogo.gameObject.SetActive (false);
			if (OnClose != null) OnClose ();
			FindObjectOfType<Setup> ().OptionsClosed ();
		}
	}

	public void Toggle () {
		
		// Finishing a running slide first lets the x check below see the final position, not a
		// midway one.
		if (tween != null && tween.IsPlaying()) {
			tween.Complete ();
			menuTween.Complete ();
		}
		if (pos.anchoredPosition3D.x > 0) {
			SoundEffects.INSTANCE.PlaySlider (false);
			tween = pos.DOAnchorPos3DX (-xPos, tweenTime).OnComplete (() => GameSettings ());
			// The strip moves opposite to the panel by twice the distance, relative to wherever it
			// is now.
			menuTween = menuOptions.rectTransform.DOAnchorPos3DX (menuOptions.rectTransform.anchoredPosition3D.x + xPos * 2, tweenTime);
			gameBlocker.gameObject.SetActive (false);
			melreliaLogo.gameObject.SetActive (false);
			if (OnClose != null) OnClose ();
			

		} else {
			tween = pos.DOAnchorPos3DX (xPos, tweenTime);
			menuTween = menuOptions.rectTransform.DOAnchorPos3DX (menuOptions.rectTransform.anchoredPosition3D.x - xPos * 2, tweenTime);
			gameBlocker.gameObject.SetActive (true);
			melreliaLogo.gameObject.SetActive (true);
			SoundEffects.INSTANCE.PlaySlider (true);
		}
	}

	public bool Open () {

		// A slide still in progress counts by its current x.
		return pos.anchoredPosition3D.x > 0;

	}

	public void QR () {
		// Completing the previous vertical tween stops two tweens driving the strip's y at once.
		if (yTween != null && yTween.IsPlaying ()) yTween.Complete ();
		yTween = menuOptions.rectTransform.DOAnchorPos3DY (qrYpos, tweenTime);
		systemSettingsButton.interactable = true;
		tutorialButton.interactable = true;
		qrButton.interactable = false;
		gameSettingsButton.interactable = true;

	}

	public void GameSettings () {
		if (yTween != null && yTween.IsPlaying ()) yTween.Complete ();
		yTween = menuOptions.rectTransform.DOAnchorPos3DY (gameSettingsYpos, tweenTime);
		systemSettingsButton.interactable = true;
		tutorialButton.interactable = true;
		qrButton.interactable = true;
		gameSettingsButton.interactable = false;
	}

	public void Tutorial () {
		if (yTween != null && yTween.IsPlaying ()) yTween.Complete ();
		yTween = menuOptions.rectTransform.DOAnchorPos3DY (tutorialYpos, tweenTime);
		systemSettingsButton.interactable = true;
		tutorialButton.interactable = false;
		qrButton.interactable = true;
		gameSettingsButton.interactable = true;
	}

	public void SystemSettings () {
		if (yTween != null && yTween.IsPlaying ()) yTween.Complete ();
		yTween = menuOptions.rectTransform.DOAnchorPos3DY (systemSettingsYpos, tweenTime);
		systemSettingsButton.interactable = false;
		tutorialButton.interactable = true;
		qrButton.interactable = true;
		gameSettingsButton.interactable = true;
	}
}
