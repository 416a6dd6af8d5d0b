using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace pot
{
	/// <summary>
	/// Master data: where the server is, which contents it offers, and the master tables read from
	/// the contents installed in Env.StoragePath.
	/// </summary>
	public static class MstData
	{
		// The installed contents' version, which the contents zip carries.
		const string VERSION_FILE = "contents_version.txt";

		static bool url_ready = false;
		static ContentsInfo contents_info;

		// While LoadWaitProc is on, loadAllResource holds back the tables after the first ones until
		// LoadWait is cleared (the logo clears it).
		public static bool LoadWaitProc = false;
		public static bool LoadWait = true;

		public static bool IsUrlready
		{
			get { return url_ready; }
		}

		public static ContentsInfo contentsInfo
		{
			get { return contents_info; }
		}

		/// <summary>
		/// Asks the server where its web pages are; IsUrlready turns true once it has answered.
		/// </summary>
		public static IEnumerator loadAccessDomain()
		{
			url_ready = false;
			yield return ApiService.callRoutine("system/domain", null, delegate(int status, object result, object usr_data) {
				if (status == 1)
				{
					Dictionary<string, object> json = result as Dictionary<string, object>;
					Env.wevBaseUrl = JsonValue.get<string>(json, "web_url", Env.wevBaseUrl);
					Env.isReviewMode = JsonValue.get<int>(json, "review", 0) != 0;
					url_ready = true;
				}
			}, null);
		}

		/// <summary>
		/// Asks the server for its contents and calls back 0 when the installed contents are of that
		/// version, 1 when they are to be downloaded, and -1 when the server did not answer.
		/// </summary>
		public static IEnumerator loadAndCheckContents(Action<int> callback)
		{
			yield return ApiService.callRoutine("system/contents", null, delegate(int status, object result, object usr_data) {
				if (status != 1)
				{
					callback(-1);
					return;
				}
				contents_info = new ContentsInfo(result as Dictionary<string, object>);
				string installed = Path.Combine(Env.StoragePath, VERSION_FILE);
				bool current = File.Exists(installed) && File.ReadAllText(installed) == contents_info.VersionString;
				callback(current ? 0 : 1);
			}, null);
		}
	}
}
