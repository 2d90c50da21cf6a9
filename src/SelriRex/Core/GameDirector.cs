/*
 * GameOver sets playResult to GameOver and calls GoHome after 0.75 seconds through Invoke.
 * UpdateState resets playResult to None.
 */
using UnityEngine;

namespace SelriRex.Core
{
    public class GameDirector : SceneDirector
    {

        void Start()
        {
            GameState.LoadAllSettings();
            if (stats)
                stats.UpdateStats();
        }

        public void GameOver()
        {
            GameState.playResult = PlayResult.GameOver;
            Invoke("GoHome", 0.75f);
        }

        protected override void UpdateState()
        {
            GameState.playResult = PlayResult.None;
        }

    }
}
