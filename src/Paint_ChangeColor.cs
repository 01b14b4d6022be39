/*
 * On a left click while CameraOverView.cameraState is 4, a ray is cast from the mouse through the
 * main camera and the collider it hits is matched by name. A colour bucket tints colorgm2 (and
 * usecolorgm, if set) and plays bucketAu. A paint tool plays the main camera's audio, sends
 * ChangeBrush with a tool number to e_paint, and sets animator bools to enlarge that tool and
 * shrink the other two. Anim_Brush clears all six bools 0.1 s later, so each flag stays set only
 * briefly.
 */
using UnityEngine;

public class Paint_ChangeColor : MonoBehaviour {
	
	void Start () {
	}
	
	/// <summary>
	/// Reused on every click; it only holds valid data after Physics.Raycast has returned true.
	/// </summary>
	RaycastHit hit;
	public LayerMask _lm;
	public GameObject usecolorgm;
	public GameObject colorgm2;
	public GameObject e_paint;
	
	public Animator brushbrush;
	public Animator brushrolls;
	public Animator brushspray;
	
	public AudioSource bucketAu;
	
	void Update () {
		// GetKeyDown is true only on the frame the button goes down, so each click casts one ray.
		if(CameraOverView.cameraState == 4 && Input.GetKeyDown(KeyCode.Mouse0)){
			// Only colliders on layers in the _lm bitmask and within 100 units can be hit.
			if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100, _lm.value)){
				
				// A collider has a single name, so at most one of these branches runs per click.
				if(hit.collider.name == "E12_ColorBuckets_New1"){
					bucketAu.Play();
					// usecolorgm is optional, but colorgm2 is not checked and must be assigned.
					// The float divisor turns 0–255 values into 0–1 channels: 241/255.0F ≈ 0.945,
					// whereas integer 241/255 would be 0.
					if(usecolorgm){ usecolorgm.renderer.material.color = new Color(241/255.0F, 140/255.0F, 48/255.0F); }
					colorgm2.renderer.material.color = new Color(241/255.0F, 140/255.0F, 48/255.0F);
				}
				if(hit.collider.name == "E12_ColorBuckets_New2"){
					bucketAu.Play();
					if(usecolorgm){ usecolorgm.renderer.material.color = new Color(66/255.0F, 251/255.0F, 218/255.0F); }
					colorgm2.renderer.material.color = new Color(66/255.0F, 251/255.0F, 218/255.0F);
				}
				if(hit.collider.name == "E12_ColorBuckets_New3"){
					bucketAu.Play();
					if(usecolorgm){ usecolorgm.renderer.material.color = new Color(86/255.0F, 97/255.0F, 232/255.0F); }
					colorgm2.renderer.material.color = new Color(86/255.0F, 97/255.0F, 232/255.0F);
				}
				if(hit.collider.name == "E12_ColorBuckets_New4"){
					bucketAu.Play();
					// The green channel is given directly as 0.36F while the others are scaled
					// from 0–255.
					if(usecolorgm){ usecolorgm.renderer.material.color = new Color(227/255.0F, 0.36F, 114/255.0F); }
					colorgm2.renderer.material.color = new Color(227/255.0F, 0.36F, 114/255.0F);
				}
				if(hit.collider.name == "E12_ColorBuckets_New5"){
					bucketAu.Play();
					if(usecolorgm){ usecolorgm.renderer.material.color = new Color(86/255.0F, 0.585F, 1.0F); }
					colorgm2.renderer.material.color = new Color(86/255.0F, 0.585F, 1.0F);
				}
				if(hit.collider.name == "E12_ColorBuckets_New6"){
					bucketAu.Play();
					if(usecolorgm){ usecolorgm.renderer.material.color = Color.white; }
					colorgm2.renderer.material.color = Color.white;
				}
				if(hit.collider.name == "E12_ColorBuckets_New7"){
					bucketAu.Play();
					if(usecolorgm){ usecolorgm.renderer.material.color = new Color(1.0F, 0.75F, 0.3F); }
					colorgm2.renderer.material.color = new Color(1.0F, 0.75F, 0.3F);
				}
				if(hit.collider.name == "E12_ColorBuckets_New8"){
					bucketAu.Play();
					if(usecolorgm){ usecolorgm.renderer.material.color = new Color(167/255.0F, 254/255.0F, 116/255.0F); }
					colorgm2.renderer.material.color = new Color(167/255.0F, 254/255.0F, 116/255.0F);
				}
				if(hit.collider.name == "E12_ColorBuckets_New9"){
					bucketAu.Play();
					if(usecolorgm){ usecolorgm.renderer.material.color = Color.yellow; }
					colorgm2.renderer.material.color = Color.yellow;
				}
				if(hit.collider.name == "E12_ColorBuckets_New10"){
					bucketAu.Play();
					if(usecolorgm){ usecolorgm.renderer.material.color = new Color(251/255.0F, 0.285F, 66/255.0F); }
					colorgm2.renderer.material.color = new Color(251/255.0F, 0.285F, 66/255.0F);
				}
				
				
				if(hit.collider.name == "E16_PaintTools_Spray"){
					Camera.main.audio.Play();
					// Tool numbers: spray sends 3, rolls 2, brush 1.
					e_paint.SendMessage("ChangeBrush", 3);
					
					brushbrush.SetBool("ToSmall", true);
					brushrolls.SetBool("ToSmall", true);
					brushspray.SetBool("ToBig", true);
					
					// If a reset is already pending, no second one is queued, and the pending
					// reset also clears the flags just set.
					if(!IsInvoking("Anim_Brush")){
						Invoke("Anim_Brush", 0.1F);
					}
				}
				
				if(hit.collider.name == "E16_PaintTools_PaintRolls"){
					Camera.main.audio.Play();	
					e_paint.SendMessage("ChangeBrush", 2);
					
					brushbrush.SetBool("ToSmall", true);
					brushrolls.SetBool("ToBig", true);
					brushspray.SetBool("ToSmall", true);
					
					if(!IsInvoking("Anim_Brush")){
						Invoke("Anim_Brush", 0.1F);
					}
				}
				
				if(hit.collider.name == "E16_PaintTools_PaintBrush"){
					
					Camera.main.audio.Play();	
					e_paint.SendMessage("ChangeBrush", 1);
					
					brushbrush.SetBool("ToBig", true);
					brushrolls.SetBool("ToSmall", true);
					brushspray.SetBool("ToSmall", true);
					
					if(!IsInvoking("Anim_Brush")){
						Invoke("Anim_Brush", 0.1F);
					}
				}
				
			}
		}
	}
	
	/// <summary>
	/// Clears every flag on all three animators, whichever tool was picked.
	/// </summary>
	void Anim_Brush(){
		brushspray.SetBool("ToSmall", false);
		brushspray.SetBool("ToBig", false);
		brushrolls.SetBool("ToSmall", false);
		brushrolls.SetBool("ToBig", false);
		brushbrush.SetBool("ToSmall", false);
		brushbrush.SetBool("ToBig", false);
	}
}
