/*
 * Toggles S_2Director's inDarkness flag when the active area enters, then destroys itself.
 */
using UnityEngine;

public class U_2TriggerDarkness : MonoBehaviour {

	public void OnTriggerEnter( Collider colli )
	{
		if(colli.name == "activeAreaTrigger")
		{
			Execute();
		}
	}

	private void Execute()
	{
		S_2Director.I.inDarkness = !S_2Director.I.inDarkness;
		Destroy(gameObject);
	}
}
