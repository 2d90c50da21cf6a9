/*
 * Handles back navigation. Each frame, UpdateScene polls the Escape key. Unless an exit is already
 * pending, UpdateState runs first, and then either the home scene loads or the app quits 0.1
 * seconds later. Subclasses override UpdateScene, UpdateState and CanCloseApp to change this.
 */
namespace SelriRex.Core {
  using UnityEngine;
  using UnityEngine.SceneManagement;

  public class SceneDirector : MonoBehaviour {
    public bool canGoHome = true;
    public string homeScene = "PortraitHome";

    public StatsController stats;

    /// <summary>
    /// Stays true once an exit is scheduled, so holding Escape does not queue repeated exits. It is
    /// cleared only when neither exit is allowed.
    /// </summary>
    bool escaping;

    void Update() {
      this.UpdateScene();
    }

    void Escape() {
      escaping = true;
      UpdateState();
      if (canGoHome) {
        Invoke("GoHome", 0.1f);
      } else if (CanCloseApp()) {
        Invoke("CloseApp", 0.1f);
      } else {
        escaping = false;
      }
    }

    void CloseApp() {
      Application.Quit();
    }

    protected virtual void UpdateScene() {
      if (!escaping) {
        if (Input.GetKey(KeyCode.Escape)) {
          Escape();
        }
      }
    }

    protected virtual void UpdateState() {}

    protected virtual bool CanCloseApp() {
      return true;
    }

    public void GoHome() {
      SceneManager.LoadScene(this.homeScene);
    }

    public void GoBack() {
      this.UpdateState();

      if (this.canGoHome) {
        this.GoHome();
      }
    }
  }
}
