/*
 * Toggles S_1Director's inDarkness flag when the active area enters, then destroys itself.
 */
using UnityEngine;

public class U_1TriggerDarkness : MonoBehaviour {

	public void OnTriggerEnter( Collider colli )
	{
		if(colli.name == "activeAreaTrigger")
		{
			Execute();
		}
	}

	private void Execute()
	{
		S_1Director.I.inDarkness = !S_1Director.I.inDarkness;
		Destroy(gameObject);
	}
}
