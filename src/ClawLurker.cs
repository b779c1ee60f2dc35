using UnityEngine;

public class ClawLurker : MonoBehaviour
{
    private PlayerController p;

    private void Awake()
    {
        // Holds the PlayerController found at Awake; null if the scene has none.
        p = FindObjectOfType<PlayerController>();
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
