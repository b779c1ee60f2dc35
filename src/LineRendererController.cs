/*
 * Draws a trailing line: the first point sits on the target, and each later point eases toward the
 * point before it, offset 5 units along the target's right.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class LineRendererController : MonoBehaviour
{
    public int length;
    public Vector3[] segmentPoses;
    public LineRenderer lineRenderer;
    public Transform target;
    public Vector3 [] segmentY;


    private void Awake()
    {
        lineRenderer = GetComponent<LineRenderer>();
        // segmentY holds the smoothing velocity for each point, so it must be at least length
        // long.
        segmentPoses = new Vector3[length];
    }

    // Update is called once per frame
    void Update()
    {
        segmentPoses[0] = target.position;

        for(int i = 1; i < segmentPoses.Length; i++)
        {
            segmentPoses[i] = Vector3.SmoothDamp(segmentPoses[i], segmentPoses[i - 1] + target.right * 5f, ref segmentY[i], 2);
        }

        lineRenderer.SetPositions(segmentPoses);
    }
}
