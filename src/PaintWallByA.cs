/*
 * Paints onto the wall texture from a moving object rather than the mouse. In camera state 4, each
 * frame casts a ray 0.04 units long from this object along world -Z, and where it meets the
 * collider named wall, the hit texture coordinate is stamped into drawimg. The previous contact
 * point in pre and the current one go to DrawSet, which steps between them blending a 15×15 brush
 * block, and Apply then uploads the texture. The whole frame is skipped while the mouse is held
 * over wall or wall02.
 */
using UnityEngine;
 
public class PaintWallByA : MonoBehaviour {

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
    /// Previous frame's contact point; it is zero before the first contact, and nothing in this
    /// class clears it afterwards.
    /// </summary>
    Vector2 pre;

	/// <summary>
	/// Object whose material color is copied into tocolor on every frame the short ray hits
	/// something.
	/// </summary>
	public GameObject colorgm;

	public LayerMask _lm;


	/// <summary>
	/// Builds the brush mask once, while pixels is null. Only the last loop pass counts, leaving
	/// the (img.width - 1) by (img.height - 1) block at img's lower-left corner; for a 16-pixel
	/// image that is 15×15 = 225 colors, the size DrawSet blends.
	/// </summary>
	void Delay(){
		if(pixels==null){
			for(int i=0;i<img.width;i++){
				for(int j=0;j<img.height;j++){
					pixels = img.GetPixels(0, 0, i, j);    			
				}
			}
		}
	}

	void Update(){  
	
		// Nothing below runs outside camera state 4.
		if(CameraOverView.cameraState == 4){

		// While the button is held and the mouse ray, within 100 units, hits wall or wall02, the
		// method returns at once, skipping this frame's painting and the pre update.
		if(Input.GetKey(KeyCode.Mouse0)
        &&Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit,100f)){if(hit.collider.name == "wall" || hit.collider.name == "wall02"){return;}}     

        // Casts only 0.04 units from this object's position along world -Z, so painting happens
        // only when a surface is that close.
        if(Physics.Raycast(transform.position, -Vector3.forward, out hit,0.04f)){   
			
			// The color is copied on any hit, even on colliders that are not painted.
			tocolor = colorgm.renderer.material.color;

			if(hit.collider.name == "wall"){			

			startto = hit.textureCoord;
			// On first contact pre becomes equal to startto, so DrawSet receives a zero-length
			// segment and stamps nothing; painting starts on the next frame once the object moves.
			if(pre == Vector2.zero){pre = startto;}
			DrawSet(startto, pre);	       
            drawimg.Apply();
			}
		}
		// Runs on every state-4 frame that did not return early. After the object leaves the wall,
		// startto keeps the last contact, so the next contact is joined to it by a stroke.
		pre = startto;
		}
	}
	

   
