using UnityEngine;

public class Plant : MonoBehaviour, IInteractable
{
    public void OnInteract(PlayerController player)
    {
        // Heals 2 with no check against maxHealth, and the plant is used up.
        player.IncreaseHealth(2);
        Destroy(this.gameObject);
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
