using UnityEngine;

public class bulletsound : MonoBehaviour {
	
	public AudioClip bulletfly;
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if(PlayerPrefs.GetInt("sound")==1){
		
		audio.PlayOneShot(bulletfly);
		}
	}
}
