// Stand-in for the MegaFiers mesh modifiers that BallBounce drives: the stretch amount it sets and
// the modifier host it switches on and off. No mesh is deformed.
using UnityEngine;

public class MegaStretch : MonoBehaviour {
	public float amount;
}

public class MegaModifyObject : MonoBehaviour {
}
