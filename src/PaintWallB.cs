/*
 * Paints a brush onto a wall texture while the left mouse button is held in camera state 4, at the
 * texture coordinate where a screen ray meets the collider named wall02. Update keeps the previous
 * hit point in pre and passes it with the current one to DrawSet. DrawSet walks the segment
 * between the two points texel by texel and blends the brush mask into drawimg at each step, after
 * which Update uploads the texture with Apply. The mask in pixels is filled lazily by Delay on the
 * first draw, or replaced by ChangeBrush.
 */
using UnityEngine;
 
public class PaintWallB : MonoBehaviour {

	//画像（配列）
	public Texture2D[] img;

	//描く範囲の画像
	public Texture2D drawimg;	

	//画像のピクセル情報
	Color[] pixels;	
	//ヒット位置の情報
	RaycastHit hit;
	//ヒット位置のUVを返す
	Vector2 hituv;
	//描く範囲の、該当位置のピクセル情報を代入
	Color[] getc;

 	/// <summary>
 	/// Current hit point as a texture coordinate; it is cleared to zero when the button is
 	/// released.
 	/// </summary>
 	Vector2 startto;

    /// <summary>
    /// Hit point of the previous frame; a zero value marks the start of a new stroke.
    /// </summary>
    Vector2 pre;

	/// <summary>
	/// Object whose material color becomes the paint color when the button is pressed.
	/// </summary>
	public GameObject colorgm;
	/// <summary>
	/// Layer mask for the screen ray, so only colliders on these layers can be painted.
	/// </summary>
	public LayerMask _lm;

	/// <summary>
	/// Paint color; it stays white until the first press copies colorgm's color.
	/// </summary>
	Color tocolor = Color.white;

	/// <summary>
	/// Fills the brush mask once, only while pixels is still null. Only the last loop pass counts,
	/// so pixels ends as the (img[0].width - 1) by (img[0].height - 1) block at img[1]'s lower-left
	/// corner. For a 32-pixel brush that is 31×31 = 961 colors, the size of the block DrawSet reads
	/// and writes.
	/// </summary>
	void Delay(){
		if(pixels==null){
			for(int i=0;i<img[0].width;i++){
				for(int j=0;j<img[0].height;j++){
					pixels = img[1].GetPixels(0, 0, i, j);    			
				}
			}
		}
	}

	void Update(){  
	
		// All input handling runs only in camera state 4; outside it pre and startto keep their
		// values.
		if(CameraOverView.cameraState == 4){	
		// The color is sampled once per press, so changing colorgm in mid-stroke leaves the
		// current stroke's color unchanged.
		if(Input.GetKeyDown("mouse 0")){tocolor = colorgm.renderer.material.color;}

		// Releasing the button clears both points, so the next press starts a new stroke instead
		// of joining the old one.
		if(Input.GetKeyUp("mouse 0")){
			startto = Vector2.zero;
			pre = Vector2.zero;
		}


		// Paints only while the button is held and the ray, within 100 units and on _lm, hits
		// wall02; otherwise startto keeps its last value.
		if (Input.GetKey("mouse 0")
        &&Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit,100f, _lm.value)
		&&hit.collider.name == "wall02") {          

			startto = hit.textureCoord;
			
			// A zero pre marks the stroke start. Putting pre one texel to the side gives a
			// one-texel segment, so the first dab is stamped at the hit point.
			if(pre == Vector2.zero){pre = startto + new Vector2(1f / drawimg.width, 0);}

			// SetPixels inside DrawSet changes only the CPU copy of the texture; Apply uploads it
			// so the change becomes visible.
			DrawSet(startto, pre);
            drawimg.Apply();       
		}
		// Runs every frame in state 4, so the next frame's segment starts here. If the mouse holds
		// still, startto equals pre, the segment has zero length and no further paint is added.
		pre = startto;
		}
	}


  
