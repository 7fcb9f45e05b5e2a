/*
 * Runs the main menu and the hangar screen with Unity's immediate-mode GUI. OnGUI draws the screen
 * that menuScreen selects and stores the tooltip of the hovered control in curHover. Update reads
 * curHover to start and end drags of equipment between the stock grid and the slots. Slot labels
 * carry short codes (lw, hw, m1, m2, sh) as tooltips, and the CurDraging setter turns a code into
 * the item equipped there. Equipping and unequipping save the profile at once, while Config
 * toggles are saved only on Apply.
 */
using UnityEngine;
using System.Collections.Generic;

public class U_MenuMain : MonoBehaviour
{
	enum MenuScreen
	{
		Main,
		NewGame,
		Config,
		Hangar,
		Laboratory,
		Mission
	}
	
	MenuScreen menuScreen;
	GUISkin skin;
	bool showControls = false;
	public Texture2D controlsTex;
	public Texture2D mainLayoutTex;
	public Texture2D buttonStandart;
	public Texture2D buttonSelected;
	public Texture2D dummyIcon;
	public Texture2D activeDummyIcon;
	public Texture2D activeLWIcon;
	public Texture2D activeHWIcon;
	public Texture2D activeMDIcon;
	public Texture2D activeSHIcon;
	// The blank texture of an empty slot, made once rather than on every GUI event.
	Texture2D blankTex;
	/// <summary>
	/// Scale factor for every size and font: screen height over 1080, capped at 1, so the layout
	/// shrinks on smaller screens but never grows. At 720 pixels it is about 0.667, and a 22-point
	/// font becomes 14.
	/// </summary>
	float hm;
	/// <summary>
	/// Tooltip under the mouse at the last repaint: a slot code, an item's object name,
	/// "empty-slot" or empty.
	/// </summary>
	string curHover = string.Empty;
	string curDraging = string.Empty;
	/// <summary>
	/// Setting a slot code stores the item equipped in that slot instead. An empty slot therefore
	/// yields an empty string and starts no drag. Any other value, including string.Empty, is
	/// stored as given.
	/// </summary>
	string CurDraging
	{
			get { return curDraging; }
			set
			{
				switch (value)
				{
					case "lw":
						curDraging = (playerProfile.lightWeapon);
						break;
					case "hw":
						curDraging = (playerProfile.heavyWeapon);
						break;
					case "m1":
						curDraging = (playerProfile.module1);
						break;
					case "m2":
						curDraging = (playerProfile.module2);
						break;
					case "sh":
						curDraging = (playerProfile.shield);
						break;
					default:
						curDraging = (value);
						break;
				}
			}
	}
	C_PlayerProfile playerProfile;
	tk2dSprite bckgSprite;

	/// <summary>
	/// Loads the saved profile; if there is none, builds and saves a default one whose stock holds
	/// every starting item and whose slots are filled from that stock.
	/// </summary>
	void Awake()
	{
		playerProfile = C_PlayerProfile.Load();
		if(playerProfile == null)
		{
			playerProfile = new C_PlayerProfile();
			playerProfile.profileName = "Demo player";
			playerProfile.enableSunShafts = true;
			playerProfile.enableBloom = true;
			playerProfile.enableVignetting = true;
			playerProfile.enableNoise = true;
			
			playerProfile.stock.Add("wpl_mng_standart");
			playerProfile.stock.Add("wpl_lsr_standart");
			
			playerProfile.stock.Add("wph_plm_standart");
			playerProfile.stock.Add("wph_rck_standart");
			playerProfile.stock.Add("wph_ark_standart");
			
			playerProfile.stock.Add("mdl_act_nitro");
			playerProfile.stock.Add("mdl_psv_shieldBooster");
			playerProfile.stock.Add("mdl_drn_repairer");
			playerProfile.stock.Add("mdl_drn_fighter");
			
			playerProfile.stock.Add("shd_rocket");
			playerProfile.stock.Add("shd_reflection");
			
			playerProfile.stock.Add("wpt_tesla");
			
			playerProfile.lightWeapon = "wpl_mng_standart";
			playerProfile.heavyWeapon = "wph_ark_standart";
			playerProfile.tesla = "wpt_tesla";
			playerProfile.shield = "shd_rocket";
			playerProfile.module1 = "mdl_psv_shieldBooster";
			playerProfile.module2 = "mdl_act_nitro";
			
			playerProfile.Save();
			menuScreen = MenuScreen.Main;
			
		}
		skin = Resources.Load("MenuSkin") as GUISkin;
		blankTex = new Texture2D(0,0);
		hm = Screen.height;
		hm = hm/1080f > 1f ? 1f : hm/1080f;
		
		// Awake needs a scene object with exactly this name that carries a tk2dSprite.
		bckgSprite = GameObject.Find("backgound_main").GetComponent<tk2dSprite>();
	}
	
