/*
 * Leads a zebra along a closed route of four waypoints while pinning it to the terrain. The first
 * walk goes to starttarget; from then on number picks the next point, and each arrival plays
 * idleBreathe or idleEat and starts a Wait* coroutine that sets number after two to four seconds.
 * When GUI_Controller.start is true and Hit_Body.killedname equals its name, it plays death and
 * adds one to BearCounter.killedBear. A bullet in its trigger fails the mission one second later.
 */
using UnityEngine;
using System.Collections;

public class ZebraController_1 : MonoBehaviour {


/// <summary>
/// Static, so a bullet on any ZebraController_1 sets it for all; every Start resets it.
/// </summary>
public static bool triggerenter = false;
	public Transform starttarget;
	public Transform target2;
	public Transform target3;
	public Transform target4;
	public Transform myTransform; //this transform
	private float distance;
	private float distance1;
	private float distance2;
	private float distance3;
	private float distance4;
	/// <summary>
	/// 1 = heading to target2, 2 = target3, 3 = target4, 4 = back to starttarget.
	/// </summary>
	public float number;
	public bool death;
	
	public float rotationSpeed = 3f; // How fast to rotate. 
	public float movespeed = 6f;
	/// <summary>
	/// Only the opening approach uses this; it is cleared on arrival and not set again in this
	/// class.
	/// </summary>
	public bool starttar = true;
public string transformname  = string.Empty;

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
				// Grounds the zebra: sampled height plus scale.y / 8, e.g. 0.5 for a scale of 4.
				myTransform.position = new Vector3(transf.x , (Terrain.activeTerrain.SampleHeight(transf)+ypos) , transf.z); 
		///Terrain Calculation:
		
		
		if(GUI_Controller.start){
		
	// animstatus keeps this to one death animation and one counted kill.
	if(Hit_Body.killedname == myTransform.name && animstatus){
		myTransform.animation.Play("death");
		death = true;
		animstatus = false;
		BearCounter.killedBear=BearCounter.killedBear+1;
	}

		if(!death){
		if(starttar){

		distance = (starttarget.position - myTransform.position).magnitude;
			if(distance>5){
			myTransform.animation.Play("walk");
		Vector3 dir = starttarget.position - myTransform.position;
		dir.y = 0; // keep the direction strictly horizontal
		var rot = Quaternion.LookRotation(dir);
		// Slerp toward a level look rotation, so the zebra turns gradually instead of snapping.
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, rot,rotationSpeed * Time.deltaTime);
		// Forward step is movespeed * deltaTime: 6 * 0.02 moves 0.12 units this frame.
		myTransform.position += myTransform.forward * movespeed * Time.deltaTime;
			}
			
		// Within 5 units the approach ends; clearing starttar means only one 3-second timer
		// starts.
		if(distance<5){
			          myTransform.animation.Play("idleBreathe");
			            starttar = false;
			            StartCoroutine(Waitone (3f));

			          }
			}
		
/////////////
		
		if(number ==1){		
	    distance1 = (target2.position - myTransform.position).magnitude;
		if(distance1>5){
			myTransform.animation.Play("walk");
		Vector3 dir = target2.position - myTransform.position;
		dir.y = 0; // keep the direction strictly horizontal
		var rot = Quaternion.LookRotation(dir);
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, rot,rotationSpeed * Time.deltaTime);
		myTransform.position += myTransform.forward * movespeed * Time.deltaTime;
			}
		// Checked every frame while number is 1, so timers pile up; the earliest, after 4 seconds,
		// sends it toward target3.
		if(distance1<5){
			          myTransform.animation.Play("idleBreathe");
			            StartCoroutine(Waittwo (4f));

			          }
		}
		if(number ==2){			
	    distance2 = (target3.position - myTransform.position).magnitude;
		if(distance2>5){
			myTransform.animation.Play("walk");
		Vector3 dir = target3.position - myTransform.position;
		dir.y = 0; // keep the direction strictly horizontal
		var rot = Quaternion.LookRotation(dir);
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, rot,rotationSpeed * Time.deltaTime);
		myTransform.position += myTransform.forward * movespeed * Time.deltaTime;
			}
		if(distance2<5){
			          myTransform.animation.Play("idleEat");
			            StartCoroutine(Waitthree (2f));

			          }
		}		
		if(number ==3){			
	    distance3 = (target4.position - myTransform.position).magnitude;
		if(distance3>5){
			myTransform.animation.Play("walk");
		Vector3 dir = target4.position - myTransform.position;
		dir.y = 0; // keep the direction strictly horizontal
		var rot = Quaternion.LookRotation(dir);
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, rot,rotationSpeed * Time.deltaTime);
		myTransform.position += myTransform.forward * movespeed * Time.deltaTime;
			}
		if(distance3<5){
			          myTransform.animation.Play("idleEat");
			            StartCoroutine(Waitfour(2f));

			          }
		}		
			if(number ==4){
		distance = (starttarget.position - myTransform.position).magnitude;
			if(distance>5){
			myTransform.animation.Play("walk");
		Vector3 dir = starttarget.position - myTransform.position;
		dir.y = 0; // keep the direction strictly horizontal
		var rot = Quaternion.LookRotation(dir);
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, rot,rotationSpeed * Time.deltaTime);
		// This last leg walks at 3 units per second regardless of movespeed.
		myTransform.position += myTransform.forward * 3f * Time.deltaTime;
			}
			
		if(distance<5){
			          myTransform.animation.Play("idleBreathe");
			            // After 4 seconds number becomes 1 again and the route repeats from
			            // target2.
			            StartCoroutine(Waitone (4f));

			          }
			}
////////			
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

	
	/// <summary>
	/// Marks the mission failed after the delay, whether or not the zebra has died.
	/// </summary>
	IEnumerator Wait(float waitTime) {
 	yield return new WaitForSeconds(waitTime);
			GUI_Controller.missioncomplete = false;
			GUI_Controller.missionfailed = true;
		
		
 
	}
	
	IEnumerator Waitone(float waitTime) {
 	yield return new WaitForSeconds(waitTime);
	
			number = 1f;
		
		
 
	}
	
		IEnumerator Waittwo(float waitTime) {
 	yield return new WaitForSeconds(waitTime);
	
			number = 2f;
		
		
 
	}
	
		IEnumerator Waitthree(float waitTime) {
 	yield return new WaitForSeconds(waitTime);
	
			number = 3f;
		
		
 
	}
	
		IEnumerator Waitfour(float waitTime) {
 	yield return new WaitForSeconds(waitTime);
	
			number = 4f;
		
		
 
	}
}
