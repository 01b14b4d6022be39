/*
 * While camera state 4 is active and the left button is held, a ray from the pointer that hits the
 * collider named LittleBuilderB paints into drawimg. Update passes the current and previous hit
 * UVs to DrawSet. DrawSet blends the img mask into the texture at each texel along the segment
 * between them, and Update then uploads the result with Apply. The colour is fixed from colorgm
 * when the button goes down, and both UVs are zeroed on release so strokes never join across
 * presses.
 */
using UnityEngine;

public class PaintBuilderB : MonoBehaviour {
	
	public Texture2D img;
	public Texture2D drawimg;
	/// <summary>
	/// Mask filled lazily by Delay; its alpha scales the blend for each of its texels.
	/// </summary>
	private Color[] pixels;
	private RaycastHit hit;
	private Vector2 hituv;
	private Color[] getc;
	
	private Vector2 startto; //目前draw點
	/// <summary>
	/// Previous hit UV, or Vector2.zero when no stroke is in progress.
	/// </summary>
	private Vector2 pre;
	
	private Color tocolor = Color.white;
	public GameObject colorgm;
	
	public LayerMask _lm;
	
	//inite
	void Delay () {
		
		// The loops overwrite pixels on every pass, leaving the block from x = img.width-1, y =
		// img.height-1; a 32x32 mask yields 31x31, matching the read and write size used in
		// DrawSet.
		if(pixels == null){
			for(int x=0; x<img.width; x++){
				for(int y=0; y<img.height; y++){
					pixels = img.GetPixels(0, 0, x, y);
				}
			}
		}//if
	}//Func

