/*
 * Paints onto the wall texture from an object that touches it, with the brush and canvas sizes
 * read from the assigned images rather than fixed. In camera state 4, each frame casts a 0.08-unit
 * ray from this object along world -Z to find the collider named wall. Its texture coordinate and
 * the previous one in pre are passed to DrawSet, which blends an (imgsize - 1)-square block along
 * the segment between them before Apply uploads drawimg. Start must run before the first draw so
 * that imgsize and drawsize match the textures.
 */
using UnityEngine;
 
public class PaintWallByB : MonoBehaviour {

	//画像（配列）
	public Texture2D img;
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
	//描く色
	Color tocolor;

    /// <summary>
    /// Current contact point as a texture coordinate; it keeps its last value while nothing is hit.
    /// </summary>
    Vector2 startto;

    /// <summary>
    /// Previous frame's contact point; it is zero only before the first contact.
    /// </summary>
    Vector2 pre;

	/// <summary>
	/// Object whose material color is copied into tocolor on every hit.
	/// </summary>
	public GameObject colorgm;
	
	public LayerMask _lm;
	/// <summary>
	/// Brush width in texels, used for both axes; it is 32 until Start reads img.width.
	/// </summary>
	int imgsize = 32;
	/// <summary>
	/// Width of drawimg in texels, also used to scale v; it is 512 until Start reads drawimg.width.
	/// </summary>
	int drawsize = 512;
	/// <summary>
	/// Reads the real sizes so that DrawSet's offsets, clamps and block size follow the assigned
	/// textures.
	/// </summary>
	void Start(){
		imgsize = img.width;
		drawsize = drawimg.width;
	}
	/// <summary>
	/// Builds the mask once, while pixels is null. Only the last pass counts, leaving an (imgsize -
	/// 1)-square block from img's corner; for imgsize 32 that is 31×31 = 961 colors, which matches
	/// DrawSet's block.
	/// </summary>
	void Delay(){
		if(pixels==null){
			for(int i=0;i<imgsize;i++){
				for(int j=0;j<imgsize;j++){
					pixels = img.GetPixels(0, 0, i, j);    			
				}
			}
		}
	}

	void Update(){  
	
		if(CameraOverView.cameraState == 4){

		// Returns early while the button is held and the mouse ray hits wall or wall02, so the
		// frame neither paints nor updates pre.
		if(Input.GetKey(KeyCode.Mouse0)
        &&Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit,100f)){if(hit.collider.name == "wall" || hit.collider.name == "wall02"){return;}}         

        // A ray 0.08 units long along world -Z from this object; painting happens only within that
        // distance.
        if(Physics.Raycast(transform.position, -Vector3.forward, out hit,0.08f)){

			tocolor = colorgm.renderer.material.color;

			if(hit.collider.name == "wall"){

			startto = hit.textureCoord;
			// On first contact pre equals startto, so the segment has zero length and nothing is
			// stamped until the next frame.
			if(pre == Vector2.zero){pre = startto;}
			DrawSet(startto, pre);	       
            drawimg.Apply();
			}	
		}
		// After contact ends, startto keeps the last point, so the next contact draws a stroke
		// joined to it.
		pre = startto;
		}
	}
	

   
