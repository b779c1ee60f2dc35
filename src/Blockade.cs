/*
 * Lets a blocking sprite be removed: BreakBlockade turns off its collider so it stops blocking at
 * once, then fades the sprite out and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Blockade : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    private Collider2D col;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        col = GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void BreakBlockade()
    {
        col.enabled = false;
        StartCoroutine(DoReduce());
    }

    IEnumerator DoReduce()
    {
        // Alpha drops by frame time, one unit per second, so a fully opaque blockade fades out in
        // about one second before Destroy.
        var alpha = spriteRenderer.color.a;
        while(alpha > 0)
        {
            var oldColor = spriteRenderer.color;
            alpha -= Time.deltaTime;
            var newColor = new Color(oldColor.r, oldColor.g, oldColor.b, alpha);
            spriteRenderer.color = newColor;
            yield return null;
        }

        Destroy(gameObject);
    }

    public void ReduceBlockade()
    {

    }
}