	void Update () {
		
		if(CameraOverView.cameraState == 4){
		
			if (Input.GetKeyDown("mouse 0")) {
				// Read once per press; later colour picks apply from the next stroke.
				tocolor = colorgm.renderer.material.color;
			}//down
			
			if(Input.GetKeyUp("mouse 0")){
				startto = Vector2.zero;
				pre = Vector2.zero;
			}//up
			
			
			if(Input.GetKey("mouse 0") && 
			   Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100.0f, _lm.value) && 
			   hit.collider.name == "LittleBuilderB") {
					
					startto = hit.textureCoord;
					
					// The first hit puts pre one texel to the side, so one dab is stamped before
					// the pointer moves.
					if(pre == Vector2.zero) pre = startto + new Vector2(1f / drawimg.width, 0);
					DrawSet(startto, pre);
					
					
					// One upload per frame covers every dab DrawSet made.
					drawimg.Apply();
					
			}//if	
			
			// Keeps the last hit even on frames without one, so the next hit draws from it; with
			// no movement the delta is zero and nothing is stamped.
			pre = startto;
		}//if
	}//Update
	
	
	
	
	void DrawSet (Vector2 startto, Vector2 pre) {
		Delay();
		
		startto.x = Mathf.Clamp(startto.x, 0.0f, 1.0f);
		// UV to texel: u = 0.25 on a 512-wide texture gives 128.
		startto.x = Mathf.RoundToInt(startto.x*drawimg.width);
		startto.y = Mathf.RoundToInt(startto.y*drawimg.width);
		
		pre.x = Mathf.Clamp(pre.x, 0.0f, 1.0f);
		pre.x = Mathf.RoundToInt(pre.x*drawimg.width);
		pre.y = Mathf.RoundToInt(pre.y*drawimg.width);
		
		int afterx;
		int afterz;
		
		// Centres the 31x31 block on the hit texel.
		int xconst = (int)startto.x - 16;
		int zconst = (int)startto.y - 16;
		
		// Signed texel distance to the previous hit; the larger magnitude picks the stepping axis,
		// with one dab per step from the current hit up to, not including, pre.
		int xdis = (int)(pre.x - startto.x);
		int zdis = (int)(pre.y - startto.y);
		
		
		
		if(xdis >= 0){		//出右
			
			if(xdis >= Mathf.Abs(zdis)){	//右大於上下
				for(int i=0; i<xdis; i++){
					// Truncating integer division runs first, so xdis = 3, zdis = 1 gives 0, 0, 0.
					int zcount = Mathf.RoundToInt(i*zdis/xdis);
					
					afterx = xconst+i;
					afterz = zconst+zcount;
					
					// Limits the block's corner so corner plus 31 never passes the texture edge,
					// e.g. 481 on 512 with a 32 brush.
					afterx = Mathf.Clamp(afterx, 0, drawimg.width-img.width+1);
					afterz = Mathf.Clamp(afterz, 0, drawimg.width-img.width+1);
					
					getc = drawimg.GetPixels(afterx, afterz, 31, 31, 0);
					for(int j=0; j<pixels.Length; j++){
						// Zero-alpha mask texels are skipped; at full alpha each dab closes 22% of
						// the gap to tocolor, and repeated dabs compound.
						if(pixels[j].a != 0) getc[j] = Color.Lerp(getc[j], tocolor, 0.22f*pixels[j].a);
					}
					drawimg.SetPixels(afterx, afterz, 31, 31, getc, 0);
				}
			}
			else{
				
				if(zdis >= 0){					//出上
					for(int i=0; i<zdis; i++){
						int xcount = Mathf.RoundToInt(i*xdis/zdis);
						
						afterx = xconst+xcount;
						afterz = zconst+i;
						
						afterx = Mathf.Clamp(afterx, 0, drawimg.width-img.width+1);
						afterz = Mathf.Clamp(afterz, 0, drawimg.width-img.width+1);
						
						getc = drawimg.GetPixels(afterx, afterz, 31, 31, 0);
						for(int j=0; j<pixels.Length; j++){
							if(pixels[j].a != 0) getc[j] = Color.Lerp(getc[j], tocolor, 0.22f*pixels[j].a);
						}
						drawimg.SetPixels(afterx, afterz, 31, 31, getc, 0);
						
					}
					
				}
				else{							//出下
					
					
					for(int i=0; i<Mathf.Abs(zdis); i++){
						// With xdis zero or positive and zdis negative, the negated ratio is zero
						// or positive, so x moves right while z moves down.
						int xcount = -Mathf.RoundToInt(i*xdis/zdis);
						
						afterx = xconst+xcount;
						afterz = zconst-i;
						
						afterx = Mathf.Clamp(afterx, 0, drawimg.width-img.width+1);
						afterz = Mathf.Clamp(afterz, 0, drawimg.width-img.width+1);
						
						getc = drawimg.GetPixels(afterx, afterz, 31, 31, 0);
						for(int j=0; j<pixels.Length; j++){
							if(pixels[j].a != 0) getc[j] = Color.Lerp(getc[j], tocolor, 0.22f*pixels[j].a);
						}
						drawimg.SetPixels(afterx, afterz, 31, 31, getc, 0);
					}
				}
			}//else
		}
		else{				//出左
			if(Mathf.Abs(xdis) >= Mathf.Abs(zdis)){	//左大於上下
				
				// Flipped to positive so the loop and ratio match the rightward case while afterx
				// decreases.
				xdis = -xdis;
				
				for(int i=0; i<xdis; i++){
					int zcount = Mathf.RoundToInt(i*zdis/xdis);
					
					afterx = xconst-i;
					afterz = zconst+zcount;
					
					afterx = Mathf.Clamp(afterx, 0, drawimg.width-img.width+1);
					afterz = Mathf.Clamp(afterz, 0, drawimg.width-img.width+1);
					
					getc = drawimg.GetPixels(afterx, afterz, 31, 31, 0);
					for(int j=0; j<pixels.Length; j++){
						if(pixels[j].a != 0) getc[j] = Color.Lerp(getc[j], tocolor, 0.22f*pixels[j].a);
					}
					drawimg.SetPixels(afterx, afterz, 31, 31, getc, 0);
				}
			}
			else{//左小於上下
				if(zdis >= 0){					//出上
					for(int i=0; i<Mathf.Abs(zdis); i++){
						int xcount = Mathf.RoundToInt(i*xdis/zdis);
						
						afterx = xconst+xcount;
						afterz = zconst+i;
						
						afterx = Mathf.Clamp(afterx, 0, drawimg.width-img.width+1);
						afterz = Mathf.Clamp(afterz, 0, drawimg.width-img.width+1);
						
						getc = drawimg.GetPixels(afterx, afterz, 31, 31, 0);
						for(int j=0; j<pixels.Length; j++){
							if(pixels[j].a != 0) getc[j] = Color.Lerp(getc[j], tocolor, 0.22f*pixels[j].a);
						}
						drawimg.SetPixels(afterx, afterz, 31, 31, getc, 0);
					}
				}
				else{							//出下
					
					for(int i=0; i<Mathf.Abs(zdis); i++){
						// With both deltas negative the ratio is positive, so the negation moves x
						// left while z moves down.
						int xcount = -Mathf.RoundToInt(i*xdis/zdis);
						
						afterx = xconst+xcount;
						afterz = zconst-i;
						
						afterx = Mathf.Clamp(afterx, 0, drawimg.width-img.width+1);
						afterz = Mathf.Clamp(afterz, 0, drawimg.width-img.width+1);
						
						getc = drawimg.GetPixels(afterx, afterz, 31, 31, 0);
						for(int j=0; j<pixels.Length; j++){
							if(pixels[j].a != 0) getc[j] = Color.Lerp(getc[j], tocolor, 0.22f*pixels[j].a);
						}
						drawimg.SetPixels(afterx, afterz, 31, 31, getc, 0);
					}
					
				}
			}//Up&Down
		}//left
	
		
		
		
	}//Fnuc
	

}//Class