	void Start()
	{
		Screen.showCursor = true;
	}
	
	void Update()
	{
		// Moves the background alpha toward 1 on the menu screens and toward 0 on the others. Each
		// frame closes deltaTime*4 of the remaining gap, about 7% at 60 fps.
		bckgSprite.color = new Color(bckgSprite.color.r, bckgSprite.color.g, bckgSprite.color.b, Mathf.Lerp(bckgSprite.color.a, (menuScreen == MenuScreen.Main || menuScreen ==MenuScreen.NewGame || menuScreen == MenuScreen.Config ? 1 : 0), Time.deltaTime*4));
		
		if(Input.GetMouseButton(0))
		{
			// A held button starts a drag only over a draggable control while nothing is being
			// dragged. The tesla slot and empty grid cells are excluded.
			if(curHover != string.Empty && curHover != "wpt_tesla" && curHover != "empty-slot" && CurDraging == string.Empty)
				CurDraging = curHover;
		}
		// On release, an equipped item dropped on an empty grid cell is unequipped, and an item
		// dropped on a slot code is offered to EquipItem. Any other drop just cancels, and the
		// drag always ends.
		if(Input.GetMouseButtonUp(0))
		{
			if(CurDraging != string.Empty)
			{
				if(curHover == "empty-slot" && GetCurrentEquipment().Contains(CurDraging))
					UneqiupItem(CurDraging);
				else if(curHover == "lw" || curHover == "hw" || curHover == "m1" || curHover == "m2" || curHover == "sh")
					EquipItem(CurDraging, curHover);
			}
			CurDraging = string.Empty;
		}
	}
	
