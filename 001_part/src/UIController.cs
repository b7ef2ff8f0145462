/*
 * Start finds the AdMobUIManager object, initialises it and requests a small banner. OnGUI draws a
 * centred title with start and exit buttons stacked 60 pixels apart. Start calls OnGameOver on the
 * manager and loads scene index 1, and exit quits the application.
 */
using UnityEngine;

public class UIController : MonoBehaviour {
	public GUIStyle titleStyle;
	public GUIStyle startStyle;
	public GUIStyle exitStyle;
	
	public static GUIStyle textStyle;

	// AdMob Script !
	private AdMobUIManager adMobUIManager;

	void Start () {
		adMobUIManager = GameObject.Find("AdMobUIManager").GetComponent<AdMobUIManager>();
		adMobUIManager.Init();
		adMobUIManager.CreateSmallbanner();
		}
		
		// Update is called once per frame
		void Update () {

		}
		
		void OnGUI(){

		GUI.Label(new Rect(Screen.width/2 - 125, Screen.height/2 - 60 - 60, 250, 60), "", titleStyle);
		
		if(GUI.Button (new Rect (Screen.width/2 - 100, Screen.height/2 - 60, 200, 60), "", startStyle)){
			adMobUIManager.OnGameOver();
			Application.LoadLevel(1);
		}
		if(GUI.Button (new Rect (Screen.width/2 - 100, Screen.height/2 - 60 +60, 200, 60), "", exitStyle)){
			Application.Quit ();
		}

		}

}
