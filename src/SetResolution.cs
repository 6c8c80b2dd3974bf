using UnityEngine;

public class SetResolution : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Fixed 1920 by 1080 full screen, set once at start.
        Screen.SetResolution(1920, 1080, true);
    }
}
