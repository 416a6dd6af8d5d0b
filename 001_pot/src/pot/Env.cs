using UnityEngine;
using System;
using System.IO;

namespace pot
{
	/// <summary>
	/// Settings of this installation: the game server's address (the host setting), the player's id
	/// and session, where the contents and caches are kept, and the versions. The host setting and
	/// the player id are loaded from PlayerPrefs at start; the host's default comes from the
	/// POT_SERVER environment variable.
	/// </summary>
	public static class Env
	{
		const string KEY_HOST = "host";
		const string KEY_PLAYER_ID = "player_id";
		const string KEY_DEVICE_ID = "device_id";

		static string host;
		static long player_id;
		static string web_base_url;
		static System.Random random = new System.Random();

		static Env()
		{
			host = PlayerPrefs.GetString(KEY_HOST, Environment.GetEnvironmentVariable("POT_SERVER") ?? "http://127.0.0.1:8765/pot/api");
			long.TryParse(PlayerPrefs.GetString(KEY_PLAYER_ID, "0"), out player_id);
		}

		// The game server's API address: calls go to {contentsUrl}/{group}/{action}.
		public static string contentsUrl
		{
			get { return host; }
			set { host = value; }
		}

		// The web pages' address, given with the access domain (the API's address until then).
		public static string wevBaseUrl
		{
			get { return web_base_url ?? host; }
			set { web_base_url = value; }
		}

		// 0 until the player is created. Kept across starts.
		public static long PlayerID
		{
			get { return player_id; }
			set
			{
				player_id = value;
				PlayerPrefs.SetString(KEY_PLAYER_ID, value.ToString());
			}
		}

		public static string SessionID { get; set; }

		public static void saveCurrentHostSetting()
		{
			PlayerPrefs.SetString(KEY_HOST, host);
			PlayerPrefs.SetString(KEY_PLAYER_ID, player_id.ToString());
		}

		// The installed contents (master data and asset bundles).
		public static string StoragePath
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, "contents");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string CachePath
		{
			get { return Application.temporaryCachePath; }
		}

		// The installed contents as a URL for WWW.
		public static string ContentsPath
		{
			get { return "file://" + StoragePath; }
		}

		public static string loadTextCache(string file)
		{
			string path = Path.Combine(CachePath, file);
			return File.Exists(path) ? File.ReadAllText(path) : null;
		}

		public static string BundleVersionString
		{
			get { return appBundleInfo.bundleVersion; }
		}

		public static string clientVersionString
		{
			get { return BundleVersionString; }
		}

		// Players of one version meet in multiplayer rooms.
		public static string networkVersionString
		{
			get { return BundleVersionString; }
		}

		// Made once for this installation and kept.
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = PlayerPrefs.GetString(KEY_DEVICE_ID, "");
				if (id == "")
				{
					id = Guid.NewGuid().ToString("N");
					PlayerPrefs.SetString(KEY_DEVICE_ID, id);
				}
				return id;
			}
		}

		public static System.Random Random
		{
			get { return random; }
		}

		public static bool devOffline { get; set; }

		// Set by the access domain while the store reviews this version.
		public static bool isReviewMode { get; set; }
	}
}
