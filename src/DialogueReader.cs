using UnityEngine;

/// <summary>
/// Unity adds a TextMesh alongside this, so Awake's lookup finds one.
/// </summary>
[RequireComponent(typeof(TextMesh))]
public class DialogueReader : MonoBehaviour
{
    TextMesh textMesh; //textMesh is how the text has to be displayed. It is stored when the game is first open, so the game doesn't have to use resources to find it every time we need a text.

    void Awake()//When the game starts, the code is activated.
    {
       textMesh = GetComponent<TextMesh>();
    }

}
