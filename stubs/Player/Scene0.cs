// The host's scene 0: what Unity's first scene would hold, the LoaderSetting object (its server
// settings from the Player's --server) and then the OnBoot object. Tests call it too.
using System;
using System.IO;
using UnityEngine;

public static class Scene0
{
	/// <summary>Keeps the saved data in dataDir, makes EngineLoop.Scene0 build scene 0 (Application.LoadLevel(0)
	/// builds it again) and plays it. The room port is the server's port + 1 unless roomPort is given.</summary>
	public static void Play(string serverUrl, string dataDir, int roomPort = 0)
	{
		Application.persistentDataPath = Path.GetFullPath(dataDir);
		var server = new Uri(serverUrl);
		EngineLoop.Scene0 = () =>
		{
			// Inactive until set, so that Awake sees the settings, as it would see the scene's values.
			var loader = new GameObject("LoaderSetting");
			loader.SetActive(false);
			var setting = loader.AddComponent<LoaderSetting>();
			setting.server_url = serverUrl.TrimEnd('/');
			setting.room_host = server.Host;
			setting.room_port = roomPort > 0 ? roomPort : server.Port + 1;
			loader.SetActive(true);
			new GameObject("OnBoot").AddComponent<OnBoot>();
		};
		EngineLoop.PlayScene0();
	}
}
