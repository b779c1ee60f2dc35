/*
 * Every 20 seconds, for as long as the spawner lives, spawns a close object and a far one
 * together, both with the same speed and height.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public ThingyMachiny close;
    public ThingyMachiny faraway;
    public Vector3 offset;
    public float speed;

    private void Awake()
    {
        StartCoroutine(StartSpawning());
    }

    IEnumerator StartSpawning()
    {
        while (true)
        {
            // Random.Range with floats picks the pair's speed between speed and 2 × speed.
            var spawnSpeed = Random.Range(speed, speed * 2);

            // Both objects share a y picked within 8 units above or below the spawner. Each pair
            // is destroyed after 20 seconds, just as the next pair spawns.
            var yPos = Random.Range(transform.position.y - 8, transform.position.y + 8);

            var close2 = Instantiate(close, new Vector2(transform.position.x, yPos), Quaternion.identity);
            close2.speed = spawnSpeed;
            var far = Instantiate(faraway, new Vector2(transform.position.x, yPos), Quaternion.identity);
            far.speed = spawnSpeed;

            Destroy(close2.gameObject, 20);
            Destroy(far.gameObject, 20);

            yield return new WaitForSeconds(20);
        }   
    }
}
