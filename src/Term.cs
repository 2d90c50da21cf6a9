/*
 * Holds one answer in one language. Loaded builds three cached forms of it: a grid of characters
 * split into lines, a key with spaces and breaks removed that Match uses, and a display text. The
 * parameterless constructor leaves these caches null until Loaded runs, and VisualWordLevel.Loaded
 * calls it.
 */
using System;
using UnityEngine;

[Serializable]
public class Term {
  private string             keyValue;
  private string             plainValue;
  private char[][]           charMap;

  public string              value;
  public string              hint;
  public ContentLanguage     language = ContentLanguage.English;

  public Term() {}

  public Term(string value, ContentLanguage language) {
    this.value = value;
    this.language = language;
    this.Loaded();
  }

  public void Loaded() {
    this.keyValue = this.GetKeyValue();
    this.plainValue = this.GetPlainValue();
    this.charMap = this.GetCharMap();
  }

  public char[][] CharMap {
    get { return charMap; }
  }

  private char[][] GetCharMap() {
    // Both the escaped two-character sequence and real line breaks start a new row, so ICE, one
    // break, then CREAM gives two rows.
    string [] lines = value.Split(new string[] {"\\n", "\r\n", "\r", "\n"}, StringSplitOptions.None);
    char [][] map = new char[lines.Length][];
    for (int i = 0; i < lines.Length; i++) {
      map[i] = lines[i].ToCharArray();
    }
    return map;
  }

  public string KeyValue {
    get { return keyValue; }
  }

  private string GetKeyValue() {
    // For example, ICE CREAM becomes ICECREAM.
    return value
      .Replace("\\n", string.Empty)
      .Replace(" ", string.Empty)
      .Replace("\n", string.Empty)
      .Replace("\r", string.Empty);
  }

  public string PlainValue {
    get { return plainValue; }
  }

  private string GetPlainValue() {
    // Only the escaped sequence becomes a space, and real line breaks stay unchanged.
    return value.Replace("\\n", " ");
  }

  public bool Match(string term) {
    return this.keyValue.Equals(term);
  }
}

[Serializable]
public class TermCollection {
  public Term[] items;
}
