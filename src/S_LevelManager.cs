/*
 * Scrolls the level: each frame it moves the six parallax layers, the camera, the player, the
 * horizontal bounds and the active-area trigger along x by mainSpeed. On wide levels it also eases
 * the camera and the vertical bounds in z to follow the player across three bands. Awake finds the
 * scene objects by name and fits the horizontal bounds to the screen aspect. Start returns to
 * scene 0 when the player has no profile. Escape toggles the S_GUI pause menu together with time
 * scale, cursor and audio.
 */
using UnityEngine;

public class S_LevelManager : MonoBehaviour {

	private static S_LevelManager _instance;
	
	public bool isWideLevel = false;
	[HideInInspector]
	public GameObject[] layers; // 1 - 6
	
	/// <summary>
	/// Per-layer multiplier of mainSpeed, indexed like layers: 1 keeps a layer moving with the
	/// camera, 0 leaves it fixed in the world, and negative values move it backward.
	/// </summary>
	public float[] LayerSpeed = {1, 0.95f, 0.66f, 0 , -0.1f, -0.15f};
	public float mainSpeed;
	
	private AudioSource music;
	
	public Transform leftConstraint;
	public Transform rightConstraint;
	
	public Transform topConstraint;
	public Transform bottomConstraint;
	
	public Transform activeArea;
	
	private Transform mainCamera;
	private Transform player;
	
	public static S_LevelManager I
	{
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(S_LevelManager)) as S_LevelManager;
			}
			return _instance;
		}
	}
	
	void OnApplicationQuit () {
		_instance = null;
	}
	
	void Awake () {
		music = GetComponent<AudioSource>();
		layers = new GameObject[6];
		for (int i = 0; i <= 5; i++) {
			// Layers are the scene objects named _0 through _5; Update indexes all six, so each
			// must exist.
			layers[i] = GameObject.Find("_" + i);
		}
		
		leftConstraint = GameObject.Find("constraint_left").transform;
		rightConstraint = GameObject.Find("constraint_right").transform;
		topConstraint = GameObject.Find("constraint_top").transform;
		bottomConstraint = GameObject.Find("constraint_bottom").transform;
		
		activeArea = GameObject.Find("activeAreaTrigger").transform;
		
		// Determine actual screen width and correct levels' constraints accordingly.
		float width = Screen.width, height = Screen.height;
		float aspect = width / height;
		// The bounds scale with aspect: at 16:9 (1.778) they sit at x = ±8.85, and the active area
		// is 17.79 wide.
		leftConstraint.position = new Vector3(aspect * -10.3f / 2.069111f, 3, 0);
		rightConstraint.position = new Vector3(aspect * 10.3f / 2.069111f, 3, 0);
		activeArea.localScale = new Vector3(aspect * 20.7f / 2.069111f, 9.9f, .2f);
		
		mainCamera = Camera.main.transform;
		
		player = GameObject.FindWithTag("Player").transform;
	}

	// Use this for initialization
	void Start () {
		if (player.GetComponent<U_HistrioPlayer>().playerProfile == null) {
			Application.LoadLevel(0);
		}
		Screen.showCursor = false;
		music.enabled = S_Config.I.enableMusic;
	}
	
	void Update () {
		for (int i = 0; i <=5; i++) {
			// Everything moves by the same mainSpeed*deltaTime, so while paused (timeScale 0)
			// scrolling stops but Escape is still read.
			layers[i].transform.Translate(LayerSpeed[i] * mainSpeed * Time.deltaTime, 0, 0);
		}
		// move camera
		leftConstraint.Translate(mainSpeed * Time.deltaTime, 0, 0);
		rightConstraint.Translate(mainSpeed * Time.deltaTime, 0, 0);
		activeArea.Translate(mainSpeed * Time.deltaTime, 0, 0);
		mainCamera.Translate(mainSpeed * Time.deltaTime, 0, 0);
		player.Translate(mainSpeed * Time.deltaTime, 0, 0);
		if (isWideLevel) {
			// Beyond z = ±2.5 the view eases toward that side: the camera and the first three
			// layers move toward z ±5, and the bounds toward a 10-unit window. In the middle band
			// they return to 0 and ±5. Lerp by deltaTime*2 closes about 1/30 of the gap per frame
			// at 60 FPS.
			if (player.position.z > 2.5f) {
				mainCamera.position = new Vector3(mainCamera.position.x, 10 ,
					Mathf.Lerp(mainCamera.position.z, 5f, Time.deltaTime*2));
				for (int i = 0; i<3; i++) {
					layers[i].transform.position = new Vector3(layers[i].transform.position.x, layers[i].transform.position.y,
						Mathf.Lerp(layers[i].transform.position.z, 5f, Time.deltaTime*2));
				}
				topConstraint.position = new Vector3(topConstraint.position.x, topConstraint.position.y,
						Mathf.Lerp(topConstraint.position. z, 10f, Time.deltaTime*2));
				bottomConstraint.position = new Vector3(bottomConstraint.position.x, bottomConstraint.position.y,
						Mathf.Lerp(bottomConstraint.position. z, 0f, Time.deltaTime*2));
			} else if (player.position.z < -2.5f) {
				mainCamera.position = new Vector3(mainCamera.position.x, 10 ,
					Mathf.Lerp(mainCamera.position.z, -5f, Time.deltaTime*2));
				for (int i = 0; i<3; i++) {
					layers[i].transform.position = new Vector3(layers[i].transform.position.x, layers[i].transform.position.y,
						Mathf.Lerp(layers[i].transform.position.z, -5f, Time.deltaTime*2));
				}
				topConstraint.position = new Vector3(topConstraint.position.x, topConstraint.position.y,
						Mathf.Lerp(topConstraint.position. z, 0f, Time.deltaTime*2));
				bottomConstraint.position = new Vector3(bottomConstraint.position.x, bottomConstraint.position.y,
						Mathf.Lerp(bottomConstraint.position. z, -10f, Time.deltaTime*2));
			} else {
				mainCamera.position = new Vector3(mainCamera.position.x, 10 ,
					Mathf.Lerp(mainCamera.position.z, 0f, Time.deltaTime*2));
				for (int i = 0; i<3; i++) {
					layers[i].transform.position = new Vector3(layers[i].transform.position.x, layers[i].transform.position.y,
						Mathf.Lerp(layers[i].transform.position.z, 0f, Time.deltaTime*2));
				}
				topConstraint.position = new Vector3(topConstraint.position.x, topConstraint.position.y,
						Mathf.Lerp(topConstraint.position. z, 5f, Time.deltaTime*2));
				bottomConstraint.position = new Vector3(bottomConstraint.position.x, bottomConstraint.position.y,
						Mathf.Lerp(bottomConstraint.position. z, -5f, Time.deltaTime*2));
			}
		}
		
		// check if we should open/close GUI
		if (Input.GetKeyUp(KeyCode.Escape)) {
			S_GUI.I.showMenu = !S_GUI.I.showMenu;
			Screen.showCursor = S_GUI.I.showMenu;
			Time.timeScale = S_GUI.I.showMenu ? 0 : 1;
			// Closing resumes audio and calls FixGUIBug as the Resume button does; opening pauses
			// the audio.
			if (!S_GUI.I.showMenu) { audio.Play();S_Config.I.FixGUIBug();} else audio.Pause();
		}
	}
}
