/*
 * Declares a MonoBehaviour with no members of its own.
 */
using UnityEngine;

class LoadAssetFromAssetBundle : MonoBehaviour 
{	
	
}
