/*
 * Drives a bear that idles until FPSInputController.gunfire is set, then either takes the shot,
 * when Hit_Body.killedname matches its name, or roars and leaves the idle state 1.6 seconds later
 * through waitfire. Once out of idle it chases the target while GUI_Controller.start is set.
 * Bullet collisions raise count and hitstatus, which become a hit reaction or, from two hits, a
 * single death that bumps BearCounter.killedBear. Biting or a bullet entering a trigger leads to
 * mission failure.
 */
using UnityEngine;
using System.Collections;

public class BearIdle : MonoBehaviour {
	public Transform target;
	
	public float rotationSpeed = 3f;
	public float movespeed=10f;
	public Transform myTransform;
	private float distance;
	public bool death;
	public static bool triggerenter=false;
	public int count;
	public bool hitstatus;
	private bool idlestate=true;
	public string transformname=string.Empty;
	private bool animstatus=true;
	void Start () {
		idlestate=true;
		count=0;
		hitstatus=false;
		triggerenter=false;
		death=false;
		animstatus=true;
		transformname=myTransform.name;
	}
	void Update () {

		Vector3 v_pos = myTransform.position;
		float ypos = myTransform.localScale.y / 8;
		myTransform.position = new Vector3(v_pos.x, Terrain.activeTerrain.SampleHeight(v_pos) + ypos, v_pos.z);
		// The idle branch does not check GUI_Controller.start; only the chase branch below does.
		if(idlestate&&!death){
			if(!FPSInputController.gunfire){
				myTransform.animation.Play("idle4Legs");
			}
			if(FPSInputController.gunfire){
				if(Hit_Body.killedname==myTransform.name){
					if(count>=2){
				if(animstatus){
					myTransform.animation.Play("4LegsDeath");
					death=true;
					animstatus=false;
					BearCounter.killedBear++;
				}
				}else{
					
					if(hitstatus){
						StartCoroutine(waithit());
					}
				}
				}else{
					// A shot that names another object restarts waitfire on every such frame; the
					// first one to finish ends idling for good.
					myTransform.animation.Play("2LegsRoar");
					StartCoroutine(waitfire());
				}
			}
		
		}
		if(!idlestate&&GUI_Controller.start){
			// Out of idle, hits are handled from count alone, with no name check against
			// Hit_Body.killedname.
			if(count>=2){
				if(animstatus){
					myTransform.animation.Play("4LegsDeath");
					death=true;
					animstatus=false;
					BearCounter.killedBear++;
				}
				}else{
					
					if(hitstatus){
						StartCoroutine(waithit());
					}
				}
			if(!death&&!hitstatus){
				distance=(target.position-myTransform.position).magnitude;
				if(distance>10){
					myTransform.animation.Play("run");
					Vector3 direction = target.position - myTransform.position;
					direction.y = 0;
					myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
					myTransform.position +=myTransform.forward*movespeed*Time.deltaTime;
				}		
				
				// Each frame within 10 units starts a new Waitone; failure comes two seconds later
				// unless death is set by then.
				if(distance<10){
					myTransform.animation.Play("2LegsBiteAttack");
					StartCoroutine(Waitone(2.0F));
				}
			}
		}
				
	}
	IEnumerator Waitone( float waitTime) {
           yield return new WaitForSeconds(waitTime);
         	if(!death){
				GUI_Controller.missioncomplete=false;
         		GUI_Controller.missionfailed=true;
			}
		  	
}
	IEnumerator waithit(){
		myTransform.animation.Play("4LegsGetHit");
		// Chasing resumes once hitstatus clears after this 0.3 second pause.
		yield return new WaitForSeconds(0.3f);
		hitstatus=false;
	
	}
	IEnumerator waitfire(){
		yield return new WaitForSeconds(1.6f);
		idlestate=false;
	
	}
	
		
	void OnTriggerEnter(Collider col)
	{
				
		if(col.tag=="Bullet")
			{
				Destroy(col.gameObject);
				triggerenter=true;
				StartCoroutine(Wait(1.0F));
				

			}			
			
	}
	void OnCollisionEnter(Collision collision) {
        if(collision.gameObject.tag=="Bullet")
			{
				Destroy(collision.gameObject);
				hitstatus=true;
				count=count+1;
				
				

			}
    }
	/// <summary>
	/// Fails the mission one second after a bullet enters a trigger, whether or not the bear has
	/// died.
	/// </summary>
	IEnumerator Wait( float waitTime) {
           yield return new WaitForSeconds(waitTime);
         	GUI_Controller.missioncomplete=false;
         	GUI_Controller.missionfailed=true;
		  	
}}
