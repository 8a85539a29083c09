/*
 * Two assets that can be created from the editor's Colors menu: Scale holds an integer array, and
 * ColorPalette groups the colors, gradient, background texture and Scale that make up one visual
 * theme.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Scale", menuName = "Colors/Scale", order = 200)]
public class Scale : ScriptableObject {
	public int[] notes;
}

[CreateAssetMenu(fileName = "Color Palette", menuName = "Colors/Color Palette", order = 200)]
public class ColorPalette : ScriptableObject
{
    public Color onCoinColor;
    public Color offCoinColor;
    public Color lineStartColor;
    public Color lineEndColor;
    public Color onTextColor;
    public Color offTextColor;
    public Color goalTextColor;
    /// <summary>
    /// Only this color has a default in code; the others have to be set on the asset.
    /// </summary>
    public Color highlightedColor = Color.red;
    public Color backgroundColor;
    public Color flowsStartColor;
    public Color flowsEndColor;
    public Gradient gradient;
    public Color panelColor;
    public Scale scale;
    public Texture backgroundGradient;
}
