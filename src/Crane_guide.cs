/*
 * Keeps guideHook facing the main camera; in state 3, holding the pointer moves it onto beam i and
 * hides its first child, and a release parents it to hookUpDown and shows it.
 */
using UnityEngine;

public class Crane_guide : MonoBehaviour
{
	public GameObject hookUpDown;
	public GameObject guideHook;
	public GameObject[] beamTarget=new GameObject[5];
	public  GameObject[] beamObj=new GameObject[5];
	private bool tapScreen;
	private bool hookState;
	private int i;
	// Use this for initialization
	void  Start (){}
	
	// Update is called once per frame
	void Update ()
	{
		
		guideHook.transform.LookAt(Camera.mainCamera.transform);
		Guide();
	}
	
	void Guide()
	{
	if(CameraOverView.cameraState==3)
	{
		if(Input.GetKeyUp(KeyCode.Mouse0)&&!hookState)
		{
			guideHook.transform.parent=hookUpDown.transform;
			
			
			guideHook.transform.GetChild(0).renderer.enabled=true;
		}
		
		if(Input.GetKey(KeyCode.Mouse0)&&!hookState)
		{
			guideHook.transform.position=beamObj[i].transform.position;
			guideHook.transform.parent=beamObj[i].transform;//吊著橫後出現guide
			
			guideHook.transform.GetChild(0).renderer.enabled=false;
		}
	}
	}
}
