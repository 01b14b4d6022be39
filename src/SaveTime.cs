/*
 * Picks what to show at start-up from the time since the last recorded visit. When an expansion
 * file path exists but its main file is missing, Start requests the download and loadLevel polls
 * for the file, then loads it and switches scenes. Otherwise CheckDate compares the stored
 * timestamp with now and either shows MovObj and records now, or sends NoMov to this object.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.Collections;
	
	public class SaveTime: MonoBehaviour {
	
	public GameObject MovObj;
	
	 string expPath;
	 string logtxt;
	 /// <summary>
	 /// Keeps the file load from starting a second time.
	 /// </summary>
	 bool downloadStarted = false;
        void Start() {
        expPath = GooglePlayDownloader.GetExpansionFilePath();
        if (expPath != null) {
            string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            if (mainPath == null) {
                GooglePlayDownloader.FetchOBB();
                StartCoroutine(loadLevel());
            } else {
			CheckDate();
            }
        } else 
		{
		
		CheckDate();
		}
	
	}
	
	
	void CheckDate(){
	
		// Read with the invariant culture, matching the write below, so the stored text parses the
		// same on any device.
		var past = Convert.ToDateTime(PlayerPrefs.GetString("daynum", "03/31/2011 13:46:38"), CultureInfo.InvariantCulture);//recorded time
                 var now = System.DateTime.Now;           //current time
                 
                 // Get the duration of the past and now
                 var pastSpan = new TimeSpan(past.Ticks);
                 var nowSpan = new TimeSpan(now.Ticks);
                 
                 // Get the difference
                 var diff = pastSpan.Subtract(nowSpan).Duration();
                 
                
                 // If more than seven days have passed
                 if(diff.Days > 7) //default 7
                 {         
                 	
                 	PlayerPrefs.SetString("daynum", System.DateTime.Now.ToString(CultureInfo.InvariantCulture));
                 	    MovObj.SetActive(true); 
                 }
                 // Otherwise
                 else
                 {
                 	
                   	  // Components on this object that define NoMov handle it.
                   	  gameObject.SendMessage("NoMov");
                 }
	
	
	}
	
	  protected IEnumerator loadLevel() {
	  
        // Wait until the file exists
        string mainPath;
        // Checks every half second until the main file path can be found.
        do {
            yield return new WaitForSeconds(0.5f);
            mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            print("waiting mainPath " + mainPath);
        } while (mainPath == null);
        if (!downloadStarted) {
            downloadStarted = true;
            string uri = "file://" + mainPath;
            print("downloading " + uri);
            WWW www = WWW.LoadFromCacheOrDownload(uri, 0);
            // Waits for the load to finish before checking error.
            yield return www;
            if (www.error != null)
                print("wwww error " + www.error);
            else
                Application.LoadLevel("Scene1022");
        }
    }
	
		
	}
