/*
 * Draws the in-game HUD with Unity's immediate-mode GUI: an optional FPS and position readout, a
 * dialogue portrait and text, five-stripe health and shield bars, weapon and module icons with
 * fill masks, and the pause menu. Update averages the frame rate into fps, which OnGUI displays.
 * Every size and offset is multiplied by hm, so the HUD scales down on screens shorter than 1080
 * pixels. OnGUI reads the public curPortrait, curText and showMenu on every pass. S_LevelManager
 * toggles showMenu on Escape, and the menu buttons here reset Time.timeScale themselves.
 */
using UnityEngine;

public class S_GUI : MonoBehaviour {

	GUISkin skin;
	U_HistrioPlayer player;
	
	public bool showMenu = false;
	/// <summary>
	/// Static like showFPS, so the pause-menu choice outlives this instance across level loads.
	/// </summary>
	public static bool showXY;
	/// <summary>
	/// UI scale factor, set once in Awake: screen height over 1080, capped at 1.
	/// </summary>
	float hm;
	
	public Texture2D playerPortrait;
	public Texture2D vergPortrait;
	public Texture2D infoPortrait;
	
	public Texture2D curPortrait;
	public string curText;
	
	public Material guiMat;
	public Material maskHeatMat;
	public Texture2D maskHeatTex;
	public Material maskCDMat;
	public Texture2D maskCDTex;
	
	public Texture2D upperLeft;
	public Texture2D bottomLeft;
	
	public Texture2D health0Tex;
	public Texture2D health1Tex;
	public Texture2D health2Tex;
	public Texture2D health3Tex;
	public Texture2D health4Tex;
	public Texture2D health5Tex;
	
	public Texture2D shield0Tex;
	public Texture2D shield1Tex;
	public Texture2D shield2Tex;
	public Texture2D shield3Tex;
	public Texture2D shield4Tex;
	public Texture2D shield5Tex;
	
	#region FPS
	public static bool showFPS;
	/// <summary>
	/// Frame-rate sampling state: accum sums per-frame rates, frames counts them, and timeleft
	/// counts down the 0.5 second window before fps is rebuilt.
	/// </summary>
	string fps;
	float accum = 0.0f;
	int frames = 0;
	float timeleft = 0.5f;
	
	#endregion
	
