/*
 * Applies the same shaft and light blending as the debris director, but with no sprites and no
 * gating. Each frame the sun shafts and directional light ease toward the dark targets when
 * inDarkness is set and toward the normal ones otherwise. Start zeroes shaft intensity, so the
 * shafts fade in from nothing.
 */
using System;
using UnityEngine;

public class S_2Director : A_Director
{
	/// <summary>
	/// Lazily cached lookup that returns null when none is in the scene.
	/// </summary>
	public static S_2Director I
	{
		get
		{
			if (S_2Director._instance == null)
			{
				S_2Director._instance = (UnityEngine.Object.FindObjectOfType(typeof(S_2Director)) as S_2Director);
			}
			return S_2Director._instance;
		}
	}

	private void OnApplicationQuit()
	{
		S_2Director._instance = null;
	}

	public override void Awake()
	{
		base.Awake();
		this.sunShafts = Camera.main.GetComponent<SunShafts>();
		this.mainLight = GameObject.Find("light_directional").GetComponent<Light>();
	}

	private void Start()
	{
		this.sunShafts.sunShaftIntensity = 0f;
	}

	public override void Update()
	{
		base.Update();
		if (this.inDarkness)
		{
			this.sunShafts.maxRadius = Mathf.Lerp(this.sunShafts.maxRadius, 0.9f, Time.deltaTime / 3f);
			this.sunShafts.sunShaftBlurRadius = Mathf.Lerp(this.sunShafts.sunShaftBlurRadius, 2f, Time.deltaTime / 3f);
			this.sunShafts.sunShaftIntensity = Mathf.Lerp(this.sunShafts.sunShaftIntensity, 1f, Time.deltaTime / 3f);
			// The light eases at deltaTime, three times faster than the shafts, which at 60 fps is
			// about 1.7% of its gap per frame.
			this.mainLight.intensity = Mathf.Lerp(this.mainLight.intensity, 0.15f, Time.deltaTime);
		}
		else
		{
			this.sunShafts.maxRadius = Mathf.Lerp(this.sunShafts.maxRadius, 0.7f, Time.deltaTime / 3f);
			this.sunShafts.sunShaftBlurRadius = Mathf.Lerp(this.sunShafts.sunShaftBlurRadius, 1f, Time.deltaTime / 3f);
			this.sunShafts.sunShaftIntensity = Mathf.Lerp(this.sunShafts.sunShaftIntensity, 0.35f, Time.deltaTime / 3f);
			this.mainLight.intensity = Mathf.Lerp(this.mainLight.intensity, 0.4f, Time.deltaTime);
		}
	}

	private static S_2Director _instance;

	private SunShafts sunShafts;

	private Light mainLight;

	public bool inDarkness;
}