/// <summary>
/// Converts both UVs to texels, then steps one texel at a time along the longer axis, from startto
/// up to one step before pre. The other axis is offset by its proportional share, and each step
/// blends the 31×31 brush block in place.
/// </summary>
void DrawSet(Vector2 startto, Vector2 pre){
      
	// Ensures the brush mask exists before it is indexed below.
	Delay();
          	//図形を書いていくにあたり、前回の場所と今回の場所を使用し、図形に隙間が出来ないよう書いていく
            startto.x = Mathf.Clamp(startto.x, 0, 1);
            // Only x is clamped to [0,1], but both axes are scaled by drawimg.width; for example,
            // u = 0.5 on a 512-wide texture gives texel 256.
            startto.x = Mathf.RoundToInt(startto.x * drawimg.width);           

            startto.y = Mathf.RoundToInt(startto.y * drawimg.width);
			
            pre.x = Mathf.Clamp(pre.x, 0, 1);
            pre.x = Mathf.RoundToInt(pre.x * drawimg.width);            

            pre.y = Mathf.RoundToInt(pre.y * drawimg.width);
            
            // An offset of 16 puts the 31×31 block roughly centred on the hit texel.
            int _x = (int)startto.x - 16;
            int _y = (int)startto.y - 16;
        
            int drawct, wid;
            
            // drawct and wid are the signed x and y distances from startto to pre. Their signs,
            // and which one is larger, select one of six branches.
            drawct = (int)(pre.x - startto.x);
            wid = (int)(pre.y - startto.y);
            if (drawct >= 0) {
                if (drawct >= Mathf.Abs(wid)) {
                    // Mostly horizontal with pre to the right: x advances by j and y by
                    // j*wid/drawct. The division is done on integers and truncated before
                    // RoundToInt, so drawct = 10 and wid = 3 give y offsets 0,0,0,0,1,1,1,2,2,2.
                    // When both distances are 0, the loop does not run.
                    for (int j = 0; j < drawct; j++) {
                        int kp = Mathf.RoundToInt(j * wid / drawct);
                        int kx = _x + j;
                        int ky = _y + kp;

                        // The upper limit keeps the 31-texel block inside the texture: with 512
                        // and 32 the limit is 481, and 481 + 31 = 512.
                        kx = Mathf.Clamp(kx, 0, drawimg.width - img[0].width + 1);
                        ky = Mathf.Clamp(ky, 0, drawimg.width - img[0].width + 1);

                        // Reads the texels already under the stamp, so the brush blends over them
                        // rather than replacing them.
                        getc = drawimg.GetPixels(kx, ky, 31, 31, 0);
              
                        for (int i = 0; i < pixels.Length; i++) {
                            // Transparent mask texels leave the wall unchanged. Other texels move
                            // 22% of the way toward tocolor, scaled by mask alpha, so overlapping
                            // steps build up color gradually.
                            if (pixels[i].a != 0) {
                                getc[i] = Color.Lerp(getc[i], tocolor, 0.22f * pixels[i].a);
                            }
                        }
                        // Writes the block back in the same 31×31 layout it was read in, so index
                        // i refers to the same texel.
                        drawimg.SetPixels(kx, ky, 31, 31, getc, 0);
                    }
                }
                else if (wid >= 0) {
                    // Mostly upward with pre to the right: y advances by j and x by j*drawct/wid.
                    for (int j = 0; j < wid; j++) {
                        int xwi = Mathf.RoundToInt(j * drawct / wid);
                        int kx = _x + xwi;
                        int ky = _y + j;

                        kx = Mathf.Clamp(kx, 0, drawimg.width - img[0].width + 1);
                        ky = Mathf.Clamp(ky, 0, drawimg.width - img[0].width + 1);

                        getc = drawimg.GetPixels(kx, ky, 31, 31, 0);
              
                        for (int i = 0; i < pixels.Length; i++) {
                            if (pixels[i].a != 0) {
                                getc[i] = Color.Lerp(getc[i], tocolor, 0.22f * pixels[i].a);
                            }
                        }
                        drawimg.SetPixels(kx, ky, 31, 31, getc, 0);
                    }
                }
                else {
                    // Mostly downward with pre to the right: wid is negative, so the quotient is
                    // zero or negative, and negating it moves x rightward as y falls.
                    for (int j = 0; j < Mathf.Abs(wid); j++) {
                        int minusdrawct = -Mathf.RoundToInt(j * drawct / wid);
                        int kx = _x + minusdrawct;
                        int ky = _y - j;

                        kx = Mathf.Clamp(kx, 0, drawimg.width - img[0].width + 1);
                        ky = Mathf.Clamp(ky, 0, drawimg.width - img[0].width + 1);

                        getc = drawimg.GetPixels(kx, ky, 31, 31, 0);
                        for (int i = 0; i < pixels.Length; i++) {
                            if (pixels[i].a != 0) {
                                getc[i] = Color.Lerp(getc[i], tocolor, 0.22f * pixels[i].a);
                            }
                        }
                        drawimg.SetPixels(kx, ky, 31, 31, getc, 0);
                    }
                }
            }
            else {

                // pre lies to the left, and the x distance is at least the y distance.
                if (Mathf.Abs(drawct) >= Mathf.Abs(wid)) {
                    // Negating drawct makes it a positive step count; x then falls by j while y
                    // follows j*wid/drawct.
                    drawct = -drawct;
                    for (int j = 0; j < drawct; j++) {
                        int xwid = Mathf.RoundToInt(j * wid / drawct);
                        int kx = _x - j;
                        int ky = _y + xwid;
                        kx = Mathf.Clamp(kx, 0, drawimg.width - img[0].width + 1);
                        ky = Mathf.Clamp(ky, 0, drawimg.width - img[0].width + 1);
                        getc = drawimg.GetPixels(kx, ky, 31, 31, 0);
              
                        for (int i = 0; i < pixels.Length; i++) {
                            if (pixels[i].a != 0) {
                                getc[i] = Color.Lerp(getc[i], tocolor, 0.22f * pixels[i].a);
                            }
                        }
                        drawimg.SetPixels(kx, ky, 31, 31, getc, 0);
                    }
                }
                else if (wid >= 0) {
                    // Mostly upward with pre to the left: j*drawct/wid is zero or negative, so x
                    // moves left as y rises.
                    for (int j = 0; j < Mathf.Abs(wid); j++) {
                        int drawct1 = Mathf.RoundToInt(j * drawct / wid);
                        int kx = _x + drawct1;
                        int ky = _y + j;
                        kx = Mathf.Clamp(kx, 0, drawimg.width - img[0].width + 1);
                        ky = Mathf.Clamp(ky, 0, drawimg.width - img[0].width + 1);
                        getc = drawimg.GetPixels(kx, ky, 31, 31, 0);
              
                        for (int i = 0; i < pixels.Length; i++) {
                            if (pixels[i].a != 0) {
                                getc[i] = Color.Lerp(getc[i], tocolor, 0.22f * pixels[i].a);
                            }
                        }
                        drawimg.SetPixels(kx, ky, 31, 31, getc, 0);
                    }
                }
                else {
                    // Mostly downward with pre to the left: both distances are negative, so the
                    // quotient is positive and its negation moves x left as y falls.
                    for (int j = 0; j < Mathf.Abs(wid); j++) {
                        int minusdrawct = -Mathf.RoundToInt(j * drawct / wid);

                        int kx = _x + minusdrawct;
                        int ky = _y - j;
                        kx = Mathf.Clamp(kx, 0, drawimg.width - img[0].width + 1);
                        ky = Mathf.Clamp(ky, 0, drawimg.width - img[0].width + 1);
                        getc = drawimg.GetPixels(kx, ky, 31, 31, 0);
                        for (int i = 0; i < pixels.Length; i++) {
                            if (pixels[i].a != 0) {
                                getc[i] = Color.Lerp(getc[i], tocolor, 0.22f * pixels[i].a);
                            }
                        }
                        drawimg.SetPixels(kx, ky, 31, 31, getc, 0);
                    }
                }
            }
        }





	/// <summary>
	/// Selects img[0], img[1] or img[2] as the mask for num 1, 2 or 3; any other num keeps the
	/// current mask. The block size always comes from img[0]'s dimensions, and as in Delay, only
	/// the last loop pass counts. Delay fills only a null mask, so a brush set here stays in use
	/// for later draws.
	/// </summary>
	void ChangeBrush(int num){
		switch (num) {
		case 1:
		for(int i=0;i<img[0].width;i++){
			for(int j=0;j<img[0].height;j++){
				pixels = img[0].GetPixels(0, 0, i, j);    			
			}    			
		}		
		break;

		case 2:
			for(int i=0;i<img[0].width;i++){
				for(int j=0;j<img[0].height;j++){
					pixels = img[1].GetPixels(0, 0, i, j);    			
				}    			
			}
			break;

		case 3:
			for(int i=0;i<img[0].width;i++){
				for(int j=0;j<img[0].height;j++){
					pixels = img[2].GetPixels(0, 0, i, j);    			
				}    			
			}
			break;
		}    	
	}
}
