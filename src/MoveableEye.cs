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
            Vector3 checker = Vector3.ClampMagnitude(target.transform.position - transform.position, eyeRadius);
            Vector3 checker2 = transform.position + checker;
            pupil.transform.position = checker2;
        }
    }
}
