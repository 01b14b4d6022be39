using UnityEngine;

/// <summary>
/// On the claw: each frame finds the ground slot nearest to it in the ground plane, which
/// P_UnloadControl drops the load on. Taken slots count as 1000 away, so the search skips them,
/// and the slot is highlighted while it is free and within reach.
/// </summary>
public class P_Unload_Claw : MonoBehaviour {
	public static float[] distance = new float[8];
	public Transform[] posOnGround;
	public float reach;
	private void Update()
	{
		int nearest = 0;
		Vector2 claw = new Vector2(transform.position.x, transform.position.z);
		for (int i = 0; i < posOnGround.Length; i++)
		{
			distance[i] = P_UnloadControl.onGroundPos[i] ? Vector2.Distance(claw, new Vector2(posOnGround[i].position.x, posOnGround[i].position.z)) : 1000f;
			if (distance[i] < distance[nearest])
			{
				nearest = i;
			}
		}
		P_UnloadControl.dropIndex = nearest;
		P_UnloadControl.showHighLight = distance[nearest] < reach;
	}
}
