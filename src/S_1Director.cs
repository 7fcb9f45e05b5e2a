/*
 * Fades a set of tk2d sprites in or out according to insideDebris, and while inside, eases the sun
 * shafts and directional light toward a dark or a normal look chosen by inDarkness. Awake collects
 * the sprites from the children of two named groups plus a mist sprite and makes them all
 * transparent. Start zeroes shaft intensity and schedules a later recheck. Apart from time, the
 * two public flags are the only inputs Update reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class S_1Director : A_Director
{
	/// <summary>
	/// Lazily cached lookup that returns null when none is in the scene, and searches again on each
	/// access until one is found.
	/// </summary>
	public static S_1Director I
	{
		get
		{
			if (S_1Director._instance == null)
			{
				S_1Director._instance = (UnityEngine.Object.FindObjectOfType(typeof(S_1Director)) as S_1Director);
			}
			return S_1Director._instance;
		}
	}

	private void OnApplicationQuit()
	{
		S_1Director._instance = null;
	}

	public override void Awake()
	{
		base.Awake();
		this.sunShafts = Camera.main.GetComponent<SunShafts>();
		this.mainLight = GameObject.Find("light_directional").GetComponent<Light>();
		// Each direct child of both groups is expected to carry a tk2dSprite, and all of them go
		// into one shared list.
		foreach (Transform child in GameObject.Find("_1").transform)
		{
			this.sprites.Add(child.GetComponent<tk2dSprite>());
		}
		foreach (Transform child in GameObject.Find("_2").transform)
		{
			this.sprites.Add(child.GetComponent<tk2dSprite>());
		}
		this.sprites.Add(GameObject.Find("background_mist").GetComponent<tk2dSprite>());
		// Every sprite starts fully transparent and only fades in once insideDebris is set.
		this.sprites.ForEach(delegate (tk2dSprite sprite)
		{
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0f);
		});
	}

	private void Start()
	{
		this.sunShafts.sunShaftIntensity = 0f;
		// Runs CheckForDebris about 0.01 s later rather than immediately.
		base.Invoke("CheckForDebris", 0.01f);
	}

	public override void Update()
	{
		base.Update();
		if (this.insideDebris)
		{
			this.sprites.ForEach(delegate (tk2dSprite sprite)
			{
				// Alpha closes deltaTime/4 of its gap per frame, so at 60 fps it rises from 0 to
				// about 0.004 after one frame.
				sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, Mathf.Lerp(sprite.color.a, 1f, Time.deltaTime / 4f));
			});
			if (this.inDarkness)
			{
				// In the dark look the shafts are wider, blurrier and stronger and the light is
				// dim; the shafts ease at deltaTime/3, three times slower than the light.
				this.sunShafts.maxRadius = Mathf.Lerp(this.sunShafts.maxRadius, 0.9f, Time.deltaTime / 3f);
				this.sunShafts.sunShaftBlurRadius = Mathf.Lerp(this.sunShafts.sunShaftBlurRadius, 2f, Time.deltaTime / 3f);
				this.sunShafts.sunShaftIntensity = Mathf.Lerp(this.sunShafts.sunShaftIntensity, 1f, Time.deltaTime / 3f);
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
		else
		{
			// Outside debris only shaft intensity fades; radius, blur and light intensity keep
			// their last values.
			this.sunShafts.sunShaftIntensity = Mathf.Lerp(this.sunShafts.sunShaftIntensity, 0f, Time.deltaTime / 3f);
			this.sprites.ForEach(delegate (tk2dSprite sprite)
			{
				sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, Mathf.Lerp(sprite.color.a, 0f, Time.deltaTime / 4f));
			});
		}
	}

	private void CheckForDebris()
	{
		// Hides the sprites again only if the entry trigger object exists in the scene.
		if (GameObject.Find("trigger_enterDebris"))
		{
			this.sprites.ForEach(delegate (tk2dSprite sprite)
			{
				sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0f);
			});
		}
	}

	/// <summary>
	/// Gates the whole effect: while false, the sprites and shafts fade out.
	/// </summary>
	public bool insideDebris;

	private static S_1Director _instance;

	private SunShafts sunShafts;

	private Light mainLight;

	/// <summary>
	/// Chooses the dark or the normal target values, and is read only while insideDebris is true.
	/// </summary>
	public bool inDarkness;

	private List<tk2dSprite> sprites = new List<tk2dSprite>();
}
