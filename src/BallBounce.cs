/*
 * Simulates a ball dropping onto a floor at height ground and squashes it through a stretch
 * modifier on the same object. FixedUpdate advances height py and velocity vel; Update places the
 * object from py and sets the squash.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BallBounce : MonoBehaviour
{
	public float	radius	= 1.0f;		
	public float	spring	= 10.0f;	
	public float	ground;				
	public float	py		= 1;		
	public  float	vel		= 0.0f;		
	public  float	mass	= 1.0f;		
	public float timescale	= 1.0f;		
	
	private MegaStretch mod;
	private MegaModifyObject modobj;
	
	void FixedUpdate ()
	{
		// Below ground the floor pushes up with spring times depth over mass, so py=ground-0.5,
		// spring=10, mass=1 adds 5 to the 9.81 downward pull.
		float dt = (Time.fixedDeltaTime * timescale);

		float drag = -9.81f;

		if ( py < ground )
			drag	+= spring * (ground - py) / mass;

		// Velocity is updated before position, so the new velocity moves py this same step.
		vel		+= drag * dt;
		py		+= vel * dt;
	}
	
	void Update()
	{
		if ( !mod )
		{
			mod = GetComponent<MegaStretch>();
			modobj = GetComponent<MegaModifyObject>();
		}
		
		if ( mod )
		{
			Vector3 pos	= transform.position;
			float stretch = py - ground;
		
		
			// Only depth below ground squashes; above ground the amount is zero.
			if ( stretch > 0.0f )
				stretch = 0.0f;
			
			float centrey = py;
			if ( centrey < ground )
				centrey = ground;
			
			// mod.amount still holds last frame's value here, so the modifier stays on for the
			// frame that brings it back to zero.
			if ( mod.amount == 0.0f && stretch == 0.0f )
				modobj.enabled = false;
			else
				modobj.enabled = true;
			
			// With radius 1 and py half a unit below ground, amount becomes -0.5.
			mod.amount = stretch / radius;
		
			
			pos.y = centrey;
			transform.position = pos;
		}

	}
	
}
