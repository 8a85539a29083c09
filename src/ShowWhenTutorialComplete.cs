/*
 * Persists a "tutorialcomplete" flag of 1 when ExitTutorial is called.
 */
using UnityEngine;

public class ShowWhenTutorialComplete : MonoBehaviour {

    public void ExitTutorial() {
        PlayerPrefs.SetInt("tutorialcomplete", 1);
        PlayerPrefs.Save();
    }

}
