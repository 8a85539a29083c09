using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

/// <summary>
/// Lays the board from boardHash and runs the game: New Game, taps on coins and the win.
/// boardHash is base64 of bytes: byte 0 is the coins in a row, then one byte a coin, row by row, 1
/// lit and 0 dark.
/// </summary>
public class Setup : MonoBehaviour {

    /// <summary>
    /// Square grid when true, hex rows when false.
    /// </summary>
    public static bool eights;

    public delegate void SetupAction();
    public static event SetupAction OnSetup;

    public delegate void WinAction();
    public static event WinAction OnWin;

    public ProCamera2D proCam;
    public TrailRunner trailRunner;
    public SlideInOnWin winPanel;
    public FadeOnStart fadeOnStart;
    public SetDifficultyButton difficultyButton;
    public SetSizeButton sizeButton;
    public ToggleEights eightsButton;
    public ColorPalette[] colorPalettes;
    public int colorPaletteIndex;
    public string boardHash;

    List<FlowLine> coins = new List<FlowLine>();
    bool won;

    void Start() {
        if (string.IsNullOrEmpty(boardHash)) {
            NewBoard();
        }
        Reset();
        fadeOnStart.FadeIn();
    }

    public void NewGame() {
        // ToggleEights.Solidify reads Setup.eights, so the preview is taken over first.
        eights = eightsButton.eights;
        difficultyButton.Solidify();
        sizeButton.Solidify();
        eightsButton.Solidify();
        fadeOnStart.FadeOut().OnComplete(() => {
            trailRunner.StopRunning();
            NewBoard();
            Reset();
            fadeOnStart.FadeIn();
        });
    }

    /// <summary>
    /// 3 + size coins a row and as many rows, all lit but mode x 3 coins at random.
    /// </summary>
    void NewBoard() {
        int width = 3 + sizeButton.GetSize();
        byte[] board = new byte[1 + width * width];
        board[0] = (byte)width;
        for (int i = 1; i < board.Length; i++) {
            board[i] = 1;
        }
        for (int dark = 0; dark < difficultyButton.GetMode() * 3;) {
            int i = Random.Range(1, board.Length);
            if (board[i] == 1) {
                board[i] = 0;
                dark++;
            }
        }
        boardHash = System.Convert.ToBase64String(board);
    }

    public void Reset() {
        foreach (FlowLine coin in coins) {
            Destroy(coin.gameObject);
        }
        coins.Clear();
        won = false;

        byte[] board = System.Convert.FromBase64String(boardHash);
        int width = board[0];
        for (int i = 0; i < board.Length - 1; i++) {
            FlowLine coin = new GameObject("Coin " + i).AddComponent<FlowLine>();
            coin.index = i;
            coin.lit = board[i + 1] == 1;
            int row = i / width;
            if (eights) {
                coin.transform.position = new Vector3(i % width, -row, 0);
            } else {
                // Hex rows sit 0.866 apart, and odd rows half a coin to the right.
                coin.transform.position = new Vector3(i % width + (row % 2) * 0.5f, -row * 0.866f, 0);
            }
            coins.Add(coin);
        }

        trailRunner.Clear();
        ResetZoom();
        if (OnSetup != null) {
            OnSetup();
        }
    }

    public void CoinTapped(FlowLine coin) {
        coin.FlipWithSound();
        if (!won && coins.TrueForAll(c => c.lit)) {
            Win();
        }
    }

    void Win() {
        won = true;
        string countKey = "EasyCount";
        if (difficultyButton.GetMode() == 2) {
            countKey = "MediumModeCount";
        } else if (difficultyButton.GetMode() == 3) {
            countKey = "HardModeCount";
        }
        PlayerPrefs.SetInt(countKey, PlayerPrefs.GetInt(countKey, 0) + 1);
        PlayerPrefs.Save();

        difficultyButton.MediumUnlocking();
        difficultyButton.HardUnlocking();
        sizeButton.MediumUnlocking();
        eightsButton.EightsUnlocking();

        // A copy, so that laying the next board does not empty the list the trail walks.
        trailRunner.Run(new List<FlowLine>(coins));
        winPanel.Show();
        if (OnWin != null) {
            OnWin();
        }
    }

    public int EasyCount() {
        return PlayerPrefs.GetInt("EasyCount", 0);
    }

    public int MediumModeCount() {
        return PlayerPrefs.GetInt("MediumModeCount", 0);
    }

    public int HardModeCount() {
        return PlayerPrefs.GetInt("HardModeCount", 0);
    }

    /// <summary>
    /// The coins become the camera's targets.
    /// </summary>
    public void ResetZoom() {
        foreach (FlowLine coin in coins) {
            proCam.AddCameraTarget(coin.transform);
        }
    }

    public void OptionsClosed() {
        difficultyButton.Reset();
        sizeButton.Reset();
        eightsButton.Reset();
    }

    public void QRScanned() {
        SoundEffects.INSTANCE.Play();
    }
}
