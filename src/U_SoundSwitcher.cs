using UnityEngine;

public class U_SoundSwitcher : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Sound setting is applied once at Awake; later changes do not affect this source.
		if(GetComponent<AudioSource>())
			GetComponent<AudioSource>().enabled = S_Config.I.enableSounds;
	}
}
