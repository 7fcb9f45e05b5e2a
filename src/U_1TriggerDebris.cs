/*
 * Toggles S_1Director's insideDebris flag when the active area enters; a second such trigger
 * toggles it back.
 */
using UnityEngine;

public class U_1TriggerDebris : MonoBehaviour {

	public void OnTriggerEnter( Collider colli )
	{
		if(colli.name == "activeAreaTrigger")
		{
			Execute();
		}
	}

	private void Execute()
	{
		S_1Director.I.insideDebris = !S_1Director.I.insideDebris;
		Destroy(gameObject);
	}
}
