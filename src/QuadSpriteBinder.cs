/*
 * Puts the first four sprites of a clue array into four fixed images in a 2x2 grid, from index 0
 * at top-left to index 3 at bottom-right. The array needs at least four entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuadSpriteBinder : MonoBehaviour, ISpriteBindingTarget {
  const int TOP_LEFT = 0;
  const int TOP_RIGHT = 1;
  const int BOTTOM_LEFT = 2;
  const int BOTTOM_RIGHT = 3;

  public Image topLeft;
  public Image topRight;
  public Image bottomLeft;
  public Image bottomRight;

  public void Bind(Sprite[] sprites) {
    this.topLeft.sprite = sprites[TOP_LEFT];
    this.topRight.sprite = sprites[TOP_RIGHT];
    this.bottomLeft.sprite = sprites[BOTTOM_LEFT];
    this.bottomRight.sprite = sprites[BOTTOM_RIGHT];
  }
}
