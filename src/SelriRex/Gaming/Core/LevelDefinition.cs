/*
 * Asset holding a level's clue sprites and its answer strings.
 */
using System;
using UnityEngine;

namespace SelriRex.Gaming.Core {
  [Serializable]
  public class LevelDefinition : ScriptableObject {
    public Sprite[] clues;
    public string[] answer;
  }
}
