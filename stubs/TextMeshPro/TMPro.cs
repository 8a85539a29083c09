// Plain stand-in for TextMeshPro: a text label that keeps its text, size and style.
namespace TMPro {

    [System.Flags]
    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2 }

    public class TextMeshProUGUI : UnityEngine.Behaviour {
        public string text = "";
        public float fontSize;
        public FontStyles fontStyle;
    }
}