/// <summary>
/// Both UVs become texels (only x is clamped, and y is also scaled by drawimg.width). drawct and
/// wid give the signed distance from startto to pre, and one of six branches walks the longer axis,
/// offsetting the other by a truncated integer quotient.
/// </summary>
void DrawSet(Vector2 startto, Vector2 pre){
      
	Delay();
          	
            startto.x = Mathf.Clamp(startto.x, 0, 1);
            startto.x = Mathf.RoundToInt(startto.x * drawimg.width);           

            startto.y = Mathf.RoundToInt(startto.y * drawimg.width);
			
            pre.x = Mathf.Clamp(pre.x, 0, 1);
            pre.x = Mathf.RoundToInt(pre.x * drawimg.width);            

            pre.y = Mathf.RoundToInt(pre.y * drawimg.width);
            
            // An offset of 8 roughly centres the 15-texel block on the contact texel.
            int _x = (int)startto.x - 8;
            int _y = (int)startto.y - 8;
        
            int drawct, wid;
            
            drawct = (int)(pre.x - startto.x);
            wid = (int)(pre.y - startto.y);
            
			if (drawct >= 0) {
                // Mostly horizontal toward the right. For example, drawct = 4 and wid = -2 give y
                // offsets j*(-2)/4 = 0, 0, -1, -1, since the integer division truncates toward
                // zero.
                if (drawct >= Mathf.Abs(wid)) {
                    for (int j = 0; j < drawct; j++) {
                        int kp = Mathf.RoundToInt(j * wid / drawct);
                        int kx = _x + j;
                        int ky = _y + kp;
                        // With a 16-wide img on a 512 texture the limit is 497, and 497 + 15 =
                        // 512, so the block ends exactly at the edge.
                        kx = Mathf.Clamp(kx, 0, drawimg.width - img.width + 1);
                        ky = Mathf.Clamp(ky, 0, drawimg.width - img.width + 1);
                        getc = drawimg.GetPixels(kx, ky, 15, 15, 0);
              
                        for (int i = 0; i < pixels.Length; i++) {
                            if (pixels[i].a != 0) {
                                // Blends 22% of the way toward tocolor, weighted by brush alpha;
                                // fully transparent brush texels are skipped.
                                getc[i] = Color.Lerp(getc[i], tocolor, 0.22f * pixels[i].a);
                            }
                        }
                        drawimg.SetPixels(kx, ky, 15, 15, getc, 0);
                    }
                }
                else if (wid >= 0) {
                    // Mostly upward with pre to the right: y advances by j and x by the truncated
                    // share j*drawct/wid.
                    for (int j = 0; j < wid; j++) {
                        int xwi = Mathf.RoundToInt(j * drawct / wid);
                        int kx = _x + xwi;
                        int ky = _y + j;
                        kx = Mathf.Clamp(kx, 0, drawimg.width - img.width + 1);
                        ky = Mathf.Clamp(ky, 0, drawimg.width - img.width + 1);
                        getc = drawimg.GetPixels(kx, ky, 15, 15, 0);
              
                        for (int i = 0; i < pixels.Length; i++) {
                            if (pixels[i].a != 0) {
                                getc[i] = Color.Lerp(getc[i], tocolor, 0.22f * pixels[i].a);
                            }
                        }
                        drawimg.SetPixels(kx, ky, 15, 15, getc, 0);
                    }
                }
                else {
                    // Mostly downward: wid is negative, so the negated quotient moves x right as y
                    // falls.
                    for (int j = 0; j < Mathf.Abs(wid); j++) {
                        int minusdrawct = -Mathf.RoundToInt(j * drawct / wid);
                        int kx = _x + minusdrawct;
                        int ky = _y - j;
                        kx = Mathf.Clamp(kx, 0, drawimg.width - img.width + 1);
                        ky = Mathf.Clamp(ky, 0, drawimg.width - img.width + 1);
                        getc = drawimg.GetPixels(kx, ky, 15, 15, 0);
                        for (int i = 0; i < pixels.Length; i++) {
                            if (pixels[i].a != 0) {
                                getc[i] = Color.Lerp(getc[i], tocolor, 0.22f * pixels[i].a);
                            }
                        }
                        drawimg.SetPixels(kx, ky, 15, 15, getc, 0);
                    }
                }
            }
            else {

                // pre is to the left and x is the longer axis; drawct is negated to serve as a
                // positive step count.
                if (Mathf.Abs(drawct) >= Mathf.Abs(wid)) {
                    drawct = -drawct;
                    for (int j = 0; j < drawct; j++) {
                        int xwid = Mathf.RoundToInt(j * wid / drawct);
                        int kx = _x - j;
                        int ky = _y + xwid;
                        kx = Mathf.Clamp(kx, 0, drawimg.width - img.width + 1);
                        ky = Mathf.Clamp(ky, 0, drawimg.width - img.width + 1);
                        getc = drawimg.GetPixels(kx, ky, 15, 15, 0);
              
                        for (int i = 0; i < pixels.Length; i++) {
                            if (pixels[i].a != 0) {
                                getc[i] = Color.Lerp(getc[i], tocolor, 0.22f * pixels[i].a);
                            }
                        }
                        drawimg.SetPixels(kx, ky, 15, 15, getc, 0);
                    }
                }
                else if (wid >= 0) {
                    // pre is to the left and above, with y dominant: the negative quotient shifts
                    // x left as y rises.
                    for (int j = 0; j < Mathf.Abs(wid); j++) {
                        int drawct1 = Mathf.RoundToInt(j * drawct / wid);
                        int kx = _x + drawct1;
                        int ky = _y + j;
                        kx = Mathf.Clamp(kx, 0, drawimg.width - img.width + 1);
                        ky = Mathf.Clamp(ky, 0, drawimg.width - img.width + 1);
                        getc = drawimg.GetPixels(kx, ky, 15, 15, 0);
              
                        for (int i = 0; i < pixels.Length; i++) {
                            if (pixels[i].a != 0) {
                                getc[i] = Color.Lerp(getc[i], tocolor, 0.22f * pixels[i].a);
                            }
                        }
                        drawimg.SetPixels(kx, ky, 15, 15, getc, 0);
                    }
                }
                else {
                    // Both distances are negative and y is dominant: y falls, and the negated
                    // positive quotient moves x left.
                    for (int j = 0; j < Mathf.Abs(wid); j++) {
                        int minusdrawct = -Mathf.RoundToInt(j * drawct / wid);
                        int kx = _x + minusdrawct;
                        int ky = _y - j;
                        kx = Mathf.Clamp(kx, 0, drawimg.width - img.width + 1);
                        ky = Mathf.Clamp(ky, 0, drawimg.width - img.width + 1);
                        getc = drawimg.GetPixels(kx, ky, 15, 15, 0);
                        for (int i = 0; i < pixels.Length; i++) {
                            if (pixels[i].a != 0) {
                                getc[i] = Color.Lerp(getc[i], tocolor, 0.22f * pixels[i].a);
                            }
                        }
                        drawimg.SetPixels(kx, ky, 15, 15, getc, 0);
                    }
                }
            }
        }
}
