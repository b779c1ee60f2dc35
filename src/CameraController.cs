/*
 * Makes the camera follow a target with lag, but only while the target's x lies inside minX..maxX.
 * Outside that range the camera settles on the last in-range position. Start records the inspector
 * range so ResetToDefault can restore it after SetCameraMin or SetCameraMax have changed it.
 */
using UnityEngine;
using UnityEngine.Events;

public class CameraController : MonoBehaviour
{
    public float minX, maxX;
    public Transform target;
    public Vector3 offset;
    private Vector3 oldPosition;

    public (float, float) defaultConstraint;

    private void Awake()
    {

    }

    // Start is called before the first frame update
    private void Start()
    {
        oldPosition = target.position + offset;
        defaultConstraint = (minX, maxX);
    }

    public void ResetToDefault()
    {

        minX = defaultConstraint.Item1;
        maxX = defaultConstraint.Item2;
    }

    public void SetCameraMax(float max)
    {
        maxX = max;
    }

    public void SetCameraMin(float min)
    {
        minX = min;
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            transform.position = Vector2.Lerp(transform.position, oldPosition, Time.deltaTime);
            // Vector2.Lerp drops z, so depth is forced back to -5 each frame.
            transform.position = new Vector3(transform.position.x, transform.position.y, -5);

            if (target.position.x > maxX)
            {
                return;
            }
            else if (target.position.x < minX)
            {
                return;
            }

            oldPosition = target.position + offset;
        }
    }
}
