/*
 * A MonoBehaviour whose Start, Update and collision handler have empty bodies.
 */
using UnityEngine;

public class TestScript : MonoBehaviour
{
	
	void Start ()
	{
		
	}
	
	void Update ()
	{

	}
	
	
    void OnCollisionEnter( Collision collision )
    {
 		
    }
	
}
