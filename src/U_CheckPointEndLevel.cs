/*
 * On player contact, raises the saved levelProgress by one and saves only when it is below
 * thisLevelIs, then always loads scene 0.
 */
using UnityEngine;

public class U_CheckPointEndLevel : MonoBehaviour
{
	public int thisLevelIs;
	void OnTriggerEnter(Collider colli) {
		if (colli.CompareTag("Player")) {
			if (colli.GetComponent<U_HistrioPlayer>().playerProfile.levelProgress < thisLevelIs) {
				colli.GetComponent<U_HistrioPlayer>().playerProfile.levelProgress++;
				colli.GetComponent<U_HistrioPlayer>().playerProfile.Save();
			}
			Application.LoadLevel(0);
		}
	}
}
