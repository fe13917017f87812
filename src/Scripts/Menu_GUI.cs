/*
 * Draws the animated main menu on a 1024×768 virtual canvas and handles its buttons. Update slides
 * the title down and the buttons in from the right in sequence. Each button starts moving only
 * after the one before it reaches its resting offset, chained through the moreactive, rateactive
 * and soundactive flags. OnGUI draws at those offsets. Play loads the Levels scene, two buttons
 * open external store pages, and the sound button toggles the shared sound preference between 1
 * and 2. Start also shows a StartApp ad.
 */
using UnityEngine;
using System.Collections;
using StartApp;

public class Menu_GUI : MonoBehaviour {
	
	int sound = 1;
	public float originalWidth = 1024;  // define here the original resolution
	public float originalHeight = 768; // you can use any resolution you want
	public Vector3 scale;
	public AudioClip btnsound;

	public GUIStyle play;
	public GUIStyle rate;
	public GUIStyle more;	
	public GUIStyle soundon;
	public GUIStyle soundoff;	
	
	public Texture bg;
	public Texture title;
	bool moreactive,rateactive,soundactive;
	/// <summary>
	/// Each value is subtracted from a reference x, so a larger value places the button further
	/// left. Play starts at 512 - (-500) = 1012 and slides left as the value grows.
	/// </summary>
	float Buttonplay =-500, Buttonmore =-500, Buttonrate =-500, Buttonsound =-10;
	float logoanimation = -300;
	
	void Awake(){
		
		// Awake resets the animation state so the slide-in replays each time the scene is loaded.
		Buttonplay =-500; Buttonmore =-500; Buttonrate =-500; Buttonsound =-10;
		logoanimation = -300;
		moreactive = false;
		rateactive = false;
		soundactive = false;
		}
	void Start () {
	  // An unset preference reads 0 and is turned into 1, so sound defaults to on.
	  if(PlayerPrefs.GetInt("sound") == 0){
			PlayerPrefs.SetInt("sound" , 1);		
		}
	  StartAppWrapper.init();
	  StartAppWrapper.loadAd();
	  // StartApp loads, shows, then loads again, so a new ad is ready after the one just shown.
	  StartAppWrapper.showAd();
	  StartAppWrapper.loadAd();
	}
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)) {
 			Application.Quit();
		}
		// The title drops from -300 to 60 at 400 units/s, which takes 0.9 s, and is clamped at 60.
		if(logoanimation<60)
		   logoanimation = logoanimation + Time.deltaTime * 400;
		else if(logoanimation>=60)
			logoanimation = 60;
		
		// Play slides at 500/s from -500 to 131, about 1.26 s. On arrival it unlocks the More
		// animation.
		if(Buttonplay <131){
						Buttonplay += Time.deltaTime * 500;			
		}
			
		  else if(Buttonplay >=131){
			      Buttonplay = 131;
			      moreactive = true;						
		  }
		
		// More moves at 600/s up to 210, about 1.18 s, then unlocks Rate.
		if(moreactive){
			    if(Buttonmore < 210)
						  Buttonmore = Buttonmore + Time.deltaTime * 600;
			    else if(Buttonmore >= 210){
				          Buttonmore = 210;
			              rateactive = true;				
                       }
		}
		
		// Rate moves at 650/s up to 109, about 0.94 s, then unlocks the sound button.
		if(rateactive){
			    if(Buttonrate < 109)
						  Buttonrate = Buttonrate + Time.deltaTime * 650;
			    else if(Buttonrate >= 109){
				          Buttonrate = 109;
			              soundactive = true;				
                       }
		}
		
		if(soundactive){
			    // The sound button's x is 1024 minus this value, so it moves from 1034, just off
			    // the right edge, to 884 in about 0.21 s.
			    if(Buttonsound < 140)
						  Buttonsound = Buttonsound + Time.deltaTime * 700;
			    else if(Buttonsound >= 140){
				          Buttonsound = 140;				
                       }
		}
		
	}
	
	void OnGUI(){
		// The screen size over the design size gives the GUI scale. A 1280×960 screen gives 1.25
		// on each axis.
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;
		var svMat = GUI.matrix; // save current matrix
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
	
		GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),bg);
		GUI.DrawTexture(new Rect(originalWidth/2 -300,logoanimation,640,315),title);
		
		if(GUI.Button(new Rect(originalWidth/2 - Buttonplay,originalHeight/2,262,120),"",play)){
			if(PlayerPrefs.GetInt("sound") == 1)
			{				
				// The coroutine plays the click at once. Its 2.5-second wait does not delay the
				// scene load below.
				StartCoroutine(waitforsound());
			}	
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
			Handheld.StartActivityIndicator();
			Application.LoadLevel("Levels");


		}
		if(GUI.Button(new Rect(originalWidth/2 - Buttonmore,originalHeight/2 +130,420,96),"",more)){
			if(PlayerPrefs.GetInt("sound") == 1)
			{				
				audio.PlayOneShot(btnsound);
			}
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		}
		if(GUI.Button(new Rect(originalWidth/2 - Buttonrate,originalHeight/2 + 240,218,94),"",rate)){
			if(PlayerPrefs.GetInt("sound") == 1)
			{				
				audio.PlayOneShot(btnsound);
			}
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.jungle.birds.sniper.hunting");
		}
		// The sound button's style follows the stored preference, so its icon updates on the frame
		// after a toggle.
		if(GUI.Button(new Rect(originalWidth - Buttonsound,originalHeight - 130,110,110),"",PlayerPrefs.GetInt("sound") == 1 ? soundon : soundoff)){
			// It toggles between 1 (on) and 2 (off). Writing 2 instead of 0 keeps Start from
			// resetting the value to on.
			PlayerPrefs.SetInt("sound" , PlayerPrefs.GetInt("sound") == 1 ? 2 : 1);
		}
		
		GUI.matrix = svMat; // restore matrix
		
	}
	/// <summary>
	/// Plays the click, then waits 2.5 seconds with nothing after, so the wait has no effect on
	/// callers.
	/// </summary>
	IEnumerator waitforsound(){
		audio.PlayOneShot(btnsound);
		yield return new WaitForSeconds(2.5f);		
	}
}
