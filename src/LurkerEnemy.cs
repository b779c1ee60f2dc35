/*
 * Holds the scene's player and can glide the enemy to a given point.
 */
using UnityEngine;

public class LurkerEnemy : MonoBehaviour
{
    public PlayerController p;

    private void Awake()
    {
        p = FindObjectOfType<PlayerController>();
    }

    public void ReadyBattle()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GoToLocation(Vector3 location)
    {
        // z is flattened to 0, and the move takes 2 seconds in world space.
        location.z = 0;
        StartCoroutine(Utils.LerpPosition(transform, location, 2));
    }
}
