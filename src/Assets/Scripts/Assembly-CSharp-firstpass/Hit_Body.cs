/*
 * Stores in a shared static the name of the animal a Bullet-tagged object body-hit.
 */
using UnityEngine;

public class Hit_Body : MonoBehaviour {
	
	public static string killedname = string.Empty;
	public Transform myTransform; //the animal
	
	void Start () {
		killedname = string.Empty;
	}
	
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "Bullet"){
			killedname = myTransform.name;
		}
	}
}
