using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using MiniJSON;
using pot;

/// <summary>
/// Calls to the game's server. A call is a POST form to {Env.contentsUrl}/{group}/{action} with
/// hash, timestamp, player_id, session_id and the call's own fields; its callback gets
/// (1, the reply's data, usr_data) on success, (the reply's status, the ServerResult, usr_data) when
/// the server refuses, and (-1, the ServerResult, usr_data) with no usable reply. Calls run on a
/// hidden object that outlives scene loads.
/// </summary>
public class ApiService : MonoBehaviour
{
	public delegate void API_EVENT(int status, object result, object usr_data);

	static ApiService instance;
	static int calls = 0;
	static bool suspended = false;

	// True while a call is under way.
	public static bool isBusy
	{
		get { return calls > 0; }
	}

	static ApiService runner
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("ApiService");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<ApiService>();
			}
			return instance;
		}
	}

	public static void call(string api, Dictionary<string, object> fields, API_EVENT callback, object usr_data)
	{
		runner.StartCoroutine(callRoutine(api, fields, callback, usr_data));
	}

	public static IEnumerator callRoutine(string api, Dictionary<string, object> fields, API_EVENT callback, object usr_data)
	{
		calls++;
		// Calls wait while the application is suspended.
		while (suspended)
		{
			yield return null;
		}
		long timestamp = unixTimestamp();
		WWWForm form = new WWWForm();
		form.AddField("hash", generateHash(timestamp));
		form.AddField("timestamp", timestamp.ToString());
		form.AddField("player_id", Env.PlayerID.ToString());
		form.AddField("session_id", Env.SessionID ?? "");
		if (fields != null)
		{
			foreach (KeyValuePair<string, object> field in fields)
			{
				form.AddField(field.Key, Convert.ToString(field.Value, CultureInfo.InvariantCulture));
			}
		}
		Logger.api.log("{0}", api);
		WWW www = new WWW(string.Format("{0}/{1}", Env.contentsUrl, api), form);
		yield return www;
		calls--;

		ServerResult result;
		if (!response(www, out result))
		{
			Logger.api.log("{0}: error {1} {2}", api, result.response_code, result.error);
			callback(-1, result, usr_data);
		}
		else if (result.Status != 1)
		{
			Logger.api.log("{0}: {1}", api, result);
			callback(result.Status, result, usr_data);
		}
		else
		{
			callback(1, result.Data, usr_data);
		}
	}

	/// <summary>
	/// False with no usable reply: an HTTP error (its code and message) or a reply that is no JSON
	/// object (code 200 and the text). A JSON reply is true whatever its status.
	/// </summary>
	public static bool response(WWW www, out ServerResult result)
	{
		if (!string.IsNullOrEmpty(www.error))
		{
			int code = 0;
			int.TryParse(www.error.Split(' ')[0], out code);
			result = new ServerResult(code, www.error);
			return false;
		}
		Dictionary<string, object> json = Json.Deserialize(www.text) as Dictionary<string, object>;
		if (json == null)
		{
			result = new ServerResult(200, www.text);
			return false;
		}
		result = new ServerResult(json);
		return true;
	}

	public static long unixTimestamp()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	// The hex SHA-1 of the timestamp, which the server checks.
	public static string generateHash(long timestamp)
	{
		using (SHA1 sha = SHA1.Create())
		{
			byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(timestamp.ToString()));
			StringBuilder sb = new StringBuilder();
			foreach (byte b in hash)
			{
				sb.Append(b.ToString("x2"));
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// Downloads the contents zip into Env.CachePath. The callback gets (2, bytes so far as a float,
	/// null) as it goes, (3, the file's path, null) at the end, or (-1, the error, null).
	/// </summary>
	public static void contentsDownload(ContentsInfo info, API_EVENT callback)
	{
		runner.StartCoroutine(download(info, callback));
	}

	static IEnumerator download(ContentsInfo info, API_EVENT callback)
	{
		calls++;
		callback(2, 0.0f, null);
		WWW www = new WWW(string.Format("{0}/contents/{1}", Env.contentsUrl, info.Name));
		yield return www;
		calls--;
		if (!string.IsNullOrEmpty(www.error))
		{
			Logger.api.log("contents/{0}: {1}", info.Name, www.error);
			callback(-1, www.error, null);
			yield break;
		}
		string path = Path.Combine(Env.CachePath, info.Name);
		File.WriteAllBytes(path, www.bytes);
		callback(2, (float)www.bytes.Length, null);
		callback(3, path, null);
	}

	public static void suspend()
	{
		suspended = true;
	}

	public static void resume()
	{
		suspended = false;
	}

	// Ends the session on the server.
	public static void logout()
	{
		call("player/logout", null, delegate(int status, object result, object usr_data) {
			Env.SessionID = null;
		}, null);
	}

	public static void mailTo(string address, string subject, string body)
	{
		Application.OpenURL(string.Format("mailto:{0}?subject={1}&body={2}", address, Uri.EscapeDataString(subject), Uri.EscapeDataString(body)));
	}
}
