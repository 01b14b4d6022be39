/*
 * Shows a 0 to 3 star rating by enabling the first N star renderers and disabling the rest; star
 * needs at least three entries, or each ShowNStar throws.
 */
using UnityEngine;

public class UI_UpdateStar : MonoBehaviour {
	
	public Renderer[] star;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void Show0Star()
		{
			star[0].enabled = false;
			star[1].enabled = false;
			star[2].enabled = false;
		}
	
	void Show1Star()
		{
			star[0].enabled = true;
			star[1].enabled = false;
			star[2].enabled = false;
		}
		
	void Show2Star()
		{
			star[0].enabled = true;
			star[1].enabled = true;
			star[2].enabled = false;
		}
	void Show3Star()
		{
			star[0].enabled = true;
			star[1].enabled = true;
			star[2].enabled = true;
		}
}
