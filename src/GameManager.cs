using UnityEngine;

public class GameManager : MonoBehaviour
{
    private void Awake()
    {
        // Forces a 960x600 window, not fullscreen, each time this object wakes.
        Screen.SetResolution(960, 600, false);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
