/*
 * An inspector entry that sets a tile's initial level for one named status layer.
 */
using UnityEngine;

[System.Serializable]
public class startState
{
    public string name     = "undefined";
    public double level;
}
