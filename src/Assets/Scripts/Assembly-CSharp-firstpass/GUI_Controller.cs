/*
 * Draws the start, failed and complete screens in a 1024x768 layout scaled to the real screen, and
 * moves on by asking for a scene load. Start clears the three static flags each time the scene
 * starts. Only the first case that holds is drawn: start not yet set, then failed, then complete.
 */
using UnityEngine;

public class GUI_Controller : MonoBehaviour {
	
	public static bool start = false;
	public static bool missioncomplete = false;
	public static bool missionfailed = false;
	
	public GUIStyle startbtn;
	public GUIStyle nextbtn;
	public GUIStyle replaybtn;
	
	public Texture completetexture;
	public Texture failedtexture;
	
	float originalWidth = 1024;  // define here the original resolution
	float originalHeight = 768; // you can use any resolution you want
	private Vector3 scale;
	
	void Start () {
		start = false;
		missioncomplete = false;
		missionfailed = false;
	}
	
	void OnGUI () {
		// At 1280x720 the scale is 1.25 by 0.9375, so the start button at 381,324 sized 262x120
		// lands at 476.25,303.75 sized 327.5x112.5.
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;
		var svMat = GUI.matrix; // save current matrix
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		if(!start){
			if(GUI.Button(new Rect(originalWidth/2 - 131, originalHeight/2 - 60, 262, 120),"",startbtn)){
				start = true;
			}
		}
		else if(missionfailed){
			GUI.DrawTexture(new Rect(originalWidth/2 - 300, 80, 600, 300),failedtexture);
			if(GUI.Button(new Rect(originalWidth/2 - 131, originalHeight/2 + 60, 262, 120),"",replaybtn)){
				Application.LoadLevel("GamePlay");
			}
		}
		else if(missioncomplete){
			GUI.DrawTexture(new Rect(originalWidth/2 - 300, 80, 600, 300),completetexture);
			if(GUI.Button(new Rect(originalWidth/2 - 131, originalHeight/2 + 60, 262, 120),"",nextbtn)){
				// PlayedLevels only ever rises: with Ducklevel 3 it becomes at least 4.
				if(PlayerPrefs.GetInt("PlayedLevels") < PlayerPrefs.GetInt("Ducklevel") + 1){
					PlayerPrefs.SetInt("PlayedLevels", PlayerPrefs.GetInt("Ducklevel") + 1);
				}
				Application.LoadLevel("Levels");
			}
		}
		GUI.matrix = svMat; // restore matrix
	}
}
