/*
 * Counts progress by deactivating each collider the held pointer's ray hits in camera state 4,
 * measured against 135 markers. Up to three stars are awarded, in order, through UI_Star and
 * StarRoot. The third star stops checking, hides all markers and calls FinishPaintScene, and Reset
 * reactivates them.
 */
using UnityEngine;

public class PaintCheck : MonoBehaviour {
	
	private RaycastHit hit;
	public LayerMask _lm;
	
	public GameObject checkpaint;
	private float percent;
	
	public GameObject complete;
	private A_Award award;
	
	/// <summary>
	/// Number of checkpaint children touched by the loops below; checkpaint needs at least this
	/// many.
	/// </summary>
	private int countp = 135;
	private int countnow = 1;
	private bool check = true;
	// Use this for initialization
	void Start () {
	
		award = complete.GetComponent<A_Award>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(CameraOverView.cameraState == 4 && check){
			if(Input.GetKey("mouse 0") && 
			   Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100.0f, _lm.value) && 
			   hit.collider.gameObject) {
					// Hiding the hit marker stops it from being counted twice.
					hit.collider.gameObject.SetActive(false);
				
					countnow++;
					
					DelayShow();
				}//ray
		}//check
		
	}
	
	void DelayShow(){
		
		percent = Mathf.Clamp((float)countnow/countp, 0.0f, 1.0f);
			
		// Each star needs the previous one, and hits arrive one per frame: 41/135 ≈ 0.30 gives the
		// first, 82 ≈ 0.61 the second, and 122 ≈ 0.904 the third.
		if(percent >= 0.3f && percent <= 0.6f && UI_Star.starCountPaint == 0){
			UI_Star.starCountPaint = 1;
			
			GameObject.Find("StarRoot").SendMessage("UpdateStar");	
			GameObject.Find("StarRoot").SendMessage("PlayStarAudio");	
		
		}
		else if(percent > 0.6f && percent <= 0.9f && UI_Star.starCountPaint == 1){
			UI_Star.starCountPaint = 2;
			
			GameObject.Find("StarRoot").SendMessage("UpdateStar");	
			GameObject.Find("StarRoot").SendMessage("PlayStarAudio");
		}
		else if(percent > 0.9f && UI_Star.starCountPaint == 2){
			UI_Star.starCountPaint = 3;
			
			GameObject.Find("StarRoot").SendMessage("UpdateStar");	
			GameObject.Find("StarRoot").SendMessage("PlayStarAudio");
			
			// Stops Update from counting further hits until Reset.
			check = false;
			
			for(int i=0; i<countp; i++){
				checkpaint.transform.GetChild(i).gameObject.SetActive(false);
			}
			
			award.FinishPaintScene();
		}
				
	}
	
	public void SetDisable(){
		for(int i=0; i<countp; i++){
				checkpaint.transform.GetChild(i).gameObject.SetActive(false);
		}
	}
	
	public void Reset(){
		countnow = 1;
		check = true;
		
		for(int i=0; i<countp; i++){
				checkpaint.transform.GetChild(i).gameObject.SetActive(true);
		}
	}
}//class
