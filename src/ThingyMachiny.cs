/*
 * Moves an object right at speed units per second from where it started while its height follows
 * the sine of game time, then destroys it after 60 seconds; e.g. speed 2 gives an x offset of 6
 * after 3 seconds.
 */
using UnityEngine;

public enum ThingyDirection {
    Up,
    Down,
    Left,
}
public class ThingyMachiny : MonoBehaviour {
    public float speed;
    public ThingyDirection direction;
    float x;
    Vector3 startPos;
    private void Start() {
        startPos = transform.position;
        Destroy(gameObject, 60f);
    }
    float distance;
    private void Update() {
        distance += Time.deltaTime * speed;
        transform.position = startPos + new Vector3(distance, Mathf.Sin(Time.time), 0);
    }
}