	void OnGUI()
	{
		// Fonts are resized on the shared skin every GUI event so they follow hm. Indexing needs
		// at least three custom styles in the skin.
		GUI.skin = skin;
		
		GUI.skin.label.fontSize = Mathf.FloorToInt(22*hm);
		GUI.skin.box.fontSize = Mathf.FloorToInt(22*hm);
		GUI.skin.button.fontSize = Mathf.FloorToInt(22*hm);
		GUI.skin.toggle.fontSize = Mathf.FloorToInt(22*hm);
		
		GUI.skin.customStyles[0].fontSize = Mathf.FloorToInt(25*hm);
		GUI.skin.customStyles[1].fontSize = Mathf.FloorToInt(20*hm);
		GUI.skin.customStyles[2].fontSize = Mathf.FloorToInt(22*hm);
		
		if(menuScreen == MenuScreen.Main || menuScreen ==MenuScreen.NewGame || menuScreen == MenuScreen.Config)
		{
			GUI.Label(new Rect(0, Screen.height - 60*hm, 140*hm, 50*hm), "alpha 0.5.8\n01 Sep 2013");
			GUILayout.BeginArea( new Rect(Screen.width/2-210*hm, Screen.height/2-70*hm, 425*hm, 500*hm) );
			
			// NewGame draws nothing: it names an unnamed profile, saves it and returns to Main
			// within the same event.
			if(menuScreen == MenuScreen.NewGame)
			{
				if(playerProfile.profileName == string.Empty)
					playerProfile.profileName = "Dummy player";
				playerProfile.Save();
				menuScreen = MenuScreen.Main;
			}
			else if(menuScreen == MenuScreen.Main)
			{
				GUILayout.Box( string.Format("Profile name: {0}", playerProfile.profileName) );
				
				GUILayout.Space(7*hm);
				
				if( GUILayout.Button("Start game") )
				{
					menuScreen = MenuScreen.Hangar;
				}
				if( GUILayout.Button("Configuration") )
				{
					menuScreen = MenuScreen.Config;
				}
				if( GUILayout.Button(showControls ? "Hide controls" : "Show controls") )
					showControls = !showControls;
			}
			else if(menuScreen == MenuScreen.Config)
			{
				GUILayout.Box( string.Format("Configuration") );
				
				GUILayout.Space(7*hm);
				
				playerProfile.enableSunShafts = GUILayout.Toggle(playerProfile.enableSunShafts, " Sun shafts");
				playerProfile.enableBloom = GUILayout.Toggle(playerProfile.enableBloom, " Bloom");
				playerProfile.enableVignetting = GUILayout.Toggle(playerProfile.enableVignetting, " Vignetting");
				playerProfile.enableNoise = GUILayout.Toggle(playerProfile.enableNoise, " Noise and grain");
				playerProfile.enableMusic = GUILayout.Toggle(playerProfile.enableMusic, " Music");
				playerProfile.enableSounds = GUILayout.Toggle(playerProfile.enableSounds, " Sounds");
				
				GUILayout.Space(7*hm);
				
				if( GUILayout.Button("Apply config") )
				{
					playerProfile.Save();
					menuScreen = MenuScreen.Main;
				}
				if( GUILayout.Button("Discard changes") )
				{
					// The toggles edit playerProfile directly, so reloading the saved profile
					// throws away the changes made on this screen.
					playerProfile = C_PlayerProfile.Load();
					menuScreen = MenuScreen.Main;
				}
			}
			
			GUILayout.Space(7*hm);
			GUILayout.BeginHorizontal();
			// Escape also quits, but only while one of the menu screens is showing.
			if( GUILayout.Button("Exit") || Input.GetKeyDown(KeyCode.Escape) )
				Application.Quit();
			GUILayout.EndHorizontal();
			
			GUILayout.EndArea();
			
			if(showControls && menuScreen == MenuScreen.Main)
				GUI.Label(new Rect(Screen.width/2-430*hm, Screen.height-280*hm, 861*hm, 280*hm), controlsTex);
		}
		else
		{
			// Hangar, Laboratory and Mission share this layout: a centered 1920 by 1080 backdrop,
			// tabs, a description panel, the slot panel, and a content area that only Hangar and
			// Mission fill.
			GUI.Label(new Rect(Screen.width/2-960*hm, 0, 1920*hm, 1080*hm), mainLayoutTex);
			
			GUILayout.BeginArea( new Rect(Screen.width/2-620*hm, 0, 1240*hm, Screen.height) );
			
			GUILayout.Space(27*hm);
			
			GUILayout.BeginHorizontal();
			
			GUILayout.Space(85*hm);
			
			if(GUILayout.Button("HANGAR", GUILayout.Height(86*hm), GUILayout.Width(266*hm)))
				menuScreen = MenuScreen.Hangar;
			
			if(GUILayout.Button("LABORATOTY", GUILayout.Height(86*hm), GUILayout.Width(266*hm)))
			{
				menuScreen = MenuScreen.Laboratory;
			}
			
			if(GUILayout.Button("MISSIONS", GUILayout.Height(86*hm), GUILayout.Width(266*hm)))
			{
				menuScreen = MenuScreen.Mission;
			}
			
			if(GUILayout.Button("MAIN MENU", GUILayout.Height(86*hm), GUILayout.Width(266*hm)))
			{
				menuScreen = MenuScreen.Main;
			}
			
			GUILayout.EndHorizontal();
			GUILayout.BeginArea( new Rect(40*hm, 717*hm, 830*hm, 240*hm) );
			
			// Describes the hovered item: a slot code is first turned into the item equipped
			// there, and when Resources.Load finds nothing the panel stays empty.
			if(curHover != string.Empty)
			{
				string equipPath = curHover;
				if(curHover == "lw")
					equipPath = playerProfile.lightWeapon;
				if(curHover == "hw")
					equipPath = playerProfile.heavyWeapon;
				if(curHover == "m1")
					equipPath = playerProfile.module1;
				if(curHover == "m2")
					equipPath = playerProfile.module2;
				if(curHover == "sh")
					equipPath = playerProfile.shield;
				
				if(Resources.Load(equipPath))
				{
					GUILayout.BeginHorizontal();
					
					GUILayout.BeginVertical();
					GUILayout.Label( ((GameObject)Resources.Load(equipPath)).GetComponent<A_Equipment>().icon ,  GUILayout.Height(93*hm), GUILayout.Width(93*hm));
					GUILayout.EndVertical();
					
					GUILayout.Space(154*hm);
					
					GUILayout.BeginVertical();
					GUILayout.Label( ((GameObject)Resources.Load(equipPath)).GetComponent<A_Equipment>().equipName.ToUpper() , skin.GetStyle("DescTitle"));
					
					if(((GameObject)Resources.Load(equipPath)).GetComponent<A_WeaponBase>())
					{
						GUILayout.Label("DAMAGE: " + ((GameObject)Resources.Load(equipPath)).GetComponent<A_WeaponBase>().AttackPower.ToString(), skin.GetStyle("DescStats"));
						GUILayout.Label("AMMO: " + ((GameObject)Resources.Load(equipPath)).GetComponent<A_WeaponBase>().MaxAmmo.ToString(), skin.GetStyle("DescStats"));
						GUILayout.Label("ENERGY: -" + ((GameObject)Resources.Load(equipPath)).GetComponent<A_WeaponBase>().shieldCost.ToString(), skin.GetStyle("DescStats"));
					}
					
					GUILayout.Label( ((GameObject)Resources.Load(equipPath)).GetComponent<A_Equipment>().equipDesc , skin.GetStyle("DescDesc"));
					GUILayout.EndVertical();
					GUILayout.EndHorizontal();
				}
				
			}
			
			GUILayout.EndArea();
			
			GUILayout.BeginArea( new Rect(893*hm, 722*hm, 350*hm, 240*hm) );
			
			// Each slot's tooltip is its code, which is how Update knows which slot was pressed or
			// targeted. An empty slot, or the one whose item is being dragged, shows blankTex.
			GUILayout.BeginHorizontal();
				if(playerProfile.lightWeapon != string.Empty && CurDraging != playerProfile.lightWeapon)
					GUILayout.Label(new GUIContent( ((GameObject)Resources.Load(playerProfile.lightWeapon)).GetComponent<A_Equipment>().icon, "lw") ,  GUILayout.Height(93*hm), GUILayout.Width(93*hm));
				else
					GUILayout.Label(new GUIContent( blankTex, "lw") ,  GUILayout.Height(93*hm), GUILayout.Width(93*hm));
				
				GUILayout.Space(20*hm);
				
				if(playerProfile.heavyWeapon != string.Empty && CurDraging != playerProfile.heavyWeapon)
					GUILayout.Label(new GUIContent( ((GameObject)Resources.Load(playerProfile.heavyWeapon)).GetComponent<A_Equipment>().icon, "hw") ,  GUILayout.Height(93*hm), GUILayout.Width(93*hm));
				else
					GUILayout.Label(new GUIContent( blankTex, "hw") ,  GUILayout.Height(93*hm), GUILayout.Width(93*hm));
				
				GUILayout.Space(20*hm);
				// The tesla slot uses the object's name as its tooltip rather than a code, so it
				// never takes a drop. Update refuses to drag it while that name is wpt_tesla.
				GUILayout.Label(new GUIContent( ((GameObject)Resources.Load(playerProfile.tesla)).GetComponent<A_Equipment>().icon, ((GameObject)Resources.Load(playerProfile.tesla)).GetComponent<A_Equipment>().name) ,  GUILayout.Height(93*hm), GUILayout.Width(93*hm));
			GUILayout.EndHorizontal();
			
			GUILayout.Space(25*hm);
			
			GUILayout.BeginHorizontal();
				if(playerProfile.module1 != string.Empty && CurDraging != playerProfile.module1)
					GUILayout.Label(new GUIContent( ((GameObject)Resources.Load(playerProfile.module1)).GetComponent<A_Equipment>().icon, "m1") ,  GUILayout.Height(93*hm), GUILayout.Width(93*hm));
				else
					GUILayout.Label(new GUIContent( blankTex, "m1") ,  GUILayout.Height(93*hm), GUILayout.Width(93*hm));
				
				GUILayout.Space(20*hm);
				
				if(playerProfile.module2 != string.Empty && CurDraging != playerProfile.module2)
					GUILayout.Label(new GUIContent( ((GameObject)Resources.Load(playerProfile.module2)).GetComponent<A_Equipment>().icon, "m2") ,  GUILayout.Height(93*hm), GUILayout.Width(93*hm));
				else
					GUILayout.Label(new GUIContent( blankTex, "m2") ,  GUILayout.Height(93*hm), GUILayout.Width(93*hm));
				
				GUILayout.Space(20*hm);
				if(playerProfile.shield != string.Empty && CurDraging != playerProfile.shield)
					GUILayout.Label(new GUIContent( ((GameObject)Resources.Load(playerProfile.shield)).GetComponent<A_Equipment>().icon, "sh") ,  GUILayout.Height(93*hm), GUILayout.Width(93*hm));
				else
					GUILayout.Label(new GUIContent( blankTex, "sh") ,  GUILayout.Height(93*hm), GUILayout.Width(93*hm));
			GUILayout.EndHorizontal();
			
			GUILayout.EndArea();
			
			
			// Draws highlight overlays in the slot panel's rectangle on the slots that accept the
			// dragged item's prefix, using the same codes so a drop still resolves to the slot. A
			// dragged item has one prefix, so only one kind of overlay is drawn, and the fixed
			// spaces take the place of the icons left out.
			GUILayout.BeginArea( new Rect(893*hm, 722*hm, 350*hm, 240*hm) );
				GUILayout.BeginHorizontal();
					if(CurDraging.StartsWith("wpl"))
						GUILayout.Label(new GUIContent( activeLWIcon, "lw") ,  GUILayout.Height(93*hm), GUILayout.Width(93*hm));
					
					GUILayout.Space(113*hm);
					
					if(CurDraging.StartsWith("wph"))
						GUILayout.Label(new GUIContent( activeHWIcon, "hw") ,  GUILayout.Height(93*hm), GUILayout.Width(93*hm));
					
					GUILayout.Space(133*hm);
				GUILayout.EndHorizontal();
				
				GUILayout.Space(118*hm);
				
				GUILayout.BeginHorizontal();
					if(CurDraging.StartsWith("mdl"))
						GUILayout.Label(new GUIContent( activeMDIcon, "m1") ,  GUILayout.Height(93*hm), GUILayout.Width(93*hm));
					
					GUILayout.Space(20*hm);
					
					if(CurDraging.StartsWith("mdl"))
						GUILayout.Label(new GUIContent( activeMDIcon, "m2") ,  GUILayout.Height(93*hm), GUILayout.Width(93*hm));
					
					GUILayout.Space(207*hm);
					
					if(CurDraging.StartsWith("shd"))
						GUILayout.Label(new GUIContent( activeSHIcon, "sh") ,  GUILayout.Height(93*hm), GUILayout.Width(93*hm));
				GUILayout.EndHorizontal();
			GUILayout.EndArea();
			
			
			
			// Grid of stock that is not equipped: 4 rows of 5 cells, so at most 20 items show.
			// Cells past the end of the list get dummyIcon and the empty-slot code. With the
			// default profile, 12 stock items minus 6 equipped leave 6 filled cells and 14 empty
			// ones.
			GUILayout.BeginArea( new Rect(675*hm, 170*hm, 525*hm, 420*hm) );
				if(menuScreen == MenuScreen.Hangar)
				{
					List<string> stockList = playerProfile.stock;
					
					stockList = stockList.FindAll( item => !GetCurrentEquipment().Contains(item) );
					
					int curN = 0;
					for(int i = 0; i < 4; i++)
					{
						GUILayout.BeginHorizontal();
						for(int j = 0; j < 5; j++)
						{
							if(stockList.Count >= curN+1)
							{
								// A cell's tooltip is the prefab's object name, which Update
								// copies into CurDraging and later passes to Resources.Load, so
								// that name must match the resource path. The cell of the dragged
								// item shows dummyIcon.
								GUILayout.Label(new GUIContent( CurDraging != ((GameObject)Resources.Load(stockList[curN])).GetComponent<A_Equipment>().name ? ((GameObject)Resources.Load(stockList[curN])).GetComponent<A_Equipment>().icon : dummyIcon, ((GameObject)Resources.Load(stockList[curN])).GetComponent<A_Equipment>().name) ,  GUILayout.Height(93*hm), GUILayout.Width(93*hm));
								GUILayout.Space(10*hm);
							}
							else
							{
								GUILayout.Label( new GUIContent( dummyIcon, "empty-slot"), GUILayout.Height(93*hm), GUILayout.Width(93*hm));
								GUILayout.Space(10*hm);
							}
							curN++;
						}
						GUILayout.EndHorizontal();
					}
				}
			GUILayout.EndArea();
			
			// The button for level n appears once levelProgress reaches n - 1 and loads scene
			// index n. With levelProgress 2, levels 1 to 3 are offered.
			if(menuScreen == MenuScreen.Mission)
			{
				GUILayout.BeginArea( new Rect(675*hm, 170*hm, 525*hm, 420*hm) );
				
				if(GUILayout.Button("1 level"))
					Application.LoadLevel(1);
				if(playerProfile.levelProgress >=1)
				if(GUILayout.Button("2 level"))
					Application.LoadLevel(2);
				if(playerProfile.levelProgress >=2)
				if(GUILayout.Button("3 level"))
					Application.LoadLevel(3);
				if(playerProfile.levelProgress >=3)
				if(GUILayout.Button("4 level"))
					Application.LoadLevel(4);
				if(playerProfile.levelProgress >=4)
				if(GUILayout.Button("5 level"))
					Application.LoadLevel(5);
				if(playerProfile.levelProgress >=5)
				if(GUILayout.Button("6 level"))
					Application.LoadLevel(6);
				if(playerProfile.levelProgress >=6)
				if(GUILayout.Button("7 level"))
					Application.LoadLevel(7);
				if(playerProfile.levelProgress >=7)
				if(GUILayout.Button("8 level"))
					Application.LoadLevel(8);
				if(playerProfile.levelProgress >=8)
				if(GUILayout.Button("9 level"))
					Application.LoadLevel(9);
				if(playerProfile.levelProgress >=9)
				if(GUILayout.Button("10 level"))
					Application.LoadLevel(10);						
				
				GUILayout.EndArea();
			}
			GUILayout.EndArea();
		}
		
		// Centers the dragged icon on the mouse. mousePosition counts y from the bottom while GUI
		// rectangles count from the top, hence Screen.height minus y.
		if(CurDraging != string.Empty)
		{
			GUI.Label(new Rect(Input.mousePosition.x-(93*hm)/2, Screen.height-Input.mousePosition.y-(93*hm)/2, 93*hm,93*hm), ((GameObject)Resources.Load(CurDraging)).GetComponent<A_Equipment>().icon);
		}
		
		// GUI.tooltip is filled in only as controls are drawn, so it is copied during Repaint, and
		// Update works from this copy.
		if(Event.current.type == EventType.repaint && GUI.tooltip != curHover)
		{
			curHover = GUI.tooltip;
		}
	}
	