/// <summary>
/// Steps from startto toward pre along the longer axis, offsetting the other axis by a truncated
/// integer share, and blends the brush block at each step.
/// </summary>
void DrawSet(Vector2 startto, Vector2 pre){
      
	Delay();
          	//図形を書いていくにあたり、前回の場所と今回の場所を使用し、図形に隙間が出来ないよう書いていく
            startto.x = Mathf.Clamp(startto.x, 0, 1);
            // u is clamped to [0,1] and scaled by drawsize; v is scaled without a clamp. For
            // example, u = 0.25 with drawsize 512 gives texel 128.
            startto.x = Mathf.RoundToInt(startto.x * drawsize);           

            startto.y = Mathf.RoundToInt(startto.y * drawsize);
			
            pre.x = Mathf.Clamp(pre.x, 0, 1);
            pre.x = Mathf.RoundToInt(pre.x * drawsize);            

            pre.y = Mathf.RoundToInt(pre.y * drawsize);
            
            // Half the brush width centres the block; imgsize 32 shifts it by 16.
            int _x = (int)startto.x - imgsize/2;
            int _y = (int)startto.y - imgsize/2;
        
            int drawct, wid;
            
            // Signed x and y distances from startto to pre; their signs and relative size pick one
            // of six branches.
            drawct = (int)(pre.x - startto.x);
            wid = (int)(pre.y - startto.y);
            
			if (drawct >= 0) {
                if (drawct >= Mathf.Abs(wid)) {
                    // Example: startto texel (100,200) and pre (106,202) give drawct 6 and wid 2,
                    // so j*2/6 yields y offsets 0,0,0,1,1,1. With imgsize 32, kx runs 84 to 89 and
                    // ky is 184 or 185.
                    for (int j = 0; j < drawct; j++) {
                        int kp = Mathf.RoundToInt(j * wid / drawct);
                        int kx = _x + j;
                        int ky = _y + kp;
                        // With drawsize 512 and imgsize 32 the limit is 481, and a 31-texel block
                        // from there ends at 512.
                        kx = Mathf.Clamp(kx, 0, drawsize - imgsize + 1);
                        ky = Mathf.Clamp(ky, 0, drawsize - imgsize + 1);
                        // The block is imgsize - 1 on each side, one less than the brush image, so
                        // its length matches the mask.
                        getc = drawimg.GetPixels(kx, ky, imgsize-1, imgsize-1, 0);
              
                        for (int i = 0; i < pixels.Length; i++) {
                            if (pixels[i].a != 0) {
                                // Moves each brushed texel 22% of the way toward tocolor, scaled
                                // by mask alpha; transparent texels are left unchanged.
                                getc[i] = Color.Lerp(getc[i], tocolor, 0.22f * pixels[i].a);
                            }
                        }
                        // Written back in the same layout it was read in, so index i refers to the
                        // same texel.
                        drawimg.SetPixels(kx, ky, imgsize-1, imgsize-1, getc, 0);
                    }
                }
                else if (wid >= 0) {
                    // Mostly upward with pre to the right: y advances by j and x by j*drawct/wid.
                    for (int j = 0; j < wid; j++) {
                        int xwi = Mathf.RoundToInt(j * drawct / wid);
                        int kx = _x + xwi;
                        int ky = _y + j;
                        kx = Mathf.Clamp(kx, 0, drawsize - imgsize + 1);
                        ky = Mathf.Clamp(ky, 0, drawsize - imgsize + 1);
                        getc = drawimg.GetPixels(kx, ky, imgsize-1, imgsize-1, 0);
              
                        for (int i = 0; i < pixels.Length; i++) {
                            if (pixels[i].a != 0) {
                                getc[i] = Color.Lerp(getc[i], tocolor, 0.22f * pixels[i].a);
                            }
                        }
                        drawimg.SetPixels(kx, ky, imgsize-1, imgsize-1, getc, 0);
                    }
                }
                else {
                    // Mostly downward with pre to the right: the negated quotient is zero or
                    // positive, so x moves right as y falls.
                    for (int j = 0; j < Mathf.Abs(wid); j++) {
                        int minusdrawct = -Mathf.RoundToInt(j * drawct / wid);
                        int kx = _x + minusdrawct;
                        int ky = _y - j;
                        kx = Mathf.Clamp(kx, 0, drawsize - imgsize + 1);
                        ky = Mathf.Clamp(ky, 0, drawsize - imgsize + 1);
                        getc = drawimg.GetPixels(kx, ky, imgsize-1, imgsize-1, 0);
                        for (int i = 0; i < pixels.Length; i++) {
                            if (pixels[i].a != 0) {
                                getc[i] = Color.Lerp(getc[i], tocolor, 0.22f * pixels[i].a);
                            }
                        }
                        drawimg.SetPixels(kx, ky, imgsize-1, imgsize-1, getc, 0);
                    }
                }
            }
            else {

                if (Mathf.Abs(drawct) >= Mathf.Abs(wid)) {
                    // Negated into a positive step count, so x falls by j while y follows
                    // j*wid/drawct.
                    drawct = -drawct;
                    for (int j = 0; j < drawct; j++) {
                        int xwid = Mathf.RoundToInt(j * wid / drawct);
                        int kx = _x - j;
                        int ky = _y + xwid;
                        kx = Mathf.Clamp(kx, 0, drawsize - imgsize + 1);
                        ky = Mathf.Clamp(ky, 0, drawsize - imgsize + 1);
                        getc = drawimg.GetPixels(kx, ky, imgsize-1, imgsize-1, 0);
              
                        for (int i = 0; i < pixels.Length; i++) {
                            if (pixels[i].a != 0) {
                                getc[i] = Color.Lerp(getc[i], tocolor, 0.22f * pixels[i].a);
                            }
                        }
                        drawimg.SetPixels(kx, ky, imgsize-1, imgsize-1, getc, 0);
                    }
                }
                else if (wid >= 0) {
                    // pre is to the left and above, with y dominant: the negative quotient moves x
                    // left.
                    for (int j = 0; j < Mathf.Abs(wid); j++) {
                        int drawct1 = Mathf.RoundToInt(j * drawct / wid);
                        int kx = _x + drawct1;
                        int ky = _y + j;
                        kx = Mathf.Clamp(kx, 0, drawsize - imgsize + 1);
                        ky = Mathf.Clamp(ky, 0, drawsize - imgsize + 1);
                        getc = drawimg.GetPixels(kx, ky, imgsize-1, imgsize-1, 0);
              
                        for (int i = 0; i < pixels.Length; i++) {
                            if (pixels[i].a != 0) {
                                getc[i] = Color.Lerp(getc[i], tocolor, 0.22f * pixels[i].a);
                            }
                        }
                        drawimg.SetPixels(kx, ky, imgsize-1, imgsize-1, getc, 0);
                    }
                }
                else {
                    // Both distances are negative and y is dominant: y falls, and the negated
                    // positive quotient moves x left.
                    for (int j = 0; j < Mathf.Abs(wid); j++) {
                        int minusdrawct = -Mathf.RoundToInt(j * drawct / wid);
                        int kx = _x + minusdrawct;
                        int ky = _y - j;
                        kx = Mathf.Clamp(kx, 0, drawsize - imgsize + 1);
                        ky = Mathf.Clamp(ky, 0, drawsize - imgsize + 1);
                        getc = drawimg.GetPixels(kx, ky, imgsize-1, imgsize-1, 0);
                        for (int i = 0; i < pixels.Length; i++) {
                            if (pixels[i].a != 0) {
                                getc[i] = Color.Lerp(getc[i], tocolor, 0.22f * pixels[i].a);
                            }
                        }
                        drawimg.SetPixels(kx, ky, imgsize-1, imgsize-1, getc, 0);
                    }
                }
            }
        }
}
