/*
 * Loads one level asset. map.levels is one-based, so level 1 reads levels[0], and prefix Emoji
 * gives the path EmojiLevels/name. Loaded then picks the level's puzzle.
 */
using UnityEngine;

public static class LevelLoader {
  public static VisualWordLevel Load(string prefix, VisualWordMap map, int levelNumber) {
    string levelName = map.levels[levelNumber - 1];
    string path = string.Format("{0}Levels/{1}", prefix, levelName);
    VisualWordLevel level = Resources.Load<VisualWordLevel>(path);
    level.Loaded();
    return level;
  }
}
