// Small working replacement for ProCamera2D, all three on the camera's object: its targets,
// fit-to-targets, and zoom by scrolling.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D {

    public class ProCamera2D : MonoBehaviour {
        public List<Transform> CameraTargets = new List<Transform>();

        public void AddCameraTarget(Transform target) {
            CameraTargets.Add(target);
        }

        public void RemoveAllCameraTargets(float duration = 0) {
            CameraTargets.Clear();
        }
    }

    /// <summary>
    /// While enabled, centres the camera on its targets and sizes it to fit them, with a margin.
    /// </summary>
    public class ProCamera2DZoomToFitTargets : MonoBehaviour {
        public float margin = 1;

        void Update() {
            List<Transform> targets = GetComponent<ProCamera2D>().CameraTargets;
            if (targets.Count == 0) return;
            Vector3 min = targets[0].position;
            Vector3 max = min;
            foreach (Transform target in targets) {
                min = new Vector3(Mathf.Min(min.x, target.position.x), Mathf.Min(min.y, target.position.y), 0);
                max = new Vector3(Mathf.Max(max.x, target.position.x), Mathf.Max(max.y, target.position.y), 0);
            }
            transform.position = new Vector3((min.x + max.x) / 2, (min.y + max.y) / 2, transform.position.z);
            GetComponent<Camera>().orthographicSize = Mathf.Max(max.x - min.x, max.y - min.y) / 2 + margin;
        }
    }

    /// <summary>
    /// While enabled, scrolling in shrinks the camera's size; the first step in sets zoomed and raises
    /// OnZoom. Scrolling out stops at the size saved by Reset, and reaching it raises OnCancelZoom; so
    /// does turning it off while zoomed.
    /// </summary>
    public class ProCamera2DPanAndZoom : MonoBehaviour {
        public delegate void ZoomAction();
        public static event ZoomAction OnZoom;
        public static event ZoomAction OnCancelZoom;
        public static bool zoomed;

        public float minSize = 1;
        Camera cam;
        float restingSize;

        void Awake() {
            cam = GetComponent<Camera>();
            zoomed = false;
            Reset();
        }

        void OnDisable() {
            if (zoomed && OnCancelZoom != null) OnCancelZoom();
        }

        public void Reset() {
            restingSize = cam.orthographicSize;
        }

        void Update() {
            float scroll = Input.mouseScrollDelta.y;
            if (scroll > 0) {
                cam.orthographicSize = Mathf.Max(minSize, cam.orthographicSize - scroll);
                if (!zoomed) {
                    zoomed = true;
                    if (OnZoom != null) OnZoom();
                }
            } else if (scroll < 0 && cam.orthographicSize < restingSize) {
                cam.orthographicSize = Mathf.Min(restingSize, cam.orthographicSize - scroll);
                if (cam.orthographicSize == restingSize && OnCancelZoom != null) OnCancelZoom();
            }
        }
    }
}
