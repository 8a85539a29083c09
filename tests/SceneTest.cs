using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a clean engine and the example's scene; it runs the frames itself, so that it can
/// set PlayerPrefs or the board first.
/// </summary>
public abstract class SceneTest {
    protected Scene scene;

    protected SceneTest() {
        Host.Clear();
        scene = new Scene();
    }

    protected static bool Tap(string name) {
        return Host.Tap(GameObject.Find(name));
    }

    protected static int Pref(string key) {
        return PlayerPrefs.GetInt(key, 0);
    }

    protected static string SpriteOf(Component component) {
        return component.GetComponent<Image>().sprite.name;
    }

    protected static List<FlowLine> Coins() {
        return Host.Objects.Select(go => go.GetComponent<FlowLine>()).Where(coin => coin != null && coin.gameObject.activeSelf).ToList();
    }

    protected static string Sound() {
        return Object.FindObjectOfType<AudioSource>().lastClip.name;
    }

    /// <summary>
    /// A board of two coins a row, as Setup.boardHash holds it.
    /// </summary>
    protected static string Board(params byte[] coins) {
        return System.Convert.ToBase64String(new byte[] { 2 }.Concat(coins).ToArray());
    }
}
