/*
 * Checks the settings menu. The difficulty, size and eights buttons cycle through previews that
 * show a lock until the game is bought and enough wins are stored. Solidify commits a preview to
 * PlayerPrefs and Reset drops it. The menu and its sections slide into place. Unlock state is read
 * from PlayerPrefs when asked, so the tests set counts straight in PlayerPrefs, and each Unlocking
 * method reports a new unlock only on its first call.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {

    [Fact]
    public void DifficultyCyclesAndShowsThePurchaseLock() {
        Host.Run(2);
        SetDifficultyButton difficulty = scene.difficulty;
        // Without Purchased, the medium preview shows the lock and "Purchase Below", and New Game
        // is disabled while a locked mode is shown.
        Tap("Difficulty");
        Assert.Equal(("lock", "Medium", "Purchase Below", false), (SpriteOf(difficulty), difficulty.unlockCount.text, difficulty.outOfUnlockCount.text, scene.newGame.interactable));
        Host.Run(1);
        Tap("Difficulty");
        Assert.Equal(("lock", "Hard"), (SpriteOf(difficulty), difficulty.unlockCount.text));
        // A third tap wraps back to easy, which clears the text and enables New Game again.
        Tap("Difficulty");
        Assert.Equal(("easy", "", true), (SpriteOf(difficulty), difficulty.unlockCount.text, scene.newGame.interactable));
        // With nothing bought, medium reports no unlock.
        Assert.False(difficulty.MediumUnlocking());
    }

    [Fact]
    public void PurchasedModesWaitForTheirWins() {
        PlayerPrefs.SetInt("Purchased", 1);
        PlayerPrefs.SetInt("MediumModeCount", 2);
        Host.Run(2);
        SetDifficultyButton difficulty = scene.difficulty;
        Tap("Difficulty");
        // The game is bought but short of wins: 0 of the 3 easy wins that medium needs, shown
        // beside the 2 medium wins already stored.
        Assert.Equal(("lock", "0", "3", "2"), (SpriteOf(difficulty), difficulty.unlockCount.text, difficulty.outOfUnlockCount.text, difficulty.winCount.text));
        // Solidifying while a locked mode is previewed commits easy instead, as GameMode 1 and the
        // in-game easy sprite.
        difficulty.Solidify();
        Assert.Equal((1, "easy", "in-game easy"), (Pref("GameMode"), SpriteOf(difficulty), difficulty.otherImage.sprite.name));

        // Three easy wins meet the medium threshold, set straight in PlayerPrefs.
        PlayerPrefs.SetInt("EasyCount", 3);
        Tap("Difficulty");
        // Reset drops the preview back to the committed easy mode.
        difficulty.Reset();
        Assert.Equal(("easy", 1), (SpriteOf(difficulty), difficulty.GetMode()));
        Tap("Difficulty");
        Assert.Equal("medium", SpriteOf(difficulty));
        difficulty.Solidify();
        Assert.Equal((2, "in-game medium"), (Pref("GameMode"), difficulty.otherImage.sprite.name));
    }

    [Fact]
    public void SetModeClicksToItAndUnlockingHappensOnce() {
        PlayerPrefs.SetInt("Purchased", 1);
        PlayerPrefs.SetInt("EasyCount", 3);
        PlayerPrefs.SetInt("MediumModeCount", 3);
        Host.Run(2);
        // SetMode clicks the button through to mode 3, and the sprite reads hard a second later.
        scene.difficulty.SetMode(3);
        Host.Run(1);
        Assert.Equal("hard", SpriteOf(scene.difficulty));
        // Each Unlocking call is true only the first time its threshold is met, and both unlocks
        // end up stored in PlayerPrefs.
        Assert.Equal((true, false, true, false), (scene.difficulty.MediumUnlocking(), scene.difficulty.MediumUnlocking(), scene.difficulty.HardUnlocking(), scene.difficulty.HardUnlocking()));
        Assert.Equal((1, 1), (Pref("MediumModeUnlocked"), Pref("HardModeUnlocked")));
    }

    [Fact]
    public void SizeCyclesOnceUnlocked() {
        scene.size.mediumUnlockCount = 5;
        Host.Run(2);
        Assert.False(Tap("Size"));
        // Size needs no purchase: five easy wins alone unlock it.
        PlayerPrefs.SetInt("EasyCount", 5);
        Assert.Equal((true, false), (scene.size.MediumUnlocking(), scene.size.MediumUnlocking()));
        Assert.True(Tap("Size"));
        Assert.Equal("medium size", SpriteOf(scene.size));
        // Reset returns the preview to the committed small size.
        scene.size.Reset();
        Assert.Equal("small", SpriteOf(scene.size));
        scene.size.SetSize(2);
        // SetSize(2) is given frames to take effect before Solidify commits it to SizePref.
        Host.Run(2.5f);
        scene.size.Solidify();
        Assert.Equal((2, 2, "in-game medium size"), (scene.size.GetSize(), Pref("SizePref"), scene.size.otherImage.sprite.name));
    }

    [Fact]
    public void EightsStaysLockedUntilPurchased() {
        // Neither a stored EightsUnlocked flag nor ten hard wins opens eights without Purchased.
        PlayerPrefs.SetInt("EightsUnlocked", 1);
        PlayerPrefs.SetInt("HardModeCount", 10);
        Host.Run(2);
        Assert.False(Tap("Eights"));
        Assert.False(scene.eights.EightsUnlocking());
    }

    [Fact]
    public void EightsPreviewsUnlocksAndSolidifies() {
        PlayerPrefs.SetInt("Purchased", 1);
        Host.Run(2);
        Assert.False(Tap("Eights"));
        // Once the game is bought, ten hard wins unlock eights, and the unlock is reported only
        // once.
        PlayerPrefs.SetInt("HardModeCount", 10);
        Assert.Equal((true, false), (scene.eights.EightsUnlocking(), scene.eights.EightsUnlocking()));
        scene.eights.ToggleGameMode();
        Assert.Equal("oct", SpriteOf(scene.eights));
        // Reset drops the oct preview back to hex, the committed mode.
        scene.eights.Reset();
        Assert.Equal("hex", SpriteOf(scene.eights));
        // Solidify follows Setup.eights, so the value set here is what it stores as EightsMode 1.
        Setup.eights = true;
        scene.eights.Solidify();
        Assert.Equal(("oct", 1), (SpriteOf(scene.eights), Pref("EightsMode")));
    }

    [Fact]
    public void MenuTogglesOpenAndClosed() {
        Host.Run(2);
        SettingsSlide settings = scene.settings;
        Tap("Menu Button");
        Host.Run(0.5f);
        // Opening puts the panel at x = 400 and its options at 0, shows the blocker and logo, and
        // plays the open clip. Closing returns -400 and 800, hides both and plays the close clip.
        Assert.Equal((400f, 0f, true, true, "open"), (settings.transform.localPosition.x, settings.menuOptions.transform.localPosition.x, settings.gameBlocker.gameObject.activeSelf, settings.melreliaLogo.gameObject.activeSelf, Sound()));
        Tap("Menu Button");
        Host.Run(0.5f);
        Assert.Equal((-400f, 800f, false, false, "close"), (settings.transform.localPosition.x, settings.menuOptions.transform.localPosition.x, settings.gameBlocker.gameObject.activeSelf, settings.melreliaLogo.gameObject.activeSelf, Sound()));
    }

    [Fact]
    public void CloseIfOpenClosesOnlyAnOpenMenuAndDropsThePreviews() {
        Host.Run(2);
        Tap("Difficulty");
        // With the menu closed this does nothing, so the locked preview stays.
        scene.settings.CloseIfOpen();
        Assert.Equal("lock", SpriteOf(scene.difficulty));
        Tap("Menu Button");
        Host.Run(0.5f);
        // Tapping the blocker behind the open menu closes it and resets the previews to the
        // committed easy mode.
        Tap("Blocker");
        Host.Run(0.5f);
        Assert.Equal((-400f, "easy", true), (scene.settings.transform.localPosition.x, SpriteOf(scene.difficulty), scene.newGame.interactable));
    }

    [Fact]
    public void SectionsMoveTheStripAndDisableOnlyTheirButton() {
        Host.Run(2);
        SettingsSlide settings = scene.settings;
        UnityEngine.UI.Button[] buttons = { settings.systemSettingsButton, settings.tutorialButton, settings.qrButton, settings.gameSettingsButton };
        // Each section sets the options strip's y: QR 600, Tutorial -1200, System Settings 0 and
        // Game Settings -600. The tapped section's button is the only one left non-interactable.
        foreach ((string section, float y) in new[] { ("QR", 600f), ("Tutorial", -1200f), ("System Settings", 0f), ("Game Settings", -600f) }) {
            Tap(section);
            Host.Run(0.5f);
            Assert.Equal((y, section), (settings.menuOptions.transform.localPosition.y, buttons.Single(b => !b.interactable).gameObject.name));
        }
    }
}
