/*
 * Start reloads saved settings and refreshes the stats and every AttributeController under
 * attributeContainer. Play spends one life and loads playScene, or shows the shop's out-of-lives
 * message when no lives remain.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using SelriRex.UI;

namespace SelriRex.Core
{
    public class DashboardDirector : SceneDirector
    {
        public GameObject attributeContainer;
        public StoreFront shop;

        public string playScene = "PortraitGame";

        void Start()
        {
            GameState.LoadAllSettings();
            if (stats)
                stats.UpdateStats();
            var attributes = attributeContainer.GetComponentsInChildren<AttributeController>();
            foreach (var att in attributes)
            {
                att.UpdateAttribute();
            }
        }

        public void Play() {

            if (GameState.HasLives()) {
                // The life is decremented before LoadScene, so the new scene reads the reduced
                // count.
                GameState.DecrementLives(1);
                SceneManager.LoadScene(playScene);
            }


            else {
                shop.ShowOutOfLivesMessage();
            }

        }

    }
}
