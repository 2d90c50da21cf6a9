/*
 * Directs the home scene. On Start it loads all persisted game state first, so the optional stats
 * and toolbar views refresh with loaded values. Play then loads the scene named in playScene.
 */
using UnityEngine.SceneManagement;

namespace SelriRex.Core
{
	#region

	using UnityEngine;

	#endregion

	public class HomeDirector : SceneDirector
	{
		#region Dependencies

		public ToolbarController toolbar;

		#endregion

		public string playScene = "PortraitGame";

		#region Unity

		// Use this for initialization
		private void Start()
		{
			GameState.LoadAllSettings();

			if (stats)
			{
				stats.UpdateStats();
			}

			if (toolbar)
			{
				toolbar.UpdateAll();
			}
		}

		#endregion

		#region Public Methods

		public void Play()
		{
			SceneManager.LoadScene(playScene);
		}

		#endregion
	}
}