	private static S_GUI _instance = null;
	/// <summary>
	/// Found with FindObjectOfType on first access and cached; OnApplicationQuit clears the cache.
	/// </summary>
	public static S_GUI I
	{
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(S_GUI)) as S_GUI;
			}
			return _instance;
		}
	}
	
	void OnApplicationQuit () {
		_instance = null;
	}
	
	void Awake(){
		skin = Resources.Load("GUISkin") as GUISkin;
		player = GameObject.FindWithTag("Player").GetComponent<U_HistrioPlayer>();
		curPortrait = null;
		curText = string.Empty;
		// For example, a 720-pixel screen gives hm = 0.667, so the 22-point fonts below become 14;
		// taller screens stay at 1 and never upscale.
		hm = Screen.height;
		hm /= 1080f;
		if (hm > 1f) hm = 1f;
	}
	
	void Update () {
		#region FPS Update
		timeleft -= Time.deltaTime;
		// Time.timeScale/deltaTime equals one over the real frame time, i.e. that frame's rate.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
        if( timeleft <= 0.0 )
        {
            // Average over the window, rounded up: 30 frames summing to 1800 show "60 FPS".
            fps = string.Format("{0} FPS",Mathf.Ceil(accum/frames));
	        timeleft = 0.5f;
	        accum = 0;
	       	frames = 0;
        }
     	#endregion
	}
	
	void OnGUI () {
		GUILayout.Label(Time.time.ToString());
		
		GUI.skin = skin;
		// These sizes are written into the loaded skin asset itself, so every control drawn with
		// this skin shares the scaled size.
		GUI.skin.label.fontSize = Mathf.FloorToInt(22*hm);
		GUI.skin.box.fontSize = Mathf.FloorToInt(22*hm);
		GUI.skin.button.fontSize = Mathf.FloorToInt(22*hm);
		GUI.skin.toggle.fontSize = Mathf.FloorToInt(22*hm);
		GUI.skin.customStyles[3].fontSize = Mathf.FloorToInt(22*hm);
		if (showFPS) { GUI.Box(new Rect(Screen.width - 80*hm, 0, 80*hm, 40*hm), fps); }
		if (showXY) { GUI.Box(new Rect(Screen.width-265*hm, 0, 180*hm, 40*hm), player.transform.position.ToString()); }
		
		if (curPortrait!=null) { GUI.Label(new Rect(Screen.width / 2 - 180*hm, Screen.height - 220*hm, 180*hm, 220*hm), curPortrait); }
		if (curText != null) { GUI.Label(new Rect(Screen.width / 2 + 25*hm, Screen.height - 220*hm, 300*hm, 220*hm), curText, skin.GetStyle("dialogue")); }
		GUI.Label (new Rect(0, 0, 513*hm, 398*hm), upperLeft);
		GUILayout.BeginArea(new Rect(37*hm, 37*hm, 120*hm, 100*hm));
		
		// Graphics.DrawTexture draws only during the Repaint event, and OnGUI also runs for layout
		// and input events, so each bar and icon block checks the event type.
		if (player.CurMod>0 && Event.current.type.Equals(EventType.Repaint)) {
			// Draw health bar.
			int renderStripes = Mathf.FloorToInt(player.CurMod * 5 / player.MaxMod) - 1;
			for (int i = 0; i<renderStripes; i++) {
				Graphics.DrawTexture(new Rect(i*16*hm, 0, 47*hm, 34*hm), health5Tex, guiMat);
			}
			Graphics.DrawTexture(new Rect(renderStripes * 16*hm, 0, 47*hm, 34*hm),
				player.CurHealth > 4 ? health5Tex : player.CurHealth > 3  ? 
				health4Tex :player.CurHealth > 2  ? health3Tex :
				player.CurHealth > 1 ?  health2Tex : health0Tex, guiMat);
			
			int shallRender = 5 - Mathf.FloorToInt(player.CurMod * 5 / player.MaxMod);
			for (int i = 0; i<shallRender; i++) {
				Graphics.DrawTexture(new Rect((i+5-shallRender)*16*hm, 0, 47*hm, 34*hm), health0Tex, guiMat);
			}
		}
		
		if (Event.current.type.Equals(EventType.Repaint)) {
			// Draw shield bar
			int shieldStripes = Mathf.CeilToInt(player.CurShield * 5 / player.MaxShield - 1.0f);
			for (int i = 0; i<shieldStripes; i++) {
				Graphics.DrawTexture(new Rect(i*16*hm, 34*hm, 47*hm, 34*hm), shield5Tex, guiMat);
			}
			float percent = player.CurShield * 5 / player.MaxShield; 
			// percent is the missing part of the last stripe: 3.3 gives 0.7, which selects
			// shield2Tex; a whole number gives 0 and a full stripe.
			percent = Mathf.CeilToInt(percent) - percent;
			Graphics.DrawTexture(new Rect(shieldStripes * 16*hm, 34*hm, 47*hm, 34*hm),
				percent < 0.2 || percent == 0 ?  shield5Tex : percent < 0.4 ? shield4Tex :
				percent < 0.6 ? shield3Tex : percent < 0.8 ? shield2Tex : shield1Tex, guiMat);
			
			int shallRender = 5 - Mathf.CeilToInt(player.CurShield * 5 / player.MaxShield);
			for (int i = 0; i<shallRender; i++) {
				Graphics.DrawTexture(new Rect((i+5-shallRender)*16*hm, 34*hm, 47*hm, 34*hm), shield0Tex, guiMat);
			}
		}
		
		GUILayout.EndArea();
		GUI.Label (new Rect(0, Screen.height - 199*hm, 513*hm, 398*hm), bottomLeft);
		GUILayout.BeginArea(new Rect(4*hm, Screen.height - 190*hm, 300*hm, 190*hm));
		// Weapon slot: while not reloading, the heat mask cutoff is the ammo fraction; during a
		// reload it is 1 - reloadTimer/reloadCD, e.g. 1.5 of a 2 second cooldown gives 0.25.
		if (player.lightWeapon && Event.current.type.Equals(EventType.Repaint)) {
			Graphics.DrawTexture(new Rect(0, 0, 93*hm, 93*hm), player.lightWeapon.icon, guiMat);
			if (player.lightWeapon.reloadTimer==0) {
				// Several slots share maskHeatMat and maskCDMat, so each SetFloat must stay
				// directly before its own DrawTexture, which draws at once with the value just
				// set.
				maskHeatMat.SetFloat("_Cutoff", player.lightWeapon.CurAmmo / player.lightWeapon.MaxAmmo);
				Graphics.DrawTexture(new Rect(4.5f*hm, 4.5f*hm, 84*hm, 84*hm), maskHeatTex, maskHeatMat);
			} else {
				maskCDMat.SetFloat("_Cutoff", 1- player.lightWeapon.reloadTimer / player.lightWeapon.reloadCD);
				Graphics.DrawTexture(new Rect(4.5f*hm, 4.5f*hm, 84*hm, 84*hm), maskCDTex, maskCDMat);
			}
		}
		
		if (player.heavyWeapon && Event.current.type.Equals(EventType.Repaint)) {
			Graphics.DrawTexture(new Rect(98*hm, 0, 93*hm, 93*hm), player.heavyWeapon.icon, guiMat);
			if (player.heavyWeapon.reloadTimer==0) {
				maskHeatMat.SetFloat("_Cutoff", player.heavyWeapon.CurAmmo / player.heavyWeapon.MaxAmmo);
				Graphics.DrawTexture(new Rect(102.5f*hm, 4.5f*hm, 84*hm, 84*hm), maskHeatTex, maskHeatMat);
			} else {
				maskCDMat.SetFloat("_Cutoff", 1- player.heavyWeapon.reloadTimer / player.heavyWeapon.reloadCD);
				Graphics.DrawTexture(new Rect(102.5f*hm, 4.5f*hm, 84*hm, 84*hm), maskCDTex, maskCDMat);
			}
		}

		if (player.tesla && Event.current.type.Equals(EventType.Repaint)) {
			Graphics.DrawTexture(new Rect(196*hm, 0, 93*hm, 93*hm), player.tesla.icon, guiMat);
			maskCDMat.SetFloat("_Cutoff", 1- player.tesla.reloadTimer / player.tesla.reloadCD);
			Graphics.DrawTexture(new Rect(200.5f*hm, 4.5f*hm, 84*hm, 84*hm), maskCDTex, maskCDMat);
		}
		
		if (player.module1 && Event.current.type.Equals(EventType.Repaint)) {
			Graphics.DrawTexture(new Rect(0, 98*hm, 93*hm, 93*hm), player.module1.icon, guiMat);
			// A drone module shows the drone's lost health on the heat mask while it lives, and
			// its respawn cooldown once dead. Passive modules show only their icon; any other
			// module shows its reload cooldown.
			if (player.module1 is U_ModuleDrone ) {
				if (((U_ModuleDrone)player.module1).droneAlive) {
					maskHeatMat.SetFloat("_Cutoff", 1- ((U_ModuleDrone)player.module1).drone.CurHealth 
						/ ((U_ModuleDrone)player.module1).drone.MaxHealth);
					Graphics.DrawTexture(new Rect(0, 98*hm, 93*hm, 93*hm), maskHeatTex, maskHeatMat);
				} else {
					maskCDMat.SetFloat("_Cutoff", 1- ((U_ModuleDrone)player.module1).resTimer 
						/ ((U_ModuleDrone)player.module1).resCD);
					Graphics.DrawTexture(new Rect(0, 98*hm, 93*hm, 93*hm), maskCDTex, maskCDMat);
				}
			} else if (! (player.module1 is U_ModulePassive)) {
				maskCDMat.SetFloat("_Cutoff", 1- player.module1.reloadTimer / player.module1.reloadCD);
				Graphics.DrawTexture(new Rect(0, 98*hm, 93*hm, 93*hm), maskCDTex, maskCDMat);
			}
		}
		
		if (player.module2 && Event.current.type.Equals(EventType.Repaint)) {
			Graphics.DrawTexture(new Rect(98*hm, 98*hm, 93*hm, 93*hm), player.module2.icon, guiMat);
			if (player.module2 is U_ModuleDrone ) {
				if (((U_ModuleDrone)player.module2).droneAlive) {
					maskHeatMat.SetFloat("_Cutoff", 1- ((U_ModuleDrone)player.module2).drone.CurHealth 
						/ ((U_ModuleDrone)player.module2).drone.MaxHealth);
					Graphics.DrawTexture(new Rect(98*hm, 98*hm, 93*hm, 93*hm), maskHeatTex, maskHeatMat);
				} else {
					maskCDMat.SetFloat("_Cutoff", 1- ((U_ModuleDrone)player.module2).resTimer 
						/ ((U_ModuleDrone)player.module2).resCD);
					Graphics.DrawTexture(new Rect(98*hm, 98*hm, 93*hm, 93*hm), maskCDTex, maskCDMat);
				}
			} else if (! (player.module2 is U_ModulePassive)) {
				maskCDMat.SetFloat("_Cutoff", 1- player.module2.reloadTimer / player.module2.reloadCD);
				Graphics.DrawTexture(new Rect(98*hm, 98*hm, 93*hm, 93*hm), maskCDTex, maskCDMat);
			}
		}

		if (player.shield && Event.current.type.Equals(EventType.Repaint)) {
			Graphics.DrawTexture(new Rect(196*hm, 98*hm, 93*hm, 93*hm), player.shield.icon, guiMat);
			maskCDMat.SetFloat("_Cutoff", 1- player.shield.reloadTimer / player.shield.reloadCD);
			Graphics.DrawTexture(new Rect(196*hm, 98*hm, 93*hm, 93*hm), maskCDTex, maskCDMat);
		}
		GUILayout.EndArea();
		
		if (showMenu) {
			GUI.Box(new Rect(Screen.width / 2 - 200*hm, Screen.height / 2 - 180*hm, 400*hm, 280*hm), "Pause menu");
			
			GUILayout.BeginArea(new Rect(Screen.width / 2 - 200*hm, Screen.height / 2 - 130*hm, 400*hm, 300*hm));
			
			GUILayout.BeginHorizontal();
			
			showFPS = GUILayout.Toggle(showFPS, "Show FPS");
			showXY = GUILayout.Toggle(showXY, "Show coordinate vector");
			
			GUILayout.EndHorizontal();
			
			GUILayout.Space(10*hm);
			
			// Resume undoes what opening the menu did: time runs again, the cursor hides and the
			// paused audio plays.
			if (GUILayout.Button("Resume")) {
				Time.timeScale = 1.0f;
				showMenu = false;
				Screen.showCursor = false;
				audio.Play();
				S_Config.I.FixGUIBug();
			}
			if (GUILayout.Button("Previous checkpoint")) {
				Time.timeScale = 1.0f;
				// Setting CurMod to zero kills the player, which reloads the level with the menu closed.
				player.GetComponent<U_HistrioPlayer>().CurMod = 0;
			}
			if (GUILayout.Button("Exit to main menu")) {
				// timeScale is reset before leaving so the next scene does not start frozen at the
				// menu's 0.
				Time.timeScale = 1.0f;
				Application.LoadLevel(0);
			}
			GUILayout.Space(10*hm);
			if (GUILayout.Button("Exit to OS")) {
				Time.timeScale = 1.0f;
				Application.Quit();
			}
			GUILayout.EndArea();
		}
	}
}
