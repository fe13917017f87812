/*
 * Keeps a stationary animal on the terrain and, once GUI_Controller.start is true, plays its Death
 * animation and counts one kill when Hit_Body.killedname matches its name. A bullet entering its
 * trigger fails the mission after one second; one striking its collider is only destroyed.
 */
using UnityEngine;
using System.Collections;

public class TigerController2 : MonoBehaviour {


/// <summary>
/// Shared by all instances; each Start clears it.
/// </summary>
public static bool triggerenter = false;

	public Transform myTransform; //this transform

	
	public bool death;

private string transformname  = string.Empty;

private bool animstatus = true;

	// Use this for initialization
	void Start () {
	
		triggerenter = false;
	
		death = false;
		animstatus = true;
		transformname = myTransform.name;
		
	}
	
	// Update is called once per frame
	void Update () {
		///Terrain Calculation:
				Vector3 transf = myTransform.position; 
				float ypos =((myTransform.localScale.y)/8f);
				// Subtracts an eighth of the vertical scale, so a scale of 4 sits 0.5 units below
				// the sampled terrain height.
				myTransform.position = new Vector3(transf.x , (Terrain.activeTerrain.SampleHeight(transf)-ypos) , transf.z); 
		///Terrain Calculation:
		
		if(GUI_Controller.start){
		
	if(Hit_Body.killedname == myTransform.name && animstatus){
		myTransform.animation.Play("Death");
		death = true;
		animstatus = false;
		BearCounter.killedBear=BearCounter.killedBear+1;
	}
	}
}
		
	void OnTriggerEnter(Collider col) { 

		if(col.tag == "Bullet"){
			
			Destroy(col.gameObject);
			
			triggerenter = true;
			
			
				StartCoroutine(Wait (1f));
		}
		

					
	}

	
	void OnCollisionEnter(Collision collision) {
        
        if (collision.gameObject.tag == "Bullet") {

			Destroy(collision.gameObject);

        }
    }

	
	IEnumerator Wait(float waitTime) {
 	yield return new WaitForSeconds(waitTime);
	
			GUI_Controller.missioncomplete = false;
			
			GUI_Controller.missionfailed = true;
			
		
		
 
	}
	
	
}
