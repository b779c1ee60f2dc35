/*
 * Asset holding an ordered list of dialogue pieces, created from the asset menu.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Dialogue", fileName = "New Dialogue")]
public class Dialogue : ScriptableObject
{
    public List<DialoguePiece> pieces;
}
