/*
 * Draws the level selection screen on a 1024×768 virtual canvas scaled to the real screen, and
 * starts the ad SDKs as the scene wakes. The highest unlocked level is read once from the
 * PlayedLevels preference. Level n gets a live button only when that value is at least n;
 * otherwise a locked button is drawn. Picking a level plays the click sound if sound is on and
 * shows an ad. It then stores the choice in Ducklevel and loads the GamePlay scene. The back
 * button loads MainMenu without an ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using StartApp;
using Heyzap;

public class LevelSelect : MonoBehaviour {
	
	public AudioClip btnsound;
	public Texture bg;
	public Texture selecttext;
	
	public GUIStyle LvlStyle1;
	public GUIStyle LvlStyle2;
	public GUIStyle LvlStyle3;
	public GUIStyle LvlStyle4;
	public GUIStyle LvlStyle5;
	public GUIStyle LvlStyle6;
	public GUIStyle LvlStyle7;
	public GUIStyle LvlStyle8;
	public GUIStyle LvlStyle9;
	public GUIStyle LvlStyle10;
	
	public GUIStyle Lockedstyle;
	public GUIStyle backbtn;
	
	/// <summary>
	/// Layout coordinates below are in this 1024×768 space. OnGUI scales them to the actual screen.
	/// </summary>
	float originalWidth = 1024;  // define here the original resolution
	float originalHeight = 768; // you can use any resolution you want
	private Vector3 scale;
	/// <summary>
	/// Read only in Awake, so levels unlocked while this scene is open appear after it is reloaded.
	/// </summary>
	private int levelplayed;
	
	void Awake(){
		// Heyzap is started and its interstitial shown before anything else in Awake, so an ad can
		// appear as the screen opens.
		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID",HeyzapAds.FLAG_NO_OPTIONS); //Enables Heyzap mediation
		HZInterstitialAd.Show();
		// Unity Ads is initialised only where the platform supports it. Advertisement.Show is
		// still called later without this check.
		if (Advertisement.isSupported) {
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
		}
		// GetInt returns 0 for a missing key, so a first launch reads 0.
		levelplayed = PlayerPrefs.GetInt("PlayedLevels");
		
		// A first launch writes 1, so level 1 is counted as unlocked and later comparisons start
		// from a known value.
		if(levelplayed == 0){
			PlayerPrefs.SetInt("PlayedLevels",1);
			levelplayed=1;
		}
		
		// The StartApp wrapper is initialised and preloaded here so that showAd on levels 3, 6 and
		// 7 has an ad ready.
		StartAppWrapper.init();
		StartAppWrapper.loadAd();
	}
	void OnGUI () {
		
		// The screen size is divided by the 1024×768 design size. A 2048×1536 screen gives a scale
		// of 2 on both axes, doubling every rect below.
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;
		// The matrix is saved so it can be restored at the end of OnGUI, keeping other GUI code
		// from inheriting this scale.
		var svMat = GUI.matrix; // save current matrix
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),bg);
		GUI.DrawTexture(new Rect(originalWidth - 400,80,350,79),selecttext);
		
		// Level 1 is always available. The first row of buttons sits at y = 768/2 - 110 = 274,
		// with x at 70, 250, 430, 610 and 790.
		if(GUI.Button(new Rect(70, (originalHeight/2) - 110, 120, 100),"",LvlStyle1)){
			
			// Sound preference values are 1 for on and 2 for off, with 0 meaning unset. The click
			// plays only on 1.
			if (PlayerPrefs.GetInt("sound") == 1) {
				// PlayOneShot runs as soon as the coroutine starts. The 2-second wait does not
				// hold the LoadLevel call that follows on the same frame.
				StartCoroutine(waitforsound());
			}
			Advertisement.Show();
			
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
			Handheld.StartActivityIndicator();
			// Ducklevel is the only value handed to the GamePlay scene to say which level was
			// chosen.
			PlayerPrefs.SetInt("Ducklevel",1);
			Application.LoadLevel("GamePlay");									
		}
		
		// Level 2 unlocks once PlayedLevels reaches 2 or more. Levels 3 to 10 follow the same
		// pattern, each with its own threshold.
		if(levelplayed >= 2){
			if(GUI.Button(new Rect(250, (originalHeight/2) - 110, 120, 100),"",LvlStyle2)){
				
				if (PlayerPrefs.GetInt("sound") == 1) {
					StartCoroutine(waitforsound());
				}
				Advertisement.Show();
			
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				PlayerPrefs.SetInt("Ducklevel",2);
				Application.LoadLevel("GamePlay");			
			}
		}
		else{
			// The locked button's return value is ignored, so clicking it does nothing.
			GUI.Button(new Rect(250, (originalHeight/2) - 110, 120, 100),"",Lockedstyle);
		}
		
		if(levelplayed >= 3){
			if(GUI.Button(new Rect(430, (originalHeight/2) - 110, 120, 100),"",LvlStyle3)){
				// Levels 3, 6 and 7 show the StartApp ad instead of Unity Ads, then load the next
				// one straight away.
				StartAppWrapper.showAd();
				StartAppWrapper.loadAd();
				if (PlayerPrefs.GetInt("sound") == 1) {
					StartCoroutine(waitforsound());
				}
				
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				PlayerPrefs.SetInt("Ducklevel",3);
				Application.LoadLevel("GamePlay");			
			}
		}
		else{
			GUI.Button(new Rect(430, (originalHeight/2) - 110, 120, 100),"",Lockedstyle);
		}
		
		if(levelplayed >= 4){
			if(GUI.Button(new Rect(610, (originalHeight/2) - 110, 120, 100),"",LvlStyle4)){
				
				if (PlayerPrefs.GetInt("sound") == 1) {
					StartCoroutine(waitforsound());
				}
				Advertisement.Show();
			
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				PlayerPrefs.SetInt("Ducklevel",4);
				Application.LoadLevel("GamePlay");			
			}
		}
		else{
			GUI.Button(new Rect(610, (originalHeight/2) - 110, 120, 100),"",Lockedstyle);
		}
		
		if(levelplayed >= 5){
			if(GUI.Button(new Rect(790, (originalHeight/2) - 110, 120, 100),"",LvlStyle5)){
				
				if (PlayerPrefs.GetInt("sound") == 1) {
					StartCoroutine(waitforsound());
				}
				Advertisement.Show();
				
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				PlayerPrefs.SetInt("Ducklevel",5);
				Application.LoadLevel("GamePlay");			
			}
		}
		else{
			GUI.Button(new Rect(790, (originalHeight/2) - 110, 120, 100),"",Lockedstyle);
		}
		
		if(levelplayed >= 6){
			// The second row sits at y = 768/2 + 40 = 424 and reuses the first row's x positions.
			if(GUI.Button(new Rect(70, (originalHeight/2) + 40, 120, 100),"",LvlStyle6)){
				
				StartAppWrapper.showAd();
				StartAppWrapper.loadAd();
				if (PlayerPrefs.GetInt("sound") == 1) {
					StartCoroutine(waitforsound());
				}
				
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				PlayerPrefs.SetInt("Ducklevel",6);
				Application.LoadLevel("GamePlay");			
			}
		}
		else{
			GUI.Button(new Rect(70, (originalHeight/2) + 40, 120, 100),"",Lockedstyle);
		}
		
		if(levelplayed >= 7){
			if(GUI.Button(new Rect(250, (originalHeight/2) + 40, 120, 100),"",LvlStyle7)){
				
				if (PlayerPrefs.GetInt("sound") == 1) {
					StartCoroutine(waitforsound());
				}
				StartAppWrapper.showAd();
				StartAppWrapper.loadAd();
				
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				PlayerPrefs.SetInt("Ducklevel",7);
				Application.LoadLevel("GamePlay");			
			}
		}
		else{
			GUI.Button(new Rect(250, (originalHeight/2) + 40, 120, 100),"",Lockedstyle);
		}
		
		if(levelplayed >= 8){
			if(GUI.Button(new Rect(430, (originalHeight/2) + 40, 120, 100),"",LvlStyle8)){
				
				// On levels 8 and 9 the ad is shown before the click sound rather than after. Both
				// still happen on the same frame.
				Advertisement.Show();
				if (PlayerPrefs.GetInt("sound") == 1) {
					StartCoroutine(waitforsound());
				}
				
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				PlayerPrefs.SetInt("Ducklevel",8);
				Application.LoadLevel("GamePlay");			
			}
		}
		else{
			GUI.Button(new Rect(430, (originalHeight/2) + 40, 120, 100),"",Lockedstyle);
		}
		
		if(levelplayed >= 9){
			if(GUI.Button(new Rect(610, (originalHeight/2) + 40, 120, 100),"",LvlStyle9)){
				
				Advertisement.Show();
				if (PlayerPrefs.GetInt("sound") == 1) {
					StartCoroutine(waitforsound());
				}
				
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				PlayerPrefs.SetInt("Ducklevel",9);
				Application.LoadLevel("GamePlay");			
			}
		}
		else{
			GUI.Button(new Rect(610, (originalHeight/2) + 40, 120, 100),"",Lockedstyle);
		}
		
		if(levelplayed >= 10){
			if(GUI.Button(new Rect(790, (originalHeight/2) + 40, 120, 100),"",LvlStyle10)){
				
				if (PlayerPrefs.GetInt("sound") == 1) {
					StartCoroutine(waitforsound());
				}
				Advertisement.Show();
				
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				PlayerPrefs.SetInt("Ducklevel",10);
				Application.LoadLevel("GamePlay");			
			}
		}
		else{
			GUI.Button(new Rect(790, (originalHeight/2) + 40, 120, 100),"",Lockedstyle);
		}
		
		// The back button sits at the top left, outside the level grid.
		if(GUI.Button(new Rect(30, 80, 132, 104),"",backbtn)){
			
			if (PlayerPrefs.GetInt("sound") == 1) {
				StartCoroutine(waitforsound());
			}
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
			Handheld.StartActivityIndicator();
			// No ad is shown and Ducklevel is left as it was when returning to the menu.
			Application.LoadLevel("MainMenu");					
		}
		// Restoring the saved matrix undoes the scaling set at the start of OnGUI.
		GUI.matrix = svMat; // restore matrix
	}
	/// <summary>
	/// Plays the click sound, then waits 2 seconds. Nothing runs after the wait.
	/// </summary>
	IEnumerator waitforsound(){
		audio.PlayOneShot(btnsound);
		yield return new WaitForSeconds(2.0f);		
	}
}
