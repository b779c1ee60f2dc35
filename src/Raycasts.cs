/*
 * Mouse raycasts: the 2D one uses a zero direction to hit colliders at the cursor point, and the
 * 3D one follows the camera ray.
 */
using UnityEngine;

public static class Raycasts
{
    public static RaycastHit2D RaycastToMousePosition2D()
    {
        return Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
    }

    public static bool RaycastToMousePosition(out RaycastHit hit)
    {
        return Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);
    }
}
