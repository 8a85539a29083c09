/*
 * Checks the board through the scene. A board hash lays coins lit or dark in a hex or square
 * layout, and New Game commits the menu choices and lays a fresh board behind a fade. Lighting the
 * last dark coin counts one win for the current mode and can unlock more, and the trail highlights
 * the coins and then fades. Each test sets PlayerPrefs or scene.setup.boardHash before its first
 * Host.Run, because the frames it runs lay the board from them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests : SceneTest {

    [Theory]
    [InlineData(0, 0.5f, -0.866f)]
    [InlineData(1, 0f, -1f)]
    public void ResetLaysTheBoardFromItsHash(int eightsMode, float x, float y) {
        // EightsMode 0 gives the offset hex rows and 1 the square grid: coin 2, first of the
        // second row of two, sits at (0.5, -0.866) or at (0, -1).
        PlayerPrefs.SetInt("EightsMode", eightsMode);
        // These are four coins, two a row, where a byte of 1 reads as lit and 0 as dark, as the
        // lit check below expects.
        scene.setup.boardHash = Board(1, 0, 1, 1);
        int setups = 0;
        Setup.SetupAction count = () => setups++;
        Setup.OnSetup += count;
        Host.Run(0.1f);
        // OnSetup is static, so the counter is removed before the asserts; otherwise it would stay
        // subscribed for later tests.
        Setup.OnSetup -= count;
        FlowLine[] coins = Coins().ToArray();
        Assert.Equal(new[] { true, false, true, true }, coins.Select(c => c.lit));
        Assert.Equal((x, y), (coins[2].transform.position.x, coins[2].transform.position.y));
        Assert.Equal(scene.setup.colorPalettes[0].offCoinColor, coins[1].GetComponent<LineRenderer>().startColor);
        Assert.Equal(1, setups);
        // The comparison is made after Distinct, so repeats in the target list still pass; each
        // coin must be tracked, in coin order.
        Assert.Equal(coins.Select(c => c.transform), scene.setup.proCam.CameraTargets.Distinct());
    }

    [Fact]
    public void NewGameCommitsTheChoicesAndLaysANewBoardBetweenFades() {
        // Mode 2 with size 2 gives 25 coins, 6 of them dark, both before and after New Game.
        PlayerPrefs.SetInt("GameMode", 2);
        PlayerPrefs.SetInt("SizePref", 2);
        Host.Run(2);
        FlowLine first = Coins()[0];
        Assert.Equal((25, 6), (Coins().Count, Coins().Count(c => !c.lit)));
        // Toggling eights only previews it; tapping New Game commits it to Setup.eights and
        // EightsMode together with the other choices.
        scene.eights.ToggleGameMode();
        Tap("New Game");
        Assert.Equal((true, 2, 2, 1), (Setup.eights, Pref("GameMode"), Pref("SizePref"), Pref("EightsMode")));
        // At 1.5 s the fade image is fully opaque, and by 3.5 s it is clear again with the new
        // board in place.
        Host.Run(1.5f);
        Assert.Equal(1f, scene.fade.GetComponent<UnityEngine.UI.Image>().color.a);
        Host.Run(2);
        Assert.Equal(0f, scene.fade.GetComponent<UnityEngine.UI.Image>().color.a);
        // With five coins a row, coin 5 opens the second row, and y = -1 is the square layout that
        // eights mode gives.
        Assert.Equal((25, 6, -1f), (Coins().Count, Coins().Count(c => !c.lit), Coins()[5].transform.position.y));
        // The first coin is no longer among the active coins, so the new board does not reuse it.
        Assert.DoesNotContain(first, Coins());
    }

    [Fact]
    public void LightingTheLastDarkCoinWinsOnce() {
        // Only coins 2 and 3 are dark, so lighting both of them wins.
        scene.setup.boardHash = Board(1, 1, 0, 0);
        int wins = 0;
        Setup.WinAction count = () => wins++;
        Setup.OnWin += count;
        Host.Run(1);
        scene.winPanel.Hide();
        Tap("Coin 2");
        // Lighting a coin plays the open clip at a raised pitch, 1.26 here; the pitch is rounded
        // to two places because it is a float.
        Assert.Equal(("open", 1.26f), (Sound(), (float)System.Math.Round(scene.sound.source.lastPitch, 2)));
        Tap("Coin 3");
        Host.Run(3);
        // GameMode is unset, and its 0 still counts as easy; after 3 s the win panel has slid to x
        // = 0.
        Assert.Equal((1, 1, 0f), (Pref("EasyCount"), wins, scene.winPanel.transform.localPosition.x));
        // The trail has flipped every coin; lighting them all again counts nothing.
        foreach (FlowLine coin in Coins()) Tap(coin.gameObject.name);
        Setup.OnWin -= count;
        Assert.Equal((true, 1, 1), (Coins().All(c => c.lit), Pref("EasyCount"), wins));
    }

    [Theory]
    [InlineData(1, "EasyCount")]
    [InlineData(2, "MediumModeCount")]
    [InlineData(3, "HardModeCount")]
    public void AWinLiftsOnlyItsModesCount(int mode, string key) {
        PlayerPrefs.SetInt("GameMode", mode);
        scene.setup.boardHash = Board(1, 1, 1, 0);
        Host.Run(1);
        Tap("Coin 3");
        // A sum of 1 shows that no other mode's count moved.
        Assert.Equal((1, 1), (Pref(key), Pref("EasyCount") + Pref("MediumModeCount") + Pref("HardModeCount")));
    }

    [Fact]
    public void AWinThatReachesAThresholdUnlocks() {
        PlayerPrefs.SetInt("Purchased", 1);
        // EasyCount 4 is one below mediumUnlockCount 5, so the win at coin 3 reaches the
        // threshold.
        PlayerPrefs.SetInt("EasyCount", 4);
        scene.size.mediumUnlockCount = 5;
        scene.setup.boardHash = Board(1, 1, 1, 0);
        Host.Run(1);
        // Tap returns false while the size button can't be used.
        Assert.False(Tap("Size"));
        Tap("Coin 3");
        Assert.Equal((true, 1, 1), (Tap("Size"), Pref("MediumModeUnlocked"), Pref("MediumSizeUnlocked")));
    }

    [Fact]
    public void TrailRunsThroughTheCoinsAndStops() {
        scene.setup.boardHash = Board(1, 1, 1, 1);
        Host.Run(1);
        LineRenderer trail = scene.trail.GetComponent<LineRenderer>();
        Color red = scene.setup.colorPalettes[0].highlightedColor;
        // Running the trail over the coins darkens each one and paints it with the palette's
        // highlightedColor.
        scene.trail.Run(Coins());
        Host.Run(3);
        Assert.Equal((5, 1.5f), (trail.positionCount, trail.GetPosition(4).x));
        Assert.All(Coins(), c => Assert.Equal((false, red), (c.lit, c.GetComponent<LineRenderer>().startColor)));
        // Stopping releases the coins in order: half a second later only the first has lost the
        // highlight.
        scene.trail.StopRunning();
        Host.Run(0.5f);
        Assert.Equal(new[] { false, true, true, true }, Coins().Select(c => c.GetComponent<LineRenderer>().startColor.Equals(red)));
        Host.Run(3);
        // Three seconds later the trail's start color has faded to alpha 0, but its points stay
        // until Clear.
        Assert.Equal(0f, trail.startColor.a);
        scene.trail.Clear();
        Assert.Equal(0, trail.positionCount);
    }
}
