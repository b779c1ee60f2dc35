/*
 * Serializable holder for one dialogue line, edited in a multi-line inspector text area.
 */
using System;
using UnityEngine;

[Serializable]
public struct DialoguePiece {
    [TextArea(0, 15)]
    public string value;
}
