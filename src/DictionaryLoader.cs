/*
 * Caches the word dictionary for one language code and reloads it from Resources only when
 * LanguageManager.languageCode differs from the code last loaded.
 */
using UnityEngine;

public static class DictionaryLoader {
  private static WordDictionary currentDictionary;
  private static string currentLanguage;

  public static WordDictionary Load() {
    if (currentLanguage != LanguageManager.languageCode) {
      string path = string.Format("Dictionaries/{0}_dict", LanguageManager.languageCode);
      currentDictionary = Resources.Load<WordDictionary>(path);
      currentLanguage = LanguageManager.languageCode;
    }

    return currentDictionary;
  }
}
