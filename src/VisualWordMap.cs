/*
 * Ordered list of level asset names for one mode, which LevelLoader reads one-based.
 */
using System;
using UnityEngine;

[Serializable]
public class VisualWordMap : ScriptableObject {
  public int     version = 1;
  public string[] levels;
}
