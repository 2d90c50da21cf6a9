/*
 * Level asset that chooses which puzzle to show for the player's content language. Loaded scans
 * every term of every puzzle in order and takes the puzzle of the first term in
 * LanguageManager.contentLanguage. If none is found it tries ContentLanguage.Default, and then
 * English. It then sets that puzzle's currentTerm to its first term in the chosen language and
 * calls Loaded on that term.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class VisualWordLevel : ScriptableObject {
  public LevelAttribute attribute;
  public VisualWordPuzzle[] puzzles;

  /// <summary>
  /// This field is not serialized, so it is set only by Loaded.
  /// </summary>
  [NonSerialized]
  public VisualWordPuzzle currentPuzzle;

  public void Loaded() {
    // English is only a starting value, because every branch that finds a puzzle also sets the
    // language.
    ContentLanguage language = ContentLanguage.English;
    var firstLanguage = this.puzzles.SelectMany(p => p.terms, (p, t) => new { p, t })
     .Where(a => a.t.language == LanguageManager.contentLanguage)
     .Select(a => new { Puzzle = a.p, Language = LanguageManager.contentLanguage })
     .FirstOrDefault();

    if (firstLanguage != null) {
      this.currentPuzzle = firstLanguage.Puzzle;
      language = firstLanguage.Language;
    } else {
      var defaultLanguage = this.puzzles.SelectMany(p => p.terms, (p, t) => new { p, t })
       .Where(a => a.t.language == ContentLanguage.Default)
       .Select(a => new { Puzzle = a.p, Language = ContentLanguage.Default })
       .FirstOrDefault();

      if (defaultLanguage != null) {
        this.currentPuzzle = defaultLanguage.Puzzle;
        language = defaultLanguage.Language;
      } else {
        var englishLanguage = this.puzzles.SelectMany(p => p.terms, (p, t) => new { p, t })
         .Where(a => a.t.language == ContentLanguage.English)
         .Select(a => new { Puzzle = a.p, Language = ContentLanguage.English })
         .FirstOrDefault();

        if (englishLanguage != null) {
          this.currentPuzzle = englishLanguage.Puzzle;
          language = englishLanguage.Language;
        }
      }
    }

    if (this.currentPuzzle != null) {
      // The puzzle was found through one of its own terms in this language, so First finds a
      // match.
      this.currentPuzzle.currentTerm = this.currentPuzzle.terms.Where(t => t.language == language).First();
      this.currentPuzzle.currentTerm.Loaded();
    } else {
      Debug.LogError("Invalid level - no current puzzle");
    }
  }
}
