/*
 * Checks the QR scanner. Toggling it shows the device camera and scan screens and hides the game
 * UI. A held code carrying a board link lays that board, vibrates once, and closes both the
 * scanner and the menu. Other codes are ignored and scanning goes on.
 */
using UnityEngine;
using Xunit;

public class ScanTests : SceneTest {

    (bool, bool, bool, float) ScannerState() {
        return (scene.deviceCamera.gameObject.activeSelf, scene.scanner.scanScreen.activeSelf, scene.scanner.scanScreen1.activeSelf, scene.gameUI.alpha);
    }

    [Fact]
    public void ToggleScannerShowsTheCameraOverTheGame() {
        Host.Run(1);
        Tap("Scanner");
        Assert.Equal((true, true, true, 0f), ScannerState());
        Tap("Scanner");
        Assert.Equal((false, false, false, 1f), ScannerState());
    }

    [Fact]
    public void AScannedBoardIsLaidAndTheMenuCloses() {
        string hash = Board(1, 0, 0xFB, 0xFF);
        Host.Run(1);
        Tap("Menu Button");
        Host.Run(0.5f);
        Tap("Scanner");
        // The link carries '/' as '_' and '+' as '-', and the laid hash must equal the original,
        // so the scanner maps them back.
        scene.HoldCode("game://open?board=" + hash.Replace('/', '_').Replace('+', '-'));
        Host.Run(0.5f);
        Assert.Equal((hash, 4, 1), (scene.setup.boardHash, Coins().Count, Handheld.vibrations));
        Assert.Equal((false, false, false, 1f), ScannerState());
        Assert.Equal(-400f, scene.settings.transform.localPosition.x);
    }

    [Fact]
    public void ACodeWithoutABoardIsIgnoredAndScanningGoesOn() {
        Host.Run(1);
        string before = scene.setup.boardHash;
        Tap("Scanner");
        scene.HoldCode("hello");
        Host.Run(0.5f);
        Assert.Equal((before, (true, true, true, 0f)), (scene.setup.boardHash, ScannerState()));
        scene.HoldCode("game://open?board=" + Board(1, 1, 1, 1));
        Host.Run(0.5f);
        Assert.Equal(Board(1, 1, 1, 1), scene.setup.boardHash);
    }
}
