/*
 * Finds the S_3Director in the scene on first access and keeps it as a static instance. While
 * running, it eases the camera's sun shafts and the directional light toward one of two target
 * looks each frame. The inDarkness flag picks between the dark look and the normal one.
 */
using UnityEngine;

public class S_3Director : A_Director {

	// Singleton Instance
	private static S_3Director _instance;
	public static S_3Director I{
		get{
			if(_instance == null)
			{
				// Searches the scene only while the cached value is null, so later reads return
				// the stored instance.
				_instance = FindObjectOfType(typeof(S_3Director)) as S_3Director;
			}
			return _instance;
		}
	}

	private SunShafts sunShafts;
	private Light mainLight;

	public bool inDarkness;

	public override void Awake()
	{
		base.Awake();
		sunShafts = Camera.main.GetComponent<SunShafts>();
		mainLight = GameObject.Find("light_directional").GetComponent<Light>();
	}

	private void Start()
	{
		sunShafts.sunShaftIntensity = 0;
	}

	public override void Update()
	{
		base.Update();

		if(inDarkness)
		{
			// Lerp with Time.deltaTime/3 closes a fixed share of the gap each frame: at 60 fps
			// that is about 0.56%, while the light uses deltaTime and closes about 1.7%.
			sunShafts.maxRadius = Mathf.Lerp(sunShafts.maxRadius, 0.9f, Time.deltaTime/3);
			sunShafts.sunShaftBlurRadius = Mathf.Lerp(sunShafts.sunShaftBlurRadius, 2.0f, Time.deltaTime/3);
			sunShafts.sunShaftIntensity = Mathf.Lerp(sunShafts.sunShaftIntensity, 1.0f, Time.deltaTime/3);
			mainLight.intensity = Mathf.Lerp(mainLight.intensity, 0.15f, Time.deltaTime);
		}
		else
		{
			sunShafts.maxRadius = Mathf.Lerp(sunShafts.maxRadius, 0.7f, Time.deltaTime/3);
			sunShafts.sunShaftBlurRadius = Mathf.Lerp(sunShafts.sunShaftBlurRadius, 1.0f, Time.deltaTime/3);
			sunShafts.sunShaftIntensity = Mathf.Lerp(sunShafts.sunShaftIntensity, 0.35f, Time.deltaTime/3);
			mainLight.intensity = Mathf.Lerp(mainLight.intensity, 0.4f, Time.deltaTime);
		}
	}

	private void OnApplicationQuit()
	{
		// Clearing the cache makes the next access search the scene again.
		_instance = null;
	}
}
