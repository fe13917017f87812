/*
 * Restarts background audio whenever it is silent while PlayerPrefs sound is 1, and stops it when
 * sound is 2.
 */
using UnityEngine;

public class bgmusic : MonoBehaviour {
	
	public AudioClip bgmusicaud;
	
	public float clipLength;
	 
	// Update is called once per frame
	void Update () {
		
		if(PlayerPrefs.GetInt("sound")==1 ){
			
		if(!audio.isPlaying){
			audio.PlayOneShot(bgmusicaud,.5f);
			
			audio.Play();
		}
		}else if(PlayerPrefs.GetInt("sound")==2){
			audio.Stop();
			}
		
		
	
	}
}
