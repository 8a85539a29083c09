using UnityEngine;

/// <summary>
/// The game's sounds and vibration, reached through INSTANCE.
/// </summary>
public class SoundEffects : MonoBehaviour {

    public static SoundEffects INSTANCE;

    public AudioSource source;
    public AudioClip click;
    public AudioClip openSlider;
    public AudioClip closeSlider;

    bool vibrate = true;
    Setup setup;

    void Awake() {
        INSTANCE = this;
        setup = FindObjectOfType<Setup>();
    }

    /// <summary>
    /// The click, with a vibration while vibration is on.
    /// </summary>
    public void Play() {
        source.pitch = 1;
        source.PlayOneShot(click);
        if (vibrate) {
            Handheld.Vibrate();
        }
    }

    /// <summary>
    /// A note of 0 or more plays the clip at that step of the palette's scale, wrapping, raised by
    /// twelve semitones an octave; -1 plays it at its own pitch.
    /// </summary>
    public void PlaySlider(bool open, int note = -1, int octave = 0) {
        source.pitch = 1;
        if (note >= 0) {
            int[] notes = setup.colorPalettes[setup.colorPaletteIndex].scale.notes;
            source.pitch = Mathf.Pow(2, (notes[note % notes.Length] + 12 * octave) / 12f);
        }
        source.PlayOneShot(open ? openSlider : closeSlider);
    }

    public void SetVibrate(bool vibrate) {
        this.vibrate = vibrate;
    }
}
