using UnityEngine;

public class PaintWallA : MonoBehaviour {

	public Texture2D[] img;
	public Texture2D drawimg;
	
	private int imgsize = 32;
	private int drawsize = 512;
	
	private Color[] pixels;
	private RaycastHit hit;
	private Vector2 hituv;
	private Color[] getc;
	
	private Vector2 startto; //目前draw點
	private Vector2 pre;
	
	private Color tocolor = Color.white;
	public GameObject colorgm;
	
	public LayerMask _lm;
	
	public GameObject paintbyb;
	
	private bool isipad2;
	
	void Awake(){
		#if UNITY_IPAD && !UNITY_EDITOR
		if (iPhoneSettings.generation == iPhoneGeneration.iPad2Gen) {
			paintbyb.SetActive(true);
			
    		isipad2 = true;
		}
		#endif
	}
	
	void Start () {
		imgsize = img[0].width;
		drawsize = drawimg.width;
	}
	
	
	//inite
	void Delay () {
		
		if(pixels == null){
			for(int x=0; x<imgsize; x++){
				for(int y=0; y<imgsize; y++){
					pixels = img[1].GetPixels(0, 0, x, y);
				}
			}
		}//if
	}//Func

	void Update () {
		
		if(CameraOverView.cameraState == 4){
		
			if (Input.GetKeyDown("mouse 0")) {
				tocolor = colorgm.renderer.material.color;
			}//down
			
			if(Input.GetKeyUp("mouse 0")){
				startto = Vector2.zero;
				pre = Vector2.zero;
				
				if(isipad2){
					paintbyb.SetActive(true);
				}
				
			}//up
			
			
			if(Input.GetKey("mouse 0") && 
			   Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100.0f, _lm.value) && 
			   hit.collider.name == "wall") {
				
					if(isipad2){
						paintbyb.SetActive(false);
					}
					
					startto = hit.textureCoord;
					
					// One texel to the side, so the stroke's first hit stamps a dab.
					if(pre == Vector2.zero) pre = startto + new Vector2(1f / drawsize, 0);
					DrawSet(startto, pre);
					
					
					drawimg.Apply();
					
			}//if	
			
			pre = startto;
		}//if
	}//Update
	
	
	
	
	void DrawSet (Vector2 startto, Vector2 pre) {
		Delay();
		
		startto.x = Mathf.Clamp(startto.x, 0.0f, 1.0f);
		startto.x = Mathf.RoundToInt(startto.x*drawsize);
		startto.y = Mathf.RoundToInt(startto.y*drawsize);
		
		pre.x = Mathf.Clamp(pre.x, 0.0f, 1.0f);
		pre.x = Mathf.RoundToInt(pre.x*drawsize);
		pre.y = Mathf.RoundToInt(pre.y*drawsize);
		
		int afterx;
		int afterz;
		
		int xconst = (int)startto.x - imgsize/2;
		int zconst = (int)startto.y - imgsize/2;
		
		int xdis = (int)(pre.x - startto.x);
		int zdis = (int)(pre.y - startto.y);
		
		
		
		if(xdis >= 0){		//出右
			
			if(xdis >= Mathf.Abs(zdis)){	//右大於上下
				for(int i=0; i<xdis; i++){
					int zcount = Mathf.RoundToInt(i*zdis/xdis);
					
					afterx = xconst+i;
					afterz = zconst+zcount;
					
					afterx = Mathf.Clamp(afterx, 0, drawsize-imgsize+1);
					afterz = Mathf.Clamp(afterz, 0, drawsize-imgsize+1);
					
					getc = drawimg.GetPixels(afterx, afterz, imgsize-1, imgsize-1, 0);
					for(int j=0; j<pixels.Length; j++){
						if(pixels[j].a != 0) getc[j] = Color.Lerp(getc[j], tocolor, 0.25f*pixels[j].a);
					}
					drawimg.SetPixels(afterx, afterz, imgsize-1, imgsize-1, getc, 0);
				}
			}
			else{
				
				if(zdis >= 0){					//出上
					for(int i=0; i<zdis; i++){
						int xcount = Mathf.RoundToInt(i*xdis/zdis);
						
						afterx = xconst+xcount;
						afterz = zconst+i;
						
						afterx = Mathf.Clamp(afterx, 0, drawsize-imgsize+1);
						afterz = Mathf.Clamp(afterz, 0, drawsize-imgsize+1);
						
						getc = drawimg.GetPixels(afterx, afterz, imgsize-1, imgsize-1, 0);
						for(int j=0; j<pixels.Length; j++){
							if(pixels[j].a != 0) getc[j] = Color.Lerp(getc[j], tocolor, 0.25f*pixels[j].a);
						}
						drawimg.SetPixels(afterx, afterz, imgsize-1, imgsize-1, getc, 0);
						
					}
					
				}
				else{							//出下
					
					
					for(int i=0; i<Mathf.Abs(zdis); i++){
						int xcount = -Mathf.RoundToInt(i*xdis/zdis);
						
						afterx = xconst+xcount;
						afterz = zconst-i;
						
						afterx = Mathf.Clamp(afterx, 0, drawsize-imgsize+1);
						afterz = Mathf.Clamp(afterz, 0, drawsize-imgsize+1);
						
						getc = drawimg.GetPixels(afterx, afterz, imgsize-1, imgsize-1, 0);
						for(int j=0; j<pixels.Length; j++){
							if(pixels[j].a != 0) getc[j] = Color.Lerp(getc[j], tocolor, 0.25f*pixels[j].a);
						}
						drawimg.SetPixels(afterx, afterz, imgsize-1, imgsize-1, getc, 0);
					}
				}
			}//else
		}
		else{				//出左
			if(Mathf.Abs(xdis) >= Mathf.Abs(zdis)){	//左大於上下
				
				xdis = -xdis;
				
				for(int i=0; i<xdis; i++){
					int zcount = Mathf.RoundToInt(i*zdis/xdis);
					
					afterx = xconst-i;
					afterz = zconst+zcount;
					
					afterx = Mathf.Clamp(afterx, 0, drawsize-imgsize+1);
					afterz = Mathf.Clamp(afterz, 0, drawsize-imgsize+1);
					
					getc = drawimg.GetPixels(afterx, afterz, imgsize-1, imgsize-1, 0);
					for(int j=0; j<pixels.Length; j++){
						if(pixels[j].a != 0) getc[j] = Color.Lerp(getc[j], tocolor, 0.25f*pixels[j].a);
					}
					drawimg.SetPixels(afterx, afterz, imgsize-1, imgsize-1, getc, 0);
				}
			}
			else{//左小於上下
				if(zdis >= 0){					//出上
					for(int i=0; i<Mathf.Abs(zdis); i++){
						int xcount = Mathf.RoundToInt(i*xdis/zdis);
						
						afterx = xconst+xcount;
						afterz = zconst+i;
						
						afterx = Mathf.Clamp(afterx, 0, drawsize-imgsize+1);
						afterz = Mathf.Clamp(afterz, 0, drawsize-imgsize+1);
						
						getc = drawimg.GetPixels(afterx, afterz, imgsize-1, imgsize-1, 0);
						for(int j=0; j<pixels.Length; j++){
							if(pixels[j].a != 0) getc[j] = Color.Lerp(getc[j], tocolor, 0.25f*pixels[j].a);
						}
						drawimg.SetPixels(afterx, afterz, imgsize-1, imgsize-1, getc, 0);
					}
				}
				else{							//出下
					
					for(int i=0; i<Mathf.Abs(zdis); i++){
						int xcount = -Mathf.RoundToInt(i*xdis/zdis);
						
						afterx = xconst+xcount;
						afterz = zconst-i;
						
						afterx = Mathf.Clamp(afterx, 0, drawsize-imgsize+1);
						afterz = Mathf.Clamp(afterz, 0, drawsize-imgsize+1);
						
						getc = drawimg.GetPixels(afterx, afterz, imgsize-1, imgsize-1, 0);
						for(int j=0; j<pixels.Length; j++){
							if(pixels[j].a != 0) getc[j] = Color.Lerp(getc[j], tocolor, 0.25f*pixels[j].a);
						}
						drawimg.SetPixels(afterx, afterz, imgsize-1, imgsize-1, getc, 0);
					}
					
				}
			}//Up&Down
		}//left
	
		
		
		
	}//Fnuc
	
	private void ChangeBrush(int num){
		switch(num){
			case 1:
				for(int x=0; x<imgsize; x++){
					for(int y=0; y<imgsize; y++){
						pixels = img[0].GetPixels(0, 0, x, y);
					}
				}
				break;
			case 2:
				for(int x=0; x<imgsize; x++){
					for(int y=0; y<imgsize; y++){
						pixels = img[1].GetPixels(0, 0, x, y);
					}
				}
				break;
			case 3:
				for(int x=0; x<imgsize; x++){
					for(int y=0; y<imgsize; y++){
						pixels = img[2].GetPixels(0, 0, x, y);
					}
				}
				break;
		}
	}

}//Class
