/*
 * Holds no members or behaviour of its own; it runs in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MatchShape : MonoBehaviour
{
	
}
