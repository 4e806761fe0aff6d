// A plain stand-in for the Unity engine's UI text and scene loading that src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	// The host's build list: a name and a builder for each scene. A load takes effect at the start of the next frame.
	public static class SceneManager
	{
		private static List<(string name, Action build)> _scenes = new();
		private static Scene _active = new Scene { buildIndex = -1 };
		private static int? _pending;

		public static void SetBuildList(params (string name, Action build)[] scenes) => _scenes = scenes.ToList();
		public static Scene GetActiveScene() => _active;
		public static void LoadSceneAsync(string sceneName) => LoadScene(sceneName);
		public static void LoadScene(string sceneName) => Load(_scenes.FindIndex(s => s.name == sceneName), sceneName);
		public static void LoadScene(int sceneBuildIndex) => Load(sceneBuildIndex, sceneBuildIndex);

		private static void Load(int index, object asked)
		{
			if (index >= 0 && index < _scenes.Count) _pending = index;
			else Debug.Log("Scene '" + asked + "' is not in the build list");
		}

		internal static void Apply()
		{
			if (_pending is not int index) return;
			_pending = null;
			Host.scene.Clear();
			_active = new Scene { name = _scenes[index].name, buildIndex = index };
			_scenes[index].build();
		}
	}
}
