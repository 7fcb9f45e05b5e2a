/*
 * Shows one dialogue line when the active area enters this trigger. After duration seconds it
 * clears the line and destroys the trigger.
 */
using UnityEngine;

public class U_0TriggerDialogue : MonoBehaviour {

	public bool activated;

	public Portrait portrait;
	public string text;
	public float duration=1f;

	public void OnTriggerEnter( Collider colli )
	{
		if(colli.name == "activeAreaTrigger")
		{

			if(!activated)
			{
				activated = true;

				Execute();
				Invoke("Negate", duration);

				transform.FindChild("text").renderer.enabled = false;
			}
		}
	}

	private void Execute()
	{
		S_GUI.I.curPortrait = portrait == Portrait.Player ? S_GUI.I.playerPortrait : portrait == Portrait.Verg ? S_GUI.I.vergPortrait : S_GUI.I.infoPortrait;
		S_GUI.I.curText = text;
	}

	private void Negate()
	{
		// Clears the GUI only if no later trigger has replaced this text in the meantime.
		if(S_GUI.I.curText == text)
		{
			S_GUI.I.curPortrait = null;
			S_GUI.I.curText = null;
		}

		Destroy(gameObject);
	}
}
