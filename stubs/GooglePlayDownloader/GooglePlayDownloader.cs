// Stand-in for the Google Play expansion-file plug-in: the device's expansion folder is a setting
// (null when there is none), the main OBB is a main*.obb file found there, and FetchOBB cannot reach
// the store from this machine, so it fetches nothing and says so.
using System.IO;
using UnityEngine;

public class GooglePlayDownloader {
	/// <summary>The host's setting: the folder the device keeps expansion files in, or null.</summary>
	public static string expansionFolder;

	public static string GetExpansionFilePath () {
		return expansionFolder;
	}

	public static string GetMainOBBPath (string expansionFilePath) {
		if (expansionFilePath == null || !Directory.Exists(expansionFilePath)) {
			return null;
		}
		string[] found = Directory.GetFiles(expansionFilePath, "main*.obb");
		return found.Length > 0 ? found[0] : null;
	}

	public static void FetchOBB () {
		Debug.Log("FetchOBB: no store can be reached here; nothing is fetched");
	}
}
