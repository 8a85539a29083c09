// The start: builds the scene, runs its frames and passes typed commands on, one a line, printing
// the screen after each. PlayerPrefs live in PlayerPrefs.txt in the working folder.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Prefs are loaded before the first frame runs, because the scene built next only wakes and starts
// on that frame, and Setup reads and saves its win counts through PlayerPrefs.
Host.KeepPrefsIn("PlayerPrefs.txt");
Scene scene = new Scene();
// Two seconds are 120 frames of 1/60 s; the first frame wakes and starts every component that
// Scene made, and Setup's Start lays the first board there.
Host.Run(2);
Print();
string line;
while ((line = Console.ReadLine()) != null) {
    // The limit of 2 keeps the rest of the line whole, so "tap New Game" gives "tap" and "New
    // Game".
    string[] words = line.Trim().Split(' ', 2);
    string argument = words.Length > 1 ? words[1] : "";
    try {
        // The lookup runs for every command, but only tap and toggle use it; it finds only active
        // objects, so a hidden button reports as missing.
        GameObject target = GameObject.Find(argument);
        switch (words[0]) {
            case "tap":
            case "toggle":
                if (target == null || (words[0] == "toggle" && target.GetComponent<Toggle>() == null)) {
                    Console.WriteLine("no such " + (words[0] == "tap" ? "button or coin: " : "toggle: ") + argument);
                    continue;
                }
                // Find has already ruled out inactive objects, so false here means the target's
                // Selectable is not interactable.
                if (!Host.Tap(target)) Console.WriteLine(argument + " is locked");
                // Half a second is 30 frames, enough for the 0.3 s slides set up in Scene to
                // finish.
                Host.Run(0.5f);
                break;
            case "zoom":
                Host.Scroll(float.Parse(argument));
                Host.Run(0.5f);
                break;
            case "scan":
                scene.HoldCode(argument);
                Host.Run(0.5f);
                break;
            case "wait":
                Host.Run(float.Parse(argument));
                break;
            default:
                Console.WriteLine("unknown command: " + line + " (tap NAME, toggle NAME, zoom N, scan TEXT, wait SECONDS)");
                continue;
        }
    } catch (Exception e) {
        Console.WriteLine("error: " + e.Message);
    }
    Print();
}

void Print() {
    Console.WriteLine("----- " + Time.time.ToString("F2") + " s");
    // Objects come in creation order, and the tween updater's own object is left out.
    foreach (GameObject go in Host.Objects.Where(go => go.activeSelf && go.name != "[DOTween]")) {
        string text = go.name + " " + go.transform.position;
        Image image = go.GetComponent<Image>();
        if (image != null) text += " sprite " + (image.sprite != null ? image.sprite.name : "none") + " " + image.color;
        TextMeshProUGUI label = go.GetComponent<TextMeshProUGUI>();
        if (label != null && label.text != "") text += " \"" + label.text + "\"";
        Selectable selectable = go.GetComponent<Selectable>();
        if (selectable != null && !selectable.interactable) text += " locked";
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null) text += toggle.isOn ? " on" : " off";
        LineRenderer line = go.GetComponent<LineRenderer>();
        if (line != null) text += " line " + line.startColor + " " + line.positionCount + " points";
        Camera camera = go.GetComponent<Camera>();
        if (camera != null) text += " size " + camera.orthographicSize.ToString("F2");
        Console.WriteLine(text);
    }
    AudioSource source = scene.sound.source;
    Console.WriteLine("sound " + (source.lastClip != null ? source.lastClip.name + " pitch " + source.lastPitch.ToString("F2") : "none") + ", vibrations " + Handheld.vibrations + ", volume " + AudioListener.volume.ToString("F2"));
}
