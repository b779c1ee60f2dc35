/*
 * Asset of plain strings; GetRandomDialogue returns one picked uniformly and needs the list to
 * have at least one entry.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "New Dialogue")]
public class DialogueStructure : ScriptableObject
{
    public List<string> dialogues;

    public string GetRandomDialogue()
    {
        int rnd = Random.Range(0, dialogues.Count);
        return dialogues[rnd];
    }
}
