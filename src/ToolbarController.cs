/*
 * Copies lives, level, hints and score from GameState into four optional Text labels; UpdateAll
 * refreshes every label, and each Update method can also be called alone.
 */
using UnityEngine;
using UnityEngine.UI;
public class ToolbarController:MonoBehaviour
{
 public Text lives;public Text level;public Text hints;public Text score;
 public void UpdateAll()
 {
  UpdateLives();
  UpdateLevel();
  UpdateHints();
  UpdateScore();
 }
 public void UpdateLives()
 {
  // A Unity object tests false when unassigned or destroyed, so a missing label is skipped.
  if(lives)
  {
   lives.text=GameState.GetDisplayLives();
  }
 }
 public void UpdateLevel()
 {
  if(level)
  {
   level.text=GameState.currentLevel.ToString();
  }
 }
 public void UpdateHints()
 {
  if(hints)
  {
   hints.text=GameState.GetDisplayHints();
  }
 }
 public void UpdateScore()
 {
  if(score)
  {
   score.text=GameState.GetDisplayScore();
  }
 }
}
