using UnityEngine;

public class bulletsound : MonoBehaviour {
	
	public AudioClip bulletfly;
	
	private bool played = false;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		// played limits the fly sound to once per object, and only while the sound setting is 1.
		if(PlayerPrefs.GetInt("sound")==1 && !played){
		
		audio.PlayOneShot(bulletfly);
		played = true;
		}
	}
}
