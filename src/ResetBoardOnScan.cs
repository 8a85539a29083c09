/*
 * Runs a QR scanner that can reset the board from a scanned code. Start subscribes ResetBoard to
 * the decoder's scan event and hides the camera object and both scan screens. ToggleScanner shows
 * or hides them together, fading the canvas group out while scanning. ResetBoard either restarts
 * scanning for a code lacking the marker, or hands the decoded board text to setup and toggles the
 * options panel.
 */
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(QRCodeDecodeController))]
public class ResetBoardOnScan : MonoBehaviour {
	
	public SettingsSlide options;
	public Setup setup;
	public GameObject scanScreen;
	public GameObject scanScreen1;

	QRCodeDecodeController decoder;

	CanvasGroup cg;
	// Use this for initialization
	void Start () {
		// The first Canvas found supplies the group whose alpha hides the UI during scanning.
		cg = FindObjectOfType<Canvas> ().GetComponentInChildren<CanvasGroup> ();
		decoder = GetComponent<QRCodeDecodeController> ();
		decoder.onQRScanFinished += ResetBoard;
		decoder.e_DeviceController.gameObject.SetActive (false);
		scanScreen.gameObject.SetActive (false);
		scanScreen1.gameObject.SetActive (false);
	}
	
	public void ToggleScanner () {
		// Flips the camera object's active state; the branch below reads the new state.
		decoder.e_DeviceController.gameObject.SetActive (!decoder.e_DeviceController.gameObject.activeSelf);
		if (decoder.e_DeviceController.gameObject.activeSelf) {
			scanScreen.gameObject.SetActive (true);
			scanScreen1.gameObject.SetActive (true);
			cg.alpha = 0;
			
			decoder.Reset ();
			decoder.StartWork ();
		} else {
			scanScreen.gameObject.SetActive (false);
			scanScreen1.gameObject.SetActive (false);
			cg.alpha = 1;
			decoder.StopWork ();
		}
	}

	void OnDisable () {
		decoder.onQRScanFinished -= ResetBoard;
	}

	void ResetBoard (string str) {
		// A code without "?board=" is ignored, and scanning goes on.
		if (!str.Contains ("?board=")) {
			decoder.Reset ();
			decoder.StartWork ();
			return;
		}
		cg.alpha = 1;
		// Keeps the text after "?board=" and turns '_' and '-' back into '/' and '+'.
		setup.boardHash = str.Split (new string[] { "?board=" }, System.StringSplitOptions.None)[1].Replace ('_', '/').Replace ('-', '+');
		// Reset runs after boardHash is set and before QRScanned.
		setup.Reset ();
		setup.QRScanned ();
		decoder.e_DeviceController.gameObject.SetActive (false);
		scanScreen.gameObject.SetActive (false);
		scanScreen1.gameObject.SetActive (false);
		options.Toggle ();
	}

}
