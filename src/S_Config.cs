/*
 * Scene-wide singleton that loads the saved profile in Awake and copies its post-effect switches
 * onto the main camera's SunShafts, Bloom, Vignetting and NoiseAndGrain components, and its music
 * and sound switches onto public fields. Start then schedules two timed passes: at 0.5 s every
 * present effect is turned off, and at 1 s each is set back from the profile. The profile values
 * are therefore what remain after the first second.
 */
using UnityEngine;

public class S_Config : MonoBehaviour
{	
	private static S_Config _instance;
	
	private C_PlayerProfile playerProfile;
	
	/// <summary>
	/// Both default to off and only become true when a loaded profile has those flags set.
	/// </summary>
	public bool enableMusic = false;
	public bool enableSounds = false;
	 
	public static S_Config I
	{
		get
		{
			if(_instance == null)
			{
				// FindObjectOfType searches the scene, so it runs only while the cache is null; it
				// returns null if no S_Config exists.
				_instance = FindObjectOfType(typeof(S_Config)) as S_Config;
			}
			return _instance;
		}
	}	
	
	void OnApplicationQuit()
	{
		_instance = null;
	}
	
	void Awake()
	{		
		// Load returns null when there is no profile file; S_LevelManager then returns to the
		// menu, so there is nothing to apply.
		playerProfile = C_PlayerProfile.Load();
		if(playerProfile == null)
			return;
		
		// Each effect is optional on the camera; the GetComponent check keeps a missing one from
		// causing a null reference.
		if(Camera.main.GetComponent<SunShafts>())
		{
			Camera.main.GetComponent<SunShafts>().enabled = playerProfile.enableSunShafts;
		}
		if(Camera.main.GetComponent<Bloom>())
		{
			Camera.main.GetComponent<Bloom>().enabled = playerProfile.enableBloom;
		}
		if(Camera.main.GetComponent<Vignetting>())
		{
			Camera.main.GetComponent<Vignetting>().enabled = playerProfile.enableVignetting;
		}
		if(Camera.main.GetComponent<NoiseAndGrain>())
		{
			Camera.main.GetComponent<NoiseAndGrain>().enabled = playerProfile.enableNoise;
		}
		
		enableMusic = playerProfile.enableMusic;
		enableSounds = playerProfile.enableSounds;
	}
	
	void Start ()
	{
		this.FixGUIBug();
	}
	
	/// <summary>
	/// Uses string-based Invoke, so the names passed must match the private methods below exactly;
	/// the 0.5 s pass runs before the 1 s pass.
	/// </summary>
	public void FixGUIBug()
	{
		this.Invoke("FuckTheBug", 0.5f);
		
		this.Invoke("ReFuckTheBug", 1);
	}
	
	private void FuckTheBug()
	{
		if(Camera.main.GetComponent<SunShafts>())
		{
			Camera.main.GetComponent<SunShafts>().enabled = false;
		}
		if(Camera.main.GetComponent<Bloom>())
		{
			Camera.main.GetComponent<Bloom>().enabled = false;
		}
		if(Camera.main.GetComponent<Vignetting>())
		{
			Camera.main.GetComponent<Vignetting>().enabled = false;
		}
		if(Camera.main.GetComponent<NoiseAndGrain>())
		{
			Camera.main.GetComponent<NoiseAndGrain>().enabled = false;
		}
	}
	
	/// <summary>
	/// Reads playerProfile, so it depends on Awake having loaded a profile.
	/// </summary>
	private void ReFuckTheBug()
	{
		if(Camera.main.GetComponent<SunShafts>())
		{
			Camera.main.GetComponent<SunShafts>().enabled = playerProfile.enableSunShafts;
		}
		if(Camera.main.GetComponent<Bloom>())
		{
			Camera.main.GetComponent<Bloom>().enabled = playerProfile.enableBloom;
		}
		if(Camera.main.GetComponent<Vignetting>())
		{
			Camera.main.GetComponent<Vignetting>().enabled = playerProfile.enableVignetting;
		}
		if(Camera.main.GetComponent<NoiseAndGrain>())
		{
			Camera.main.GetComponent<NoiseAndGrain>().enabled = playerProfile.enableNoise;
		}
	}
}
