/*
 * Serializable wrapper that holds one array of sprites.
 */
using System;
using UnityEngine;

[Serializable]
public class SpriteCollection {
  public Sprite[] items;
}
