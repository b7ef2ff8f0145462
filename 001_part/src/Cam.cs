/*
 * Drives the camera pose and the on-screen GUI from the shared static string gameState. J3 writes
 * play, victory or gameOver to it every frame, and escape presses here write mainMenu or
 * makeSelection. OnGUI picks the icon groups for the current state through the visibility helpers,
 * WinCondition and MakeSelection, and stops the city audio once play ends. LateUpdate copies the
 * pose of the object named cameraPos during play. Update keeps the camera and allGui alive across
 * scene loads, and Start removes leftover objects named oldCamera and oldGUI.
 */
using UnityEngine;

public class Cam: MonoBehaviour
{
	public GameObject allGui;
	public GUITexture bullet;
	public GameObject cityAudio;
	public string gameState2;
	public GUITexture health;
	public GUITexture iconControls;
	public GUITexture iconMainMenu;
	public GUITexture iconRetry;
	public GUITexture iconStart;
	public GUITexture iconVictory;
	public GameObject lockOnGUI;
	public GameObject menuAudio;
	public GUITexture menuControls;
	public GUITexture menuGameOver;
	public GUITexture missle;
	/// <summary>
	/// Fixed camera pose used in the mainMenu and controls states.
	/// </summary>
	private Quaternion startRot = Quaternion.Euler (0f, 143.2f, 0f);
	Vector3 startPos = new Vector3(-22.6f,7.25f,41.71f);
	public GUIText textAmmo;
	public GUIText textHealth;
	public GUIText textMissleAmmo;
	public GUITexture title;
	private bool victory;
	/// <summary>
	/// Shared by every script through the class name; the values read here are mainMenu, controls,
	/// play, makeSelection, gameOver and victory.
	/// </summary>
	public static string gameState = "mainMenu";

	private void CameraMovement ()
	{

		if (gameState == "mainMenu" || gameState == "controls") {

			transform.position = startPos;
			transform.rotation = startRot;
		} 

		else if (gameState == "gameOver") {

			transform.position = transform.position;
			transform.rotation = transform.rotation;
		} 

		else if (gameState == "victory") {

			transform.position = GameObject.Find ("cameraPos").transform.position;
			transform.rotation = GameObject.Find ("cameraPos").transform.rotation;
		}
		else if (gameState == "play" && GameObject.Find ("cameraPos") != null) {

			transform.position = GameObject.Find ("cameraPos").transform.position;
			transform.rotation = GameObject.Find ("cameraPos").transform.rotation;
		}
	}

	private void ControlsIconVisibility (bool visible)
	{

		menuControls.enabled = visible;


		// The controls image is stretched over the whole screen through its pixel inset rather
		// than through its scale.
		Vector3 newScale = new Vector3 (-0.05F, -0.05F, 0F);
		menuControls.transform.localScale = newScale;
		Rect r = new Rect (0, 0, Screen.width, Screen.height);
		menuControls.pixelInset = r;

	}

	private void DontDestroyIcons ()
	{
		DontDestroyOnLoad (allGui);
	}

	private void GamePlayIconVisibility (bool visible)
	{

		bullet.enabled = visible;
		
		health.enabled = visible;

		missle.enabled = visible;
		
		textHealth.enabled = visible;

		textAmmo.enabled = visible;

		textMissleAmmo.enabled = visible;


		// Each HUD icon is a twelfth of the screen wide and an eighth high, using integer
		// division; at 1920x1080 that is 160x135 pixels.
		bullet.pixelInset = new Rect (0, 0, Screen.width / 12, Screen.height / 8);
		health.pixelInset = new Rect (0, 0, Screen.width / 12, Screen.height / 8);
		missle.pixelInset = new Rect (0, 0, Screen.width / 12, Screen.height / 8);

		// The labels are refreshed from the player on every call, but only while an object named
		// J3 exists.
		if (gameState == "play" && GameObject.Find ("J3") != null) {

		textHealth.text = GameObject.Find ("J3").GetComponent<J3> ().GetHealth ().ToString ();
		textAmmo.text = GameObject.Find ("J3").GetComponent<J3> ().GetAmmo ().ToString ();
		textMissleAmmo.text = GameObject.Find ("J3").GetComponent<J3> ().GetMissleAmmo ().ToString ();
		}

	}

	/// <summary>
	/// LateUpdate runs after every Update of the frame, so the camera copies cameraPos after it has
	/// moved in this frame.
	/// </summary>
	void LateUpdate ()
	{

		if (gameState == "play") {

			CameraMovement ();
		}
	}

