/*
 * Base for scene directors: it finds the player by tag and, every frame, eases the level manager's
 * shared speed toward targetSpeed.
 */
using UnityEngine;

public abstract class A_Director : MonoBehaviour
{
	public virtual void Awake()
	{
		this.player = GameObject.FindGameObjectWithTag("Player").transform;
		this.targetSpeed = S_LevelManager.I.mainSpeed;
	}

	public virtual void Update()
	{
		if (this.targetSpeed != S_LevelManager.I.mainSpeed)
		{
			// Closes about deltaTime*acceleration of the remaining gap each frame, so at 60 fps
			// with acceleration 1 that is roughly 1.7%.
			S_LevelManager.I.mainSpeed = Mathf.Lerp(S_LevelManager.I.mainSpeed, this.targetSpeed, Time.deltaTime * this.acceleration);
		}
	}

	public Transform player;

	public float targetSpeed;

	public float acceleration = 1f;
}
