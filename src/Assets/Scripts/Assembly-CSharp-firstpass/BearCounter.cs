using UnityEngine;

public class BearCounter : MonoBehaviour {
	
	public static int killedBear = 0;
	public int totalBear; //how many animals the level asks for
	
	void Start () {
		killedBear = 0;
	}
	
	void Update () {
		if(killedBear >= totalBear && !GUI_Controller.missionfailed){
			GUI_Controller.missioncomplete = true;
		}
	}
}
