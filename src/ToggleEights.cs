/*
 * Switches a button between hexImage and octImage, keeping a preview in eights while the static
 * Setup.eights holds the setting loaded from "EightsMode". ToggleGameMode flips the preview, Reset
 * restores it from Setup.eights, and Solidify saves Setup.eights to PlayerPrefs. The button is
 * interactable only after a purchase and once total wins reach eightsUnlockCount.
 */
using Gamelogic.Grids;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image), typeof(Button))]
public class ToggleEights : MonoBehaviour {

    public Setup setup;
    public Sprite hexImage;
    public Sprite octImage;
    Image buttonImage;
    Button button;

    public bool eights;
    public bool alwaysLockEights;
    public bool eightsUnlocked;
    public int eightsUnlockCount;

    void Awake() {
        buttonImage = GetComponent<Image>();
        button = GetComponent<Button>();

        // The static flag and the preview both start from the stored setting, where 1 means
        // eights.
        Setup.eights = PlayerPrefs.GetInt("EightsMode", 0) == 1;
        eights = Setup.eights;
    }

    void Start () {
        // A threshold of 0 counts as unlocked, and the purchase lock is read from "Purchased";
        // both must allow it for the button to be interactable.
        eightsUnlocked = PlayerPrefs.GetInt("EightsUnlocked", 0) != 0 || eightsUnlockCount == 0;
        alwaysLockEights = PlayerPrefs.GetInt("Purchased", 0) == 0;
        button.interactable = eightsUnlocked && !alwaysLockEights;
        ResetImage();
    }

    public void ToggleGameMode() {
        eights = !eights;
        button.interactable = true;
        ResetImage();
    }

    public void Reset() {
        eights = Setup.eights;
        ResetImage();
    }

    /// <summary>
    /// Saves whatever Setup.eights holds at the time of the call, after resetting the preview to
    /// that value.
    /// </summary>
    public void Solidify() {
        eights = Setup.eights;
        ResetImage();

        PlayerPrefs.SetInt("EightsMode", eights ? 1 : 0);
        PlayerPrefs.Save();
    }

    void ResetImage() {
        if (eights) {
            buttonImage.sprite = octImage;
        } else {
            buttonImage.sprite = hexImage;
        }
    }

    /// <summary>
    /// One-time unlock when the combined win count across all difficulties reaches
    /// eightsUnlockCount; it returns true only on that call and persists "EightsUnlocked".
    /// </summary>
    public bool EightsUnlocking() {
        if (!alwaysLockEights && !eightsUnlocked && setup.EasyCount() + setup.MediumModeCount() + setup.HardModeCount() >= eightsUnlockCount) {
            eightsUnlocked = true;
            PlayerPrefs.SetInt("EightsUnlocked", 1);
            PlayerPrefs.Save();
            return true;
        }
        return false;
    }

}
