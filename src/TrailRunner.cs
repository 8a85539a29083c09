/*
 * Animates a marker and its LineRenderer trail through a list of FlowLine objects in order,
 * flipping and highlighting each one on arrival, with the trail tinted in the current palette's
 * background color. The list is kept so that StopRunning can fade the trail to clear and
 * un-highlight those same flows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;

[RequireComponent(typeof(LineRenderer))]
public class TrailRunner : MonoBehaviour
{
    public float moveTime = 1.0f;
    public float middleError = 0.5f;
    new private Transform transform;

    private float startRunTime;

    private LineRenderer trail;

    private Setup setup;
    private List<FlowLine> currentFlows;

    // Start is called before the first frame update
    void Start()
    {
        setup = FindObjectOfType<Setup>();

        trail = GetComponent<LineRenderer>();
        transform = GetComponent<Transform>();        
    }

    public void Run(List<FlowLine> flows, bool silent = false)
    {
        StartCoroutine(Runner(flows, silent));
    }

    private IEnumerator Runner(List<FlowLine> flows, bool silent)
    {
        currentFlows = flows;

        startRunTime = Time.time;
        Vector3[] path = new Vector3[flows.Count];

        Color bgColor = setup.colorPalettes[setup.colorPaletteIndex].backgroundColor;

        trail.startColor = bgColor;
        trail.endColor = bgColor;

        for (int i = 0; i < flows.Count; i++) {
            // The Vector2 cast drops z, so every point lies at z = 0.
            path[i] = (Vector2)flows[i].transform.position;
        }

        // Because path[0] is read here, flows needs at least one entry.
        transform.position = path[0];

        trail.positionCount = 2;
        trail.SetPosition(0, transform.position);
        trail.SetPosition(1, transform.position);

        if (!silent)
        for (int i = 0; i < flows.Count; i++) {
            // Each step adds one vertex that follows the marker. Vertex 0 stays at the start and
            // vertex i+1 tracks the move to flow i, so step 2 grows the line to 4 points.
            trail.positionCount = i + 2;
            Tween t = transform.DOMove(path[i], moveTime * 0.45f);
            flows[i].FlipWithSound();
            while (t.IsPlaying()) {
                trail.SetPosition(i + 1, transform.position);
                yield return null;
            }
            trail.SetPosition(i + 1, transform.position);
            flows[i].HighLight();
        }
    }

    public void StopRunning() {
        DOTween.To(() => trail.startColor, x => trail.startColor = x, Color.clear, 2.0f);
        DOTween.To(() => trail.endColor, x => trail.endColor = x, Color.clear, 2.0f);
        StartCoroutine(StopFlows());
    }

    IEnumerator StopFlows() {
        if (currentFlows != null) {
            foreach (FlowLine flow in currentFlows) {
                flow.DeHighLight();
                // Flows are released one per moveTime, so at the default 1.0 the last of four
                // flows is released three seconds after the first.
                yield return new WaitForSeconds(moveTime);
            }
        }
    }

    public void Clear() {
        trail.positionCount = 0;
    }
}
