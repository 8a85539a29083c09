/*
 * These tests check UI screen behaviour: fading, slide-in and win panels, the toggle panel with
 * its blocker, vibration muting and the tutorial flag. Each test moves the scene forward through
 * Host.Run by a number of seconds, then asserts positions, alpha, AudioListener.volume, sounds and
 * saved prefs.
 */
using DG.Tweening;
using UnityEngine;
using Xunit;

public class ScreenTests : SceneTest {

    [Fact]
    public void FadeStartsBlackAndMutedThenFadesOutAndIn() {
        // One sixtieth of a second in, the fade image is opaque and the volume is 0. Two seconds
        // later both are reversed, so the opening fade ends within that time.
        Host.Run(1 / 60f);
        UnityEngine.UI.Image image = scene.fade.GetComponent<UnityEngine.UI.Image>();
        Assert.Equal((1f, 0f), (image.color.a, AudioListener.volume));
        Host.Run(2);
        Assert.Equal((0f, 1f), (image.color.a, AudioListener.volume));

        // The panel is shown just before FadeOut, yet once the fade ends it is expected back at x
        // 1200.
        scene.winPanel.Show();
        scene.fade.FadeOut();
        Host.Run(1.5f);
        Assert.Equal((1f, 0f, 1200f), (image.color.a, AudioListener.volume, scene.winPanel.transform.localPosition.x));
        scene.fade.FadeIn();
        // At 0.1 seconds into FadeIn the alpha is still 1.
        Host.Run(0.1f);
        Assert.Equal(1f, image.color.a);
        Host.Run(1.5f);
        Assert.Equal((0f, 1f), (image.color.a, AudioListener.volume));
    }

    [Fact]
    public void SlideInSlidesInAtStartThenTogglesBetweenItsPositions() {
        Host.Run(0.1f);
        Assert.True(scene.slideIn.transform.localPosition.y < -800f);
        Host.Run(1);
        Assert.Equal(-800f, scene.slideIn.transform.localPosition.y);
        Tap("Slide In");
        Host.Run(0.5f);
        Assert.Equal(-1200f, scene.slideIn.transform.localPosition.y);
        Tap("Slide In");
        Host.Run(0.5f);
        Assert.Equal(-800f, scene.slideIn.transform.localPosition.y);
    }

    [Fact]
    public void WinPanelShowsAndHides() {
        int shown = 0;
        // The handler counts OnShow calls from startup onward. Since the count ends at 1, neither
        // startup nor Hide raises it. It is removed before asserting so the static event does not
        // keep it.
        SlideInOnWin.ShowAction count = () => shown++;
        SlideInOnWin.OnShow += count;
        Host.Run(1);
        scene.winPanel.Hide();
        Host.Run(0.5f);
        Assert.Equal(1200f, scene.winPanel.transform.localPosition.x);
        scene.winPanel.Show();
        Host.Run(0.5f);
        SlideInOnWin.OnShow -= count;
        Assert.Equal((0f, 1), (scene.winPanel.transform.localPosition.x, shown));
    }

    [Fact]
    public void TogglePanelFadesTheBlockerAndHidesThePanelAfterTheFade() {
        Host.Run(1);
        UnityEngine.UI.Image blocker = scene.togglePanel.blockingPanel;
        Tap("Panel Button");
        Host.Run(0.5f);
        Assert.Equal((true, 0.5f, "open"), (scene.togglePanel.panel.activeSelf, blocker.color.a, Sound()));
        Tap("Panel Button");
        // The panel stays active at 0.1 seconds and is inactive by 0.5 seconds, once the blocker
        // alpha reaches 0.
        Host.Run(0.1f);
        Assert.True(scene.togglePanel.panel.activeSelf);
        Host.Run(0.4f);
        Assert.Equal((false, 0f, "close"), (scene.togglePanel.panel.activeSelf, blocker.color.a, Sound()));
    }

    [Fact]
    public void VibrationSettingIsSavedAndRestored() {
        // The pref is set before the first run so the toggle starts on. The tap then clears it and
        // plays a click without vibrating, and the next sound vibrates once.
        PlayerPrefs.SetInt("vibrateMute", 1);
        Host.Run(1);
        Assert.True(scene.vibrate.toggle.isOn);
        int vibrations = Handheld.vibrations;
        Tap("Vibrate");
        Assert.Equal((0, "click", vibrations), (Pref("vibrateMute"), Sound(), Handheld.vibrations));
        scene.sound.Play();
        Assert.Equal(vibrations + 1, Handheld.vibrations);

        // The clip is cleared so that the null check proves MuteNoSound(true) played nothing. The
        // later Play then adds no vibration.
        scene.sound.source.lastClip = null;
        scene.vibrate.MuteNoSound(true);
        Assert.Equal((1, null), (Pref("vibrateMute"), scene.sound.source.lastClip));
        scene.sound.Play();
        Assert.Equal(vibrations + 1, Handheld.vibrations);
    }

    [Fact]
    public void ExitTutorialIsSaved() {
        Host.Run(1);
        Tap("Exit Tutorial");
        Assert.Equal(1, Pref("tutorialcomplete"));
    }
}
