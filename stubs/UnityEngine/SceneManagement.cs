// Stand-in for UnityEngine.SceneManagement: a scene is built by the code that the host registered
// under its name, after the current scene's objects are destroyed at the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;

		public GameObject[] GetRootGameObjects()
		{
			return Engine.roots.ToArray();
		}
	}

	public static class SceneManager
	{
		private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		private static string current;
		private static string pending;

		/// <summary>The host's scene: the builder runs when the scene loads.</summary>
		public static void Register(string sceneName, Action builder)
		{
			builders[sceneName] = builder;
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = current };
		}

		public static void LoadScene(string sceneName)
		{
			pending = sceneName;
		}

		internal static void LoadPending()
		{
			if (pending == null)
			{
				return;
			}

			foreach (var root in Engine.roots.ToList())
			{
				Engine.DestroyNow(root);
			}

			current = pending;
			pending = null;
			builders[current]();
		}
	}
}
