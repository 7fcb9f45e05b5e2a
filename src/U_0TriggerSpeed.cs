/*
 * Passes a new target speed and acceleration to the scene's director once, when the active area
 * enters.
 */
using UnityEngine;

public class U_0TriggerSpeed : MonoBehaviour {

	public float speed;
	public float acceleration = 1;

	public void OnTriggerEnter( Collider colli )
	{
		if(colli.name == "activeAreaTrigger")
		{
			Execute();
		}
	}

	private void Execute()
	{
		// Looks the director up by its base type, so any subclass matches.
		A_Director director = FindObjectOfType(typeof(A_Director)) as A_Director;
		director.acceleration = acceleration;
		director.targetSpeed = speed;
		Destroy(gameObject);
	}
}
