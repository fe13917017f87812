/*
 * Drives a running panther through the same terrain-hugging patrol as the walking controller:
 * starttarget, then target2, target3, target4 and back to starttarget, once GUI_Controller.start
 * is set. It plays Run on every leg and never pauses at a point. Each arrival starts a zero-second
 * WaitXxx coroutine, so the next stage begins on a later frame. A match on Hit_Body.killedname
 * plays Death once and counts the kill. A bullet entering its trigger marks the mission failed
 * after one second.
 */
using UnityEngine;
using System.Collections;

public class PantherRun : MonoBehaviour {

	public Transform starttarget;
	public Transform target2;
	public Transform target3;
	public Transform target4;
	public Transform myTransform;
	private float distance;
	private float distance1;
	private float distance2;
	private float distance3;
	private float distance4;
	/// <summary>
	/// Patrol stage. It is 0 during the start leg, and 1 to 4 select target2, target3, target4 and
	/// starttarget. Only the Wait coroutines set it.
	/// </summary>
	public float number;
	public bool death;
	public float rotationSpeed = 3f;
	public float movespeed = 6f;
	/// <summary>
	/// True only until starttarget is first reached. Afterwards number alone drives the loop.
	/// </summary>
	public bool starttar = true;
	public string transformname = string.Empty;
	/// <summary>
	/// Static and separate from the walking controller's flag. It is shared by all PantherRun
	/// instances and reset by each Start.
	/// </summary>
	public static bool triggerenter = false;
	/// <summary>
	/// Makes the death branch fire once, so killedBear is counted once per panther even though
	/// killedname stays equal on later frames.
	/// </summary>
	bool animstatus = true;
	void Start(){
		triggerenter = false;
		death = false;
		animstatus = true;
		transformname = myTransform.name;
	}
	
	void Update()
	{
			Vector3 pospanther = myTransform.position;		
			// The panther's height is the terrain height plus localScale.y/8, so a y scale of 8
			// gives a 1-unit lift. It is applied every frame, even when dead or before start.
			float pantheroffset = myTransform.localScale.y/8.0f;						
			myTransform.position = new Vector3(pospanther.x, Terrain.activeTerrain.SampleHeight(pospanther) + pantheroffset, pospanther.z);
			
			if(GUI_Controller.start){
				// Death is decided by name alone, so two panthers sharing a transform name would
				// both die from one match.
				if(Hit_Body.killedname == myTransform.name && animstatus){
					myTransform.animation.Play("Death");
					death = true;	
					animstatus = false;
					BearCounter.killedBear++;
   				   } 
				// Once dead, no branch below runs and the panther stays where it fell.
				if(!death){
				if(starttar){
						   

					distance = (starttarget.position - myTransform.position).magnitude;
					// The arrival radius is 5 units. A distance of exactly 5 runs neither branch,
					// and the panther holds still that frame.
					if (distance > 5)
					{
					  myTransform.animation.Play("Run");
					  Vector3 direction = starttarget.position - myTransform.position;
					  // Zeroing y keeps the turn on the horizontal plane.
					  direction.y=0;
					  // Each frame rotates a fraction rotationSpeed*deltaTime of the way toward
					  // the target; with the default speed of 3 at 30 fps, that is 0.1.
					  myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (direction), rotationSpeed*Time.deltaTime);
					  // It advances along its current facing, so the path curves while the
					  // rotation catches up. At 6 units/s and 30 fps each step is 0.2 units.
					  myTransform.position += myTransform.forward * movespeed * Time.deltaTime;
					}
					if(distance < 5){
					 starttar = false;
					 // A zero-second wait still suspends the coroutine, so number changes on a
					 // later frame. Meanwhile starttar is already false, and the start leg is
					 // never re-entered.
					 StartCoroutine(Waitone(0f));
						
					}
				      }	
				// Stage 1 runs to target2, then moves to stage 2.
				if(number == 1){
					distance1 = (target2.position - myTransform.position).magnitude;
					if (distance1 > 5)
					{
					  myTransform.animation.Play("Run");
					  Vector3 direction = target2.position - myTransform.position;
					  direction.y=0;
					  myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (direction), rotationSpeed*Time.deltaTime);
					  myTransform.position += myTransform.forward * movespeed * Time.deltaTime;
					}
					if(distance1 < 5){
					 StartCoroutine(Waittwo(0f));
						
					}
				}
				
				// Stage 2 runs to target3, then moves to stage 3.
				if(number == 2){
					distance2 = (target3.position - myTransform.position).magnitude;
					if (distance2 > 5)
					{
					  myTransform.animation.Play("Run");
					  Vector3 direction = target3.position - myTransform.position;
					  direction.y=0;
					  myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (direction), rotationSpeed*Time.deltaTime);
					  myTransform.position += myTransform.forward * movespeed * Time.deltaTime;
					}
					if(distance2 < 5){
					 StartCoroutine(Waitthree(0f));
					}
				}
				
				// Stage 3 runs to target4, then moves to stage 4.
				if(number == 3){
					distance3 = (target4.position - myTransform.position).magnitude;
					if (distance3 > 5)
					{
					  myTransform.animation.Play("Run");
					  Vector3 direction = target4.position - myTransform.position;
					  direction.y=0;
					  myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (direction), rotationSpeed*Time.deltaTime);
					  myTransform.position += myTransform.forward * movespeed * Time.deltaTime;
					}
					if(distance3 < 5){
						  StartCoroutine(Waitfour(0f));
					}
				}
				
				// Stage 4 runs back to starttarget at movespeed, unlike the walking controller's
				// fixed speed of 3.
				if(number == 4){
					distance = (starttarget.position - myTransform.position).magnitude;
					if (distance > 5)
					{
					  myTransform.animation.Play("Run");
					  Vector3 direction = starttarget.position - myTransform.position;
					  direction.y=0;
					  myTransform.rotation = Quaternion.Slerp (myTransform.rotation,Quaternion.LookRotation (direction), rotationSpeed*Time.deltaTime);
					  myTransform.position += myTransform.forward * movespeed * Time.deltaTime;
					}
					if(distance < 5){
					    // Returning to stage 1 makes the patrol loop without end.
					    StartCoroutine(Waitone(0f));
						
					}
				}
			}
			}
	}
	
	/// <summary>
	/// A Bullet-tagged collider entering the trigger is destroyed and schedules mission failure one
	/// second later.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if(col.tag == "Bullet"){
			Debug.Log("enter");
			Destroy(col.gameObject);
			triggerenter = true;
			StartCoroutine(Wait(1.0f));
			
		}
	}
	
	/// <summary>
	/// A bullet that collides physically is only removed; it changes no mission state.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.tag == "Bullet") {
			Destroy(collision.gameObject);
		}
	}
	
	/// <summary>
	/// Overwrites both mission flags after the delay, so failure wins even if complete was set in
	/// between.
	/// </summary>
	IEnumerator Wait(float waitTime) {
     	yield return new WaitForSeconds(waitTime);
		GUI_Controller.missioncomplete = false;
		GUI_Controller.missionfailed = true;
 	}
	
	IEnumerator Waitone(float waitTime) {
     	yield return new WaitForSeconds(waitTime);
		number = 1;
 	}
	IEnumerator Waittwo(float waitTime) {
     	yield return new WaitForSeconds(waitTime);
		number = 2;
 	}
	IEnumerator Waitthree(float waitTime) {
     	yield return new WaitForSeconds(waitTime);
		number = 3;
 	}
	IEnumerator Waitfour(float waitTime) {
     	yield return new WaitForSeconds(waitTime);
		number = 4;
 	}
}
