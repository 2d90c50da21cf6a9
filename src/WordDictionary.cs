/*
 * Builds a filler string of exactly maxLength characters. It appends random words until the text
 * is long enough, then trims the excess, so ABC plus DEFG gives 7 characters, trimmed to 5.
 */
using System;
using System.Text;
using UnityEngine;

[Serializable]
public class WordDictionary : ScriptableObject {
    public string[] words;

    public string GetRandomString(int maxLength) {
      StringBuilder builder = new StringBuilder(maxLength);

      while (builder.Length < maxLength) {
        builder.Append(words[UnityEngine.Random.Range(0, words.Length)]);
      }
      builder.Remove(maxLength, builder.Length - maxLength);

      return builder.ToString();
    }
}
