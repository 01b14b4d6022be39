/*
 * Starts this object's material as opaque black in Awake, then fades its alpha to zero linearly
 * over one second.
 */
using UnityEngine;

public class ChangeCameraLight : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		//开始时是黑色
		gameObject.renderer.material.color = new Color(0, 0, 0, 1);
	}
	void Start()
	{
		ChangeSceneLightOn();
	}
	//动作一，场景从黑游渐隐到亮
	private void ChangeSceneLightOn()
	{

		iTween.ColorTo(gameObject, iTween.Hash("alpha", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
	}
}
