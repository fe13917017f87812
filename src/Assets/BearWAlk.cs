/*
 * Walks a bear around a loop of four waypoints while GUI_Controller.start is set, and switches to
 * chasing the player after its first hit. The field number picks the current leg: coming within 5
 * units of a point starts a coroutine that advances number after its delay. The route therefore
 * runs starttarget, target2, target3, target4 and back to starttarget, and then repeats from
 * target2. Hits and death follow the same count and Hit_Body.killedname rules as the other bears,
 * and biting or a bullet trigger leads to mission failure.
 */
using UnityEngine;
using System.Collections;

public class BearWAlk : MonoBehaviour {
	public Transform starttarget;
	public Transform target2;
	public Transform target3;
	public Transform target4;
	
	public float rotationSpeed = 3f;
	public float movespeed=6f;
	public Transform myTransform;
	public Transform player;
	private float distance,distance1,distance2,distance3,distance4;
	public static bool triggerenter=false;
	/// <summary>
	/// The current patrol leg; legs 1 to 4 are walked only once Waitone sets it to 1.
	/// </summary>
	public float number;
	public bool death;
	public int count;
	public bool hitstatus;
	public string transformname=string.Empty;
	private bool attackmode;
	private bool animstatus=true;
	/// <summary>
	/// True only for the first approach to starttarget; later returns go through leg 4.
	/// </summary>
	public bool starttar=true;
	void Start () {
		count=0;
		hitstatus=false;
		attackmode=false;
		triggerenter=false;
		death=false;
		animstatus=true;
		transformname=myTransform.name;
	}
	void Update () {

		Vector3 v_pos = myTransform.position;
		float ypos = myTransform.localScale.y / 8;
		myTransform.position = new Vector3(v_pos.x, Terrain.activeTerrain.SampleHeight(v_pos) + ypos, v_pos.z);



		if(GUI_Controller.start){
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
			}
			if(!death){
			// attackmode is never cleared once waithit sets it. This branch ignores hitstatus, and
			// it runs at a fixed speed of 10 rather than movespeed.
			if(attackmode){
				distance=(player.position-myTransform.position).magnitude;
				if(distance>10){
					myTransform.animation.Play("run");
					Vector3 direction = player.position - myTransform.position;
					direction.y = 0;
					myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
					myTransform.position +=myTransform.forward*10*Time.deltaTime;
				}
				if(distance<10){
					myTransform.animation.Play("2LegsBiteAttack");
					// Started every frame within 10 units; fails the mission two seconds later
					// unless death is set.
					StartCoroutine(Waitattack(2.0F));
				}
			}
				if(!attackmode&&!hitstatus){
				if(starttar){
				distance=(starttarget.position-myTransform.position).magnitude;
			// At exactly 5 units neither test passes, so the bear stands in place.
			if(distance>5){
					myTransform.animation.Play("walk");
					Vector3 direction = starttarget.position - myTransform.position;
					direction.y = 0;
					myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
					myTransform.position +=myTransform.forward*movespeed*Time.deltaTime;
				}		
				
				// starttar is cleared at once, so the roar plays once and a single Waitone starts;
				// the bear waits 2.02 seconds before leg 1.
				if(distance<5){
					myTransform.animation.Play("4LegsRoar");
					starttar=false;
					StartCoroutine(Waitone(2.02F));
				}
				}
				if(number==1){
				distance1=(target2.position-myTransform.position).magnitude;
			if(distance1>5){
					myTransform.animation.Play("walk");
					Vector3 direction = target2.position - myTransform.position;
					direction.y = 0;
					myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
					myTransform.position +=myTransform.forward*movespeed*Time.deltaTime;
				}		
				
				if(distance1<5){
					// Each frame in range starts another Waittwo; number changes only when one
					// resumes, so several may start first.
					StartCoroutine(Waittwo(0F));
				}
				}
				if(number==2){
				distance2=(target3.position-myTransform.position).magnitude;
			if(distance2>5){
					myTransform.animation.Play("walk");
					Vector3 direction = target3.position - myTransform.position;
					direction.y = 0;
					myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
					myTransform.position +=myTransform.forward*movespeed*Time.deltaTime;
				}		
				if(distance2<5){
					// The roar and Waitthree repeat every frame in range until number becomes 3,
					// about 2.02 seconds later.
					myTransform.animation.Play("4LegsRoar");
					StartCoroutine(Waitthree(2.02F));
				}
				}
				if(number==3){
				distance3=(target4.position-myTransform.position).magnitude;
			if(distance3>5){
					myTransform.animation.Play("walk");
					Vector3 direction = target4.position - myTransform.position;
					direction.y = 0;
					myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
					myTransform.position +=myTransform.forward*movespeed*Time.deltaTime;
				}		
				
				if(distance3<5){
					StartCoroutine(Waitfour(0F));
				}
				}
				if(number==4){
				distance=(starttarget.position-myTransform.position).magnitude;
			if(distance>5){
					myTransform.animation.Play("walk");
					Vector3 direction = starttarget.position - myTransform.position;
					direction.y = 0;
					myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
					// The return leg moves at a fixed 3 units per second instead of movespeed.
					myTransform.position +=myTransform.forward*3*Time.deltaTime;
				}		
				
				if(distance<5){
					// Setting number back to 1 closes the loop toward target2.
					StartCoroutine(Waitone(0F));
				}
				}
			}
			}
		}
				
	}
	IEnumerator Waitattack( float waitTime) {
           yield return new WaitForSeconds(waitTime);
         	if(!death){
			GUI_Controller.missioncomplete=false;
         	GUI_Controller.missionfailed=true;
			}
		  	
}
	/// <summary>
	/// Fails the mission one second after a bullet enters a trigger, whether or not the bear died.
	/// </summary>
	IEnumerator Wait( float waitTime) {
           yield return new WaitForSeconds(waitTime);
         	GUI_Controller.missioncomplete=false;
         	GUI_Controller.missionfailed=true;
		  	
}
	IEnumerator Waitone( float waitTime) {
           yield return new WaitForSeconds(waitTime);
         	number=1;
		  	
}
	IEnumerator Waittwo( float waitTime) {
           yield return new WaitForSeconds(waitTime);
         	number=2;
		  	
}
	IEnumerator Waitthree( float waitTime) {
           yield return new WaitForSeconds(waitTime);
         	number=3;
		  	
}
IEnumerator Waitfour( float waitTime) {
           yield return new WaitForSeconds(waitTime);
         	number=4;
		  	
}
	/// <summary>
	/// The first hit switches the bear into attack mode after a 0.3 second pause.
	/// </summary>
	IEnumerator waithit(){
		myTransform.animation.Play("4LegsGetHit");
		yield return new WaitForSeconds(0.3f);
		attackmode=true;
		hitstatus=false;
	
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
	/// <summary>
	/// Update acts on count and hitstatus only while Hit_Body.killedname names this bear.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
        if(collision.gameObject.tag=="Bullet")
			{
				Destroy(collision.gameObject);
				hitstatus=true;
				count=count+1;
				
				

			}
    }
}
