/*
 * Drives a difficulty button that cycles a previewed mode through 1 (easy), 2 (medium) and 3
 * (hard). For each mode it shows the sprite and the win count, and when the mode is locked it
 * shows either a purchase prompt or progress toward the win threshold. currentMode is the
 * committed choice stored under "GameMode", while nextMode is the preview that ChangeDifficulty
 * advances. Solidify commits the preview and Reset discards it, and both recover the menu sprite
 * from the in-game sprite on otherImage, which follows the committed mode. It gates newGameButton
 * together with the SetSizeButton, and MediumUnlocking and HardUnlocking record a one-time unlock
 * in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using ImaginationOverflow.UniversalDeepLinking;

public class SetDifficultyButton : MonoBehaviour {
    Button button;
    public Button newGameButton;
    public Sprite easy;
    public Sprite inGameEasy;
    public Sprite medium;
    public Sprite inGameMedium;
    public Sprite hard;
    public Sprite inGameHard;
    public TextMeshProUGUI winCount;
    public Image otherImage;
    Image image;
    public bool alwaysLockMedium;
    public int mediumUnlockCount;
    public bool alwaysLockHard;
    public int hardUnlockCount;
    bool unlocked = true;
    /// <summary>
    /// Number of consecutive presses, each within 0.25 seconds of the previous, after which
    /// ChangeDifficulty clears the locks for this instance.
    /// </summary>
    int unlockCodeCount = 50;
    public TextMeshProUGUI unlockCount;
    public TextMeshProUGUI outOfUnlockCount;
    public Sprite lockImage;
    public SetSizeButton setSizeButton;

    int mode;
    int nextMode;
    /// <summary>
    /// Committed difficulty, loaded from and saved to "GameMode"; nextMode is the preview shown
    /// while cycling and becomes current only in Solidify.
    /// </summary>
    int currentMode;
    Setup setup;
    float lastUpdatedTime;
    /// <summary>
    /// lastUpdatedTime and changeCount track the rapid-press run; changeCount goes back to 0
    /// whenever a press comes 0.25 seconds or more after the previous one.
    /// </summary>
    int changeCount;

    bool mediumUnlocked;
    bool hardUnlocked;

    void Awake() {
        button = GetComponent<Button>();
        image = GetComponent<Image>();
        currentMode = PlayerPrefs.GetInt("GameMode", 1);
        nextMode = currentMode;
        setup = FindObjectOfType<Setup>();
        // A stored mode outside 1 to 3 leaves both sprites as they were set in the scene.
        if (nextMode == 1) {
            image.sprite = easy;
            otherImage.sprite = inGameEasy;
        } else if (nextMode == 2) {
            image.sprite = medium;
            otherImage.sprite = inGameMedium;
        } else if (nextMode == 3) {
            image.sprite = hard;
            otherImage.sprite = inGameHard;
        }

        // A threshold of 0 counts as unlocked even when nothing is stored.
        mediumUnlocked = PlayerPrefs.GetInt("MediumModeUnlocked", 0) != 0 || mediumUnlockCount == 0;
        hardUnlocked = PlayerPrefs.GetInt("HardModeUnlocked", 0) != 0 || hardUnlockCount == 0;
        // Both lock flags are overwritten from the "Purchased" preference, so their Inspector
        // values do not survive Awake; any nonzero stored value clears both locks.
        alwaysLockHard = PlayerPrefs.GetInt("Purchased", 0) == 0;
        alwaysLockMedium = PlayerPrefs.GetInt("Purchased", 0) == 0;
    }

    //Added this to prevent unexpected behavior when selecting using a deeplink and navigating the menu
    public void SetMode(int newMode) {
        StartCoroutine(ClickButton(newMode));
    }

    /// <summary>
    /// Selects the button, waits half a second, then invokes its onClick once per frame until
    /// nextMode equals newMode, so it depends on each click advancing the cycle. For example, with
    /// nextMode 1 and newMode 3 it takes two invocations: 1 to 2, then 2 to 3.
    /// </summary>
    IEnumerator ClickButton(int newMode) {
        button.Select();
        yield return new WaitForSeconds(0.5f);
        while(newMode != nextMode) {
            button.onClick.Invoke();
            yield return null;
        }
        yield return new WaitForSeconds(0.25f);
        //Just so no button is being pressed afterwards
        GameObject.Find("EventSystem").GetComponent<EventSystem>().SetSelectedGameObject(null);
    }

    /// <summary>
    /// Advances the preview one step in the cycle 1, 2, 3, 1 and updates the display for the mode
    /// being moved to, not the one being left. The branch is chosen by the old nextMode: from 1 it
    /// shows medium, from 2 it shows hard, and from anything else it shows easy.
    /// </summary>
    public void ChangeDifficulty() {
        // Presses less than 0.25 seconds apart extend the run, and once 50 accumulate both locks
        // and both thresholds are cleared. This changes only fields of this instance; nothing is
        // written to PlayerPrefs.
        if (lastUpdatedTime + 0.25f > Time.time) {
            changeCount += 1;

            if (changeCount >= unlockCodeCount) {
                alwaysLockHard = false;
                alwaysLockMedium = false;
                mediumUnlockCount = 0;
                hardUnlockCount = 0;
            }
        }
        else {
            changeCount = 0;
        }

        lastUpdatedTime = Time.time;

        // unlocked starts true, and only a locked branch below sets it false; the easy branch
        // never does.
        unlocked = true;
		if (nextMode == 1) {
            // The purchase lock takes priority over the win-count lock.
            if(alwaysLockMedium) {
                image.sprite = lockImage;
                unlockCount.text = "Medium";
                unlockCount.fontSize = 26;
                unlockCount.fontStyle = FontStyles.Normal;
                outOfUnlockCount.text = "Purchase Below";
                outOfUnlockCount.fontSize = 17;
                outOfUnlockCount.fontStyle = FontStyles.Normal;
                unlocked = false;
            } else if(setup.EasyCount() < mediumUnlockCount) {
                image.sprite = lockImage;
                unlockCount.text = setup.EasyCount().ToString();
                unlockCount.fontSize = 34.23f;
                unlockCount.fontStyle = FontStyles.Italic | FontStyles.Bold;
                outOfUnlockCount.text = mediumUnlockCount.ToString();
                outOfUnlockCount.fontSize = 34.23f;
                outOfUnlockCount.fontStyle = FontStyles.Bold;
                unlocked = false;
            } else {
                image.sprite = medium;
                unlockCount.text = "";
                outOfUnlockCount.text = "";
            }

            //Set the win count, if there is one
            int count = setup.MediumModeCount();
            if (count > 0) {
				winCount.text = count.ToString (); 
			} else {
				winCount.text = "";
			}
            // The preview moves to medium even when it is locked; Solidify later refuses a preview
            // whose win threshold is not met.
            nextMode = 2;
        } else if (nextMode == 2) {
            //Set the win count, if there is one
            int count = setup.HardModeCount();
            if (count > 0) {
				winCount.text = count.ToString (); 
			} else {
				winCount.text = "";
			}

            if(alwaysLockHard) {
                image.sprite = lockImage;
                unlockCount.text = "Hard";
                unlockCount.fontSize = 26;
                unlockCount.fontStyle = FontStyles.Normal;
                outOfUnlockCount.text = "Purchase Below";
                outOfUnlockCount.fontSize = 17;
                outOfUnlockCount.fontStyle = FontStyles.Normal;
                unlocked = false;
            } else if(setup.MediumModeCount() < hardUnlockCount) {
                image.sprite = lockImage;
                unlockCount.text = setup.MediumModeCount().ToString();
                unlockCount.fontSize = 34.23f;
                unlockCount.fontStyle = FontStyles.Italic | FontStyles.Bold;
                outOfUnlockCount.text = hardUnlockCount.ToString();
                outOfUnlockCount.fontSize = 34.23f;
                outOfUnlockCount.fontStyle = FontStyles.Bold;

                unlocked = false;
            } else {
                image.sprite = hard;
                unlockCount.text = "";
                outOfUnlockCount.text = "";
            } 
            nextMode = 3;
        } else {
            image.sprite = easy;
            nextMode = 1;
            unlockCount.text = "";
            outOfUnlockCount.text = "";
			
            //Set the win count, if there is one
            int count = setup.EasyCount();
			if (count > 0) {
				winCount.text = count.ToString ();
			} else {
				winCount.text = "";
			}
        }
        
        // Starting a game needs both the difficulty preview and the size preview to be unlocked.
        if (unlocked && setSizeButton.Unlocked())
            newGameButton.interactable = true;
        else
            newGameButton.interactable = false;
    }

    /// <summary>
    /// Abandons the preview by restoring the committed mode's menu sprite from otherImage, clearing
    /// the labels and re-enabling newGameButton.
    /// </summary>
    public void Reset() {
        image.sprite = GetMenuImage(otherImage.sprite);
        unlockCount.text = "";
        outOfUnlockCount.text = "";
        nextMode = currentMode;
        newGameButton.interactable = true;
        unlocked = true;
    }

    /// <summary>
    /// Maps an in-game sprite to its menu counterpart; any sprite that matches neither easy nor
    /// medium yields hard.
    /// </summary>
    Sprite GetMenuImage(Sprite sprite) {
        if (sprite.Equals(inGameEasy)) {
            return easy;
        } else if (sprite.Equals(inGameMedium)) {
            return medium;
        } else {
            return hard;
        }
    }

    /// <summary>
    /// The inverse of GetMenuImage, falling back to inGameHard in the same way.
    /// </summary>
    Sprite GetInGameImage(Sprite sprite) {
        if (sprite.Equals(easy)) {
            return inGameEasy;
        } else if (sprite.Equals(medium)) {
            return inGameMedium;
        } else {
            return inGameHard;
        }
    }

    /// <summary>
    /// Commits the preview. A preview whose win threshold is not yet met falls back to currentMode
    /// and its sprite; then the in-game sprite is derived from the menu sprite and the mode is
    /// saved to "GameMode".
    /// </summary>
    public void Solidify() {
        if(nextMode == 2 && setup.EasyCount() < mediumUnlockCount) {
            nextMode = currentMode;
            image.sprite = GetMenuImage(otherImage.sprite);
        } else if(nextMode == 3 && setup.MediumModeCount() < hardUnlockCount) {
            nextMode = currentMode;
            image.sprite = GetMenuImage(otherImage.sprite);
        }

        unlockCount.text = "";
        outOfUnlockCount.text = "";
        // This has to follow the revert above so that otherImage matches the mode actually
        // committed.
        otherImage.sprite = GetInGameImage(image.sprite);
        currentMode = nextMode;
        PlayerPrefs.SetInt("GameMode", currentMode);
        PlayerPrefs.Save();
    }

    public int GetMode() {
        return currentMode;
    }

    public bool Unlocked()
    {
        return unlocked;
    }

    /// <summary>
    /// Returns true only on the call where medium first becomes unlocked, and persists
    /// "MediumModeUnlocked". After that mediumUnlocked stays true and later calls return false; the
    /// purchase lock blocks it entirely.
    /// </summary>
    public bool MediumUnlocking() {
        if (!alwaysLockMedium && !mediumUnlocked && setup.EasyCount() >= mediumUnlockCount) {
            mediumUnlocked = true;
            PlayerPrefs.SetInt("MediumModeUnlocked", 1);
            PlayerPrefs.Save();
            return true;
        }
        return false;
    }

    /// <summary>
    /// The same one-time unlock for hard, counted against medium-mode wins.
    /// </summary>
    public bool HardUnlocking() {
        if (!alwaysLockHard && !hardUnlocked && setup.MediumModeCount() >= hardUnlockCount)
        {
            hardUnlocked = true;
            PlayerPrefs.SetInt("HardModeUnlocked", 1);
            PlayerPrefs.Save();
            return true;
        }
        return false;
    }

}
