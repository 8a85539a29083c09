using UnityEngine;

/// <summary>
/// One coin of the board, lit or dark. Its line shows the palette's on or off coin colour, or the
/// highlighted colour while the trail has highlighted it.
/// </summary>
[RequireComponent(typeof(LineRenderer))]
public class FlowLine : MonoBehaviour {

    public int index;
    public bool lit;
    bool highlighted;

    LineRenderer line;
    Setup setup;

    void Awake() {
        line = GetComponent<LineRenderer>();
        setup = FindObjectOfType<Setup>();
    }

    void Start() {
        ResetColor();
    }

    public void FlipWithSound() {
        lit = !lit;
        ResetColor();
        SoundEffects.INSTANCE.PlaySlider(lit, index);
    }

    public void HighLight() {
        highlighted = true;
        ResetColor();
    }

    public void DeHighLight() {
        highlighted = false;
        ResetColor();
    }

    void OnMouseDown() {
        setup.CoinTapped(this);
    }

    void ResetColor() {
        ColorPalette palette = setup.colorPalettes[setup.colorPaletteIndex];
        Color color = lit ? palette.onCoinColor : palette.offCoinColor;
        if (highlighted) {
            color = palette.highlightedColor;
        }
        line.startColor = color;
        line.endColor = color;
    }
}
