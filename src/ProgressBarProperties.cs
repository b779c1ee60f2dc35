/*
 * Serializable pair of integer bounds, minimum and maximum, shown under a Values inspector header.
 */
using System;
using UnityEngine;

[Serializable]
public struct ProgressBarProperties {
    [Header("Values")]
    public int minimum;
    public int maximum;
}