	/// <summary>
	/// Returns all six slot values in a new list, tesla included and with empty strings for empty
	/// slots.
	/// </summary>
	List<string> GetCurrentEquipment()
	{
		List<string> res = new List<string>();
		res.Add(playerProfile.lightWeapon);
		res.Add(playerProfile.heavyWeapon);
		res.Add(playerProfile.tesla);
		res.Add(playerProfile.module1);
		res.Add(playerProfile.module2);
		res.Add(playerProfile.shield);
		return res;
	}
	
	/// <summary>
	/// Does nothing if the item is already in any slot. Otherwise the prefix must match the slot,
	/// and both module slots accept mdl items; a mismatch changes nothing but still saves. A
	/// replaced item reappears in the grid, because the grid lists all stock that is not equipped.
	/// </summary>
	void EquipItem(string itemName, string targetSlot)
	{
		if(!GetCurrentEquipment().Contains(itemName))
		{
			if(itemName.StartsWith("wpl") && targetSlot=="lw")
					playerProfile.lightWeapon = itemName;
			if(itemName.StartsWith("wph") && targetSlot=="hw")
					playerProfile.heavyWeapon = itemName;
			
			if(itemName.StartsWith("mdl") && targetSlot=="m1")
					playerProfile.module1 = itemName;
			if(itemName.StartsWith("mdl") && targetSlot=="m2")
					playerProfile.module2 = itemName;
			
			if(itemName.StartsWith("shd") && targetSlot=="sh")
					playerProfile.shield = itemName;
			
			playerProfile.Save();
		}
	}
	
	/// <summary>
	/// Clears every non-tesla slot that holds this item and then saves, so the item shows up in the
	/// grid again.
	/// </summary>
	void UneqiupItem(string itemName)
	{
		if(itemName == playerProfile.lightWeapon)
					playerProfile.lightWeapon = string.Empty;
		if(itemName == playerProfile.heavyWeapon)
				playerProfile.heavyWeapon = string.Empty;
		
		if(itemName == playerProfile.module1)
				playerProfile.module1 = string.Empty;
		if(itemName == playerProfile.module2)
				playerProfile.module2 = string.Empty;
		
		if(itemName == playerProfile.shield)
				playerProfile.shield = string.Empty;
		
		playerProfile.Save();
	}
}
