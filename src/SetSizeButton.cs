/*
 * Works like the difficulty button but cycles a size between 1 (small) and 2 (medium). The
 * committed size is kept under "SizePref", and a preview stays in nextSize until Solidify saves it
 * or Reset drops it. Previewing never locks a size; instead, the button itself stays
 * non-interactable until medium is unlocked by total wins across all difficulties. newGameButton
 * is gated jointly with the SetDifficultyButton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ImaginationOverflow.UniversalDeepLinking;

[RequireComponent(typeof(Image))]
public class SetSizeButton : MonoBehaviour {
    Button button;
    public Button newGameButton;
    public Sprite small;
    public Sprite inGameSmall;
    public Sprite medium;
    public Sprite inGameMedium;
    public Image otherImage;
    bool unlocked = true;
    int unlockCodeCount = 50;
    public bool alwaysLockMedium;
    public int mediumUnlockCount;

    Image image;
    int nextSize;
    int currentSize;
    Setup setup;
    public SetDifficultyButton difficultyButton;
    float lastUpdatedTime;
    int changeCount;

    bool mediumUnlocked;

    void Awake() {
        button = GetComponent<Button>();
        setup = FindObjectOfType<Setup>();
        image = GetComponent<Image>();
        currentSize = PlayerPrefs.GetInt("SizePref", 1);
        nextSize = currentSize;
        if (nextSize == 1) {
            image.sprite = small;
            otherImage.sprite = inGameSmall;
        } else if (nextSize == 2) {
            image.sprite = medium;
            otherImage.sprite = inGameMedium;
        }

        mediumUnlocked = PlayerPrefs.GetInt("MediumSizeUnlocked", 0) != 0 || mediumUnlockCount == 0;

        // Cycling stays disabled until medium is unlocked and not always-locked; here
        // alwaysLockMedium keeps its Inspector value rather than being read from "Purchased".
        button.interactable = mediumUnlocked && !alwaysLockMedium;
    }

    //Added this to prevent unexpected behavior when selecting using a deeplink and navigating the menu
    public void SetSize(int newSize) {
        StartCoroutine(ClickButton(newSize));
    }

    /// <summary>
    /// The same click-until-match loop as the difficulty button, but with a two-second delay before
    /// the first click.
    /// </summary>
    IEnumerator ClickButton(int newSize) {
        button.Select();
        yield return new WaitForSeconds(2f);
        print(newSize + " " + nextSize);
        while (newSize != nextSize) {
            button.onClick.Invoke();
            yield return null;
        }
        //Just so no button is being pressed afterwards
        GameObject.Find("EventSystem").GetComponent<EventSystem>().SetSelectedGameObject(null);
    }

    /// <summary>
    /// Any sprite other than inGameSmall maps to medium.
    /// </summary>
    Sprite GetMenuImage(Sprite sprite) {
        if (sprite.Equals(inGameSmall)) {
            return small;
        }
        return medium;
    }

    Sprite GetInGameImage(Sprite sprite) {
        if (sprite.Equals(small)) {
            return inGameSmall;
        }
        return inGameMedium;
    }

    /// <summary>
    /// The rapid-press run works as in the difficulty button: 50 quick presses clear the medium
    /// lock for this instance without persisting it.
    /// </summary>
    public void ChangeSize() {
        if (lastUpdatedTime + 0.25f > Time.time) {
            changeCount += 1;

            if (changeCount >= unlockCodeCount) {
                alwaysLockMedium = false;
                mediumUnlockCount = 0;
            }
        }
        else {
            changeCount = 0;
        }

        lastUpdatedTime = Time.time;

        unlocked = true;
        // Toggles 1 to 2 and anything else to 1; unlocked stays true, so only the difficulty
        // button can disable newGameButton.
        if (nextSize == 1) {
            image.sprite = medium;
            nextSize = 2;
        } else {
            image.sprite = small;
            nextSize = 1;
        }

        if (unlocked && difficultyButton.Unlocked())
            newGameButton.interactable = true;
        else
            newGameButton.interactable = false;
    }

    public void Reset() {
        image.sprite = GetMenuImage(otherImage.sprite);
        nextSize = currentSize;
        newGameButton.interactable = true;
        unlocked = true;
    }

    /// <summary>
    /// Unlike the difficulty button, this commits the preview with no lock check.
    /// </summary>
    public void Solidify() {
        otherImage.sprite = GetInGameImage(image.sprite);
        currentSize = nextSize;
        PlayerPrefs.SetInt("SizePref", currentSize);
        PlayerPrefs.Save();
    }

    public int GetSize() {
        return currentSize;
    }

    public bool Unlocked()
    {
        return unlocked;
    }

    /// <summary>
    /// One-time unlock when easy, medium and hard wins together reach mediumUnlockCount, e.g. 4 + 3
    /// + 1 = 8 meets a threshold of 8; it also enables the button.
    /// </summary>
    public bool MediumUnlocking() {
        if (!alwaysLockMedium && !mediumUnlocked && setup.EasyCount() + setup.MediumModeCount() + setup.HardModeCount() >= mediumUnlockCount) {
            mediumUnlocked = true;
            button.interactable = true;
            PlayerPrefs.SetInt("MediumSizeUnlocked", 1);
            PlayerPrefs.Save();
            return true;
        }
        return false;
    }

}
