/*
 * Rebuilds the clue images on each bind. It destroys the existing children, then creates one image
 * per sprite under this object, for any number of sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteBinder : MonoBehaviour, ISpriteBindingTarget {
  public Image imagePrefab;

  public void Bind(Sprite[] sprites) {
    foreach (Transform child in transform) {
      Destroy(child.gameObject);
    }

    foreach (Sprite sprite in sprites) {
      Image image = Object.Instantiate(imagePrefab);
      image.sprite = sprite;
      image.transform.SetParent(gameObject.transform, false);
    }
  }
}
