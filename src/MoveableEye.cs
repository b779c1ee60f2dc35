using UnityEngine;

public class MoveableEye : MonoBehaviour
{
    public Transform target;
    private Vector3 initialPosition;
    public float eyeRadius;
    public GameObject pupil;

    private void Awake()
    {
        initialPosition = transform.localPosition;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        if(target != null)
        {
            // Clamping to eyeRadius keeps the pupil inside the eye while it points at the target.
            Vector3 offset = Vector3.ClampMagnitude(target.transform.position - transform.position, eyeRadius);
            pupil.transform.position = transform.position + offset;
        }
    }
}
