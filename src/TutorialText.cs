using UnityEngine;

/// <summary>
/// Has no behaviour of its own; it only marks or tags the object it sits on.
/// </summary>
public class TutorialText : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
