/*
 * Raises the shared gunfire flag when Fire1 is pressed; Start clears it.
 */
using UnityEngine;

public class FPSInputController : MonoBehaviour {
	
	public static bool gunfire = false;
	
	void Start () {
		gunfire = false;
	}
	
	void Update () {
		if(Input.GetButtonDown("Fire1")){
			gunfire = true;
		}
	}
}
