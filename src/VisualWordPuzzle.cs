/*
 * One puzzle, made of clue sprites and answer terms that each carry a language; currentTerm is set
 * during loading.
 */
using System;
using UnityEngine;

[Serializable]
public class VisualWordPuzzle {
  public Sprite[] sprites;
  public Term[]   terms;

  [NonSerialized]
  public Term     currentTerm;
}
