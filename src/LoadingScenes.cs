/*
 * Plays a three-frame loading animation while a named scene loads in the background with
 * activation held back. NoMov starts it. After two seconds LateUpdate waits for the load to near
 * completion, and ActiveLoad then lets the scene switch one second later.
 */
using UnityEngine;

public class LoadingScenes : MonoBehaviour {
	
	int TexNumber=0;
	AsyncOperation async=null;
	GameObject obj=null;

	
	
	public float Speed=0.125f;
	public static int LevelNum=0;
	public static bool lateUpdateKey=false;
	
	// Use this for initialization
	void Start () {
	
	}

	void NoMov(){
		LoadNextScene();
		Invoke("LoadingAfter2s",2f);
		InvokeRepeating("LoadingTex",0.5f,Speed);
	}

	
	
	/// <summary>
	/// Wraps from 2 to 0: when TexNumber is 2, child 0 is shown, TexNumber becomes 3, and the next
	/// call resets it to 0.
	/// </summary>
	void LoadingTex(){
		if( TexNumber==3 ){
			TexNumber=0;
		}
		transform.GetChild(TexNumber).renderer.enabled=false;
		if(TexNumber<2){
			transform.GetChild(TexNumber+1).renderer.enabled=true;
		}else{
			transform.GetChild(0).renderer.enabled=true;
		}
		TexNumber++;
	}
	
	void LoadNextScene(){
		LoadLevel();
	}
	
	void LoadLevel(){
		// A missing key reads as 0, which gives LevelNum 2. An average of 20 gives 1 in 2D but 2
		// in 3D.
		if(PlayerPrefs.GetInt("avefps")!=0){
			float avefps=PlayerPrefs.GetInt("avefps");
			if (CameraOverView.cameraInOverview){//2D
				if(avefps>=15){
					LevelNum=1;
				}else if(avefps<15){
					LevelNum=2;
				}
			}else{//3D
				if(avefps>25){
					LevelNum=1;
				}else if(avefps<=25){
					LevelNum=2;
				}
			}
		}else{
			LevelNum=2;
		}
		
		if(async==null){
			async=Application.LoadLevelAsync("Scene1022");
			async.allowSceneActivation=false;
		}
	}
	
	void LateUpdate(){
		
		// While activation is off, Unity holds progress at 0.9, so 0.89 means the load is done.
		// Clearing the flag schedules ActiveLoad only once.
		if(async!=null&&lateUpdateKey&&async.progress>0.89f){
			lateUpdateKey=false;
			Invoke("ActiveLoad",1f);
		}
	}
	void LoadingAfter2s(){
		lateUpdateKey=true;
	}
	void ActiveLoad(){
		async.allowSceneActivation=true;
	}
}
