/*
 * Keeps the vibration setting in step between a UI toggle, SoundEffects and the saved vibrateMute
 * preference, where 1 means vibration is off.
 */
using UnityEngine;
using UnityEngine.UI;

using Random = UnityEngine.Random;
public class VibratePrefs : MonoBehaviour
{
    public SoundEffects sfx;
    public Toggle toggle;

    void Start()
    {
        // A missing key reads as 0, so vibration defaults to on and the toggle to off.
        int muted = PlayerPrefs.GetInt("vibrateMute", 0);
        toggle.isOn = muted == 1;
    }
    public void MuteNoSound(bool mute)
    {
        if (mute)
        {
            sfx.SetVibrate(false);
            PlayerPrefs.SetInt("vibrateMute", 1);
        }
        else
        {
            sfx.SetVibrate(true);
            PlayerPrefs.SetInt("vibrateMute", 0);
        }
        PlayerPrefs.Save();
    }

    public void Mute(bool mute)
    {
        // Unlike MuteNoSound, this plays the SoundEffects singleton's sound before making the same
        // change.
        SoundEffects.INSTANCE.Play();
        if (mute)
        {
            sfx.SetVibrate(false);
            PlayerPrefs.SetInt("vibrateMute", 1);
        }
        else
        {
            sfx.SetVibrate(true);
            PlayerPrefs.SetInt("vibrateMute", 0);
        }
        PlayerPrefs.Save();
    }
}
