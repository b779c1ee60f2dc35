/*
 * Looks up the mouse position in the world and offers two coroutines that move a transform in a
 * straight line over a fixed duration, in world or local space, then snap it to the target and run
 * an optional callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Utils 
{
    public static Vector2 GetMouseToScreenWorld()
    {
        return Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    public static IEnumerator LerpPosition(Transform current, Vector3 targetPosition, float duration, Action onReach = null)
    {
        float time = 0;
        // The start is captured once, so each frame sets the position on the straight path and
        // overwrites any other movement. A duration of 0 skips the loop and snaps at once.
        Vector3 startPosition = current.position;

        while (time < duration)
        {
            current.position = Vector3.Lerp(startPosition, targetPosition, time / duration);
            time += Time.deltaTime;
            yield return null;
        }

        // The final snap runs before the callback, so a callback that starts a new move begins
        // from the target.
        current.position = targetPosition;
        onReach?.Invoke();
    }

    public static IEnumerator LerpPositionLocally(Transform current, Vector3 targetPosition, float duration, Action onReach = null)
    {
        float time = 0;
        Vector3 startPosition = current.localPosition;

        while (time < duration)
        {
            current.localPosition = Vector3.Lerp(startPosition, targetPosition, time / duration);
            time += Time.deltaTime;
            yield return null;
        }
        current.localPosition = targetPosition;
        onReach?.Invoke();
    }
}