	private void MainMenuIconVisibility (bool visible)
	{	

		title.enabled = visible;
		iconStart.enabled = visible;

		iconControls.enabled = visible;
		lockOnGUI.renderer.enabled = visible;
		// The lock-on model turns 2 degrees about Y on every call, whether it is being shown or
		// hidden.
		lockOnGUI.transform.Rotate (0, 2, 0);
	}

	void MakeSelection (bool visible)
	{
		iconRetry.enabled = visible;
		iconMainMenu.enabled = visible;
	}

	/// <summary>
	/// In most states every group is set explicitly, so switching states needs no cleanup;
	/// makeSelection only shows the two choice icons and leaves the other groups as they were.
	/// </summary>
	void OnGUI ()
	{

		//main menu
		if (gameState == "mainMenu") {

			
			MainMenuIconVisibility (true);

			ControlsIconVisibility (false);

			GamePlayIconVisibility (false);

			WinCondition (false);

			MakeSelection (false);
		} 
		
		//controls
		else if (gameState == "controls") {

			// GetKey fires while escape is held, so the return to the main menu happens on the
			// first GUI pass with the key down.
			if(Input.GetKey("escape")){
				
				gameState = "mainMenu";
			}

			ControlsIconVisibility (true);
			
			MainMenuIconVisibility (false);

			GamePlayIconVisibility (false);

			WinCondition (false);

			MakeSelection (false);

		} 
		
		//game play
		else if (gameState == "play") {

			GamePlayIconVisibility (true);
			
			MainMenuIconVisibility (false);
			
			ControlsIconVisibility (false);

			MakeSelection (false);
			
			WinCondition (false);
			
			// Escape destroys the player and opens the retry or main menu choice; Update quits on
			// escape only at the main menu.
			if(Input.GetKey("escape")){
				
				Destroy(GameObject.Find ("J3"));
				
				gameState = "makeSelection";
			}

		} 

		//make selection
		else if (gameState == "makeSelection") {

			MakeSelection (true);

			// The city audio is stopped on every pass in this state, not just once.
			cityAudio.audio.Stop ();

		} 
		
		//game over
		else if (gameState == "gameOver") {

			cityAudio.audio.Stop ();

			GamePlayIconVisibility (false);
			
			MainMenuIconVisibility (false);
			
			ControlsIconVisibility (false);

			// Passing true adds the retry and main-menu icons; WinCondition itself chooses between
			// the game-over and victory images from gameState.
			WinCondition (true);
		} 
		
		//victory
		else if (gameState == "victory") {


			GamePlayIconVisibility (false);
			
			MainMenuIconVisibility (false);
			
			ControlsIconVisibility (false);

			WinCondition (true);
		}

	}

	void Start ()
	{

		// Each object is looked up twice, once to test for it and once to destroy it.
		if (GameObject.Find ("oldCamera") != null) {

			Destroy(GameObject.Find ("oldCamera"));
		}

		if (GameObject.Find ("oldGUI") != null) {
			
			Destroy(GameObject.Find ("oldGUI"));
		}

	}

	void Update ()
	{
		
		// Copies the static state into a public instance field on every frame.
		gameState2 = gameState;

		// Both calls repeat every frame, so the camera and the whole GUI tree carry over when a
		// new scene loads.
		DontDestroyOnLoad (gameObject);
		
		DontDestroyIcons ();


		//force main menu
		if (gameState == "victory" && Application.loadedLevel == 0) {

			// A victory that is still set when scene 0 is loaded is turned back into the main
			// menu.
			gameState = "mainMenu";
		}
		
		//quit game
		if (gameState == "mainMenu" && Input.GetKeyDown ("escape")) {
			
			Application.Quit ();
		}
	}

	/// <summary>
	/// In victory and gameOver the matching image is always shown and the other is hidden, and
	/// visible controls only the retry and main-menu icons. Every other state hides all four.
	/// </summary>
	void WinCondition (bool visible)
	{
		if (gameState == "victory") {

			iconVictory.enabled = true;

			menuGameOver.enabled = false;

			iconRetry.enabled = visible;
			iconMainMenu.enabled = visible;

		} else if (gameState == "gameOver") {



			menuGameOver.enabled = true;

			iconVictory.enabled = false;

			iconRetry.enabled = visible;
			iconMainMenu.enabled = visible;
		} else {

			menuGameOver.enabled = false;

			iconVictory.enabled = false;

			iconRetry.enabled = false;
			iconMainMenu.enabled = false;
		}
	}


}
