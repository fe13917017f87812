/*
 * Holds a tiger idle until the player fires, then makes it charge at target and fail the mission
 * if it reaches attack range and stays alive for two seconds. During the idle phase a shot either
 * kills it, when Hit_Body.killedname matches its name, or makes it hiss and leave idle 1.6 seconds
 * later. While charging, a bullet hitting its collider pauses it with Hiss for 1.5 seconds via
 * hitstatus.
 */
using UnityEngine;
using System.Collections;

public class TigerScript1 : MonoBehaviour {

public static bool triggerenter = false;
	public Transform target;

	public Transform myTransform; //this transform
	
	private float distance;
	
	public bool death;
	
	
	public bool hitstatus;
	
	public float rotationSpeed = 3f; // How fast to rotate. 
	public float movespeed = 10f;

public string transformname  = string.Empty;

private bool animstatus = true;

/// <summary>
/// True until waitfire clears it; while true the tiger only reacts to gunfire and never moves.
/// </summary>
private bool idlestate = true;
	// Use this for initialization
	void Start () {
			idlestate  = true;
			hitstatus = false;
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
				// Subtracts the offset, so the body sits scale.y / 8 below the sampled terrain
				// height.
				myTransform.position = new Vector3(transf.x , (Terrain.activeTerrain.SampleHeight(transf)-ypos) , transf.z); 
		///Terrain Calculation:
		
		
		
		if(idlestate && !death){
			
			
			
		// The idle check does not wait for GUI_Controller.start. With no gunfire the tiger stays
		// on Idle.
		if(FPSInputController.gunfire==false){
				
				myTransform.animation.Play("Idle");
				
				
				}
		if(FPSInputController.gunfire==true){
				if(Hit_Body.killedname == myTransform.name){
				
						if(animstatus){
					myTransform.animation.Play("Death");
					death = true;
					animstatus = false;
					BearCounter.killedBear=BearCounter.killedBear+1;
							}
					}
				else{
				// A shot aimed elsewhere starts waitfire; this repeats each frame gunfire stays
				// true, but every timer only clears idlestate.
				myTransform.animation.Play("Hiss");
				StartCoroutine(waitfire ());
				}
				}
		
		}

		if(!idlestate && GUI_Controller.start){
		
	if(Hit_Body.killedname == myTransform.name && animstatus){
		myTransform.animation.Play("Death");
		death = true;
		animstatus = false;
		BearCounter.killedBear=BearCounter.killedBear+1;
	}

		if(!death){
			if(!hitstatus){
		distance = (target.position - myTransform.position).magnitude;
			// Beyond 8 units it runs at movespeed; at 8 or closer it attacks.
			if(distance>8){
			myTransform.animation.Play("Run");
		Vector3 dir = target.position - myTransform.position;
		dir.y = 0; // keep the direction strictly horizontal
		var rot = Quaternion.LookRotation(dir);
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, rot,rotationSpeed * Time.deltaTime);
		myTransform.position += myTransform.forward * movespeed * Time.deltaTime;
			}
			
		if(distance<=8){
			          myTransform.animation.Play("Attack");
			          // Each frame in range starts another 2-second timer; any that finishes while
			          // death is false fails the mission.
			          StartCoroutine(Waitone(2f));

			          }
		}else{
		
		
		StartCoroutine(waithit ());
		}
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
			// Pauses the charge: Update then calls waithit instead of moving.
			hitstatus = true;
        }
    }

	
	IEnumerator Wait(float waitTime) {
 	yield return new WaitForSeconds(waitTime);
	
			GUI_Controller.missioncomplete = false;
			
			GUI_Controller.missionfailed = true;
			
		
		
 
	}
	
	IEnumerator Waitone(float waitTime) {
 	yield return new WaitForSeconds(waitTime);
	
 	if(!death){
		
		
		
			GUI_Controller.missioncomplete = false;
			
			GUI_Controller.missionfailed = true;
			
			}
 
	}
	
	IEnumerator waithit() {
		myTransform.animation.Play("Hiss");
 	yield return new WaitForSeconds(1.5f);
	
			
			hitstatus = false;
			
		
		
 
	}
	
		IEnumerator waitfire() {
 	yield return new WaitForSeconds(1.6f);
			
			idlestate = false;
			
		
		
 
	}
	
}
