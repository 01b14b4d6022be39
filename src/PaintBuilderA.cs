/*
 * Paints strokes onto the drawimg texture of the object whose collider is named LittleBuilderA,
 * while the camera state is 4 and the left mouse button is held. Each frame, Update raycasts from
 * the pointer and takes the hit's texture coordinate. It passes that coordinate, with the previous
 * frame's coordinate, to DrawSet. DrawSet stamps the img brush mask along the line between the two
 * points, and Update then calls Apply. The colour is read from colorgm's material on press, and
 * releasing the button clears both coordinates so the next press starts a fresh stroke.
 */
using UnityEngine;

public class PaintBuilderA : MonoBehaviour {
	
	public Texture2D img;
	public Texture2D drawimg;
	/// <summary>
	/// Brush mask read from img on first use; each texel's alpha weights how far that texel is
	/// pushed toward the stroke colour.
	/// </summary>
	private Color[] pixels;
	private RaycastHit hit;
	private Vector2 hituv;
	private Color[] getc;
	
	private Vector2 startto; //目前draw點
	/// <summary>
	/// UV of the previous frame's hit; Vector2.zero marks the start of a stroke.
	/// </summary>
	private Vector2 pre;
	
	private Color tocolor = Color.white;
	public GameObject colorgm;
	
	public LayerMask _lm;
	
	//inite
	void Delay () {
		
		// Only the last pass of the nested loops survives, with x = img.width-1 and y =
		// img.height-1; for a 32x32 brush that is a 31x31 block, the same size as the regions
		// DrawSet reads and writes.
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
				// The colour is sampled only on press, so a colour change during a stroke takes
				// effect at the next press.
				tocolor = colorgm.renderer.material.color;
			}//down
			
			if(Input.GetKeyUp("mouse 0")){
				startto = Vector2.zero;
				pre = Vector2.zero;
			}//up
			
			
			if(Input.GetKey("mouse 0") && 
			   Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100.0f, _lm.value) && 
			   hit.collider.name == "LittleBuilderA") {
					
					startto = hit.textureCoord;
					
					// The first hit of a stroke puts pre one texel to the side, so one dab is
					// stamped at the hit point before the pointer moves.
					if(pre == Vector2.zero) pre = startto + new Vector2(1f / drawimg.width, 0);
					DrawSet(startto, pre);
					
					
					// Uploads all of this frame's dabs in one call, after DrawSet has written
					// them.
					drawimg.Apply();
					
			}//if	
			
			// Runs every frame in state 4, hit or not, so the next frame measures from here; a
			// pointer held still gives a zero delta, and DrawSet then stamps nothing.
			pre = startto;
		}//if
	}//Update
	
	
	
	
	void DrawSet (Vector2 startto, Vector2 pre) {
		Delay();
		
		startto.x = Mathf.Clamp(startto.x, 0.0f, 1.0f);
		// Turns UV into texel indices; on a 512-wide texture, u = 0.5 becomes texel 256.
		startto.x = Mathf.RoundToInt(startto.x*drawimg.width);
		startto.y = Mathf.RoundToInt(startto.y*drawimg.width);
		
		pre.x = Mathf.Clamp(pre.x, 0.0f, 1.0f);
		pre.x = Mathf.RoundToInt(pre.x*drawimg.width);
		pre.y = Mathf.RoundToInt(pre.y*drawimg.width);
		
		int afterx;
		int afterz;
		
		// Shifts the origin so the 31x31 stamp is centred on the hit texel.
		int xconst = (int)startto.x - 16;
		int zconst = (int)startto.y - 16;
		
		// Delta from the current hit toward the previous one; the branches below step one texel at
		// a time along whichever axis has the larger magnitude, starting at the current hit and
		// stopping one short of pre.
		int xdis = (int)(pre.x - startto.x);
		int zdis = (int)(pre.y - startto.y);
		
		
		
		if(xdis >= 0){		//出右
			
			if(xdis >= Mathf.Abs(zdis)){	//右大於上下
				for(int i=0; i<xdis; i++){
					// Integer division truncates before rounding: with xdis = 4 and zdis = 2 the
					// steps give zcount 0, 0, 1, 1.
					int zcount = Mathf.RoundToInt(i*zdis/xdis);
					
					afterx = xconst+i;
					afterz = zconst+zcount;
					
					// The upper bound keeps the 31-texel block inside the texture: for width 512
					// and a 32 brush it is 481, and 481 + 31 = 512.
					afterx = Mathf.Clamp(afterx, 0, drawimg.width-img.width+1);
					afterz = Mathf.Clamp(afterz, 0, drawimg.width-img.width+1);
					
					getc = drawimg.GetPixels(afterx, afterz, 31, 31, 0);
					for(int j=0; j<pixels.Length; j++){
						// Texels with zero mask alpha are untouched; others move 22% toward
						// tocolor per dab at full alpha, so overlapping dabs build up: white on
						// black gives 0.22, then 0.39.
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
						// xdis is zero or positive and zdis negative here, so the ratio is zero or
						// negative and the negation steps x rightward as z steps down.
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
				
				// Made positive so the loop count and ratio work as in the rightward case while
				// afterx steps left.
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
						// Both deltas are negative here, so the ratio is positive and the negation
						// steps x leftward as z steps down.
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
