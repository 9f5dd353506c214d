/*
 * Damage and effect volume for player skills, with behaviour chosen by skilltype. Trigger events
 * keep collidersInside as the list of Mob-tagged objects currently overlapping. PowerShot and
 * GradStrel damage a mob once as it enters, area damages every listed mob once per second from
 * Update, and ward toggles mob invisibility on entry and exit. Non-ward skills destroy themselves
 * after deactivateAfterTime seconds, while a ward lasts 30 seconds and clears invisibility before
 * it is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillDamage : MonoBehaviour {

	
	public float arrowdamagemultiper;
	
	public GameObject owner;
	
	public float damage;

	public float deactivateAfterTime;
	float TimerDamage;
	float timerDeactivateSkill;

	public List<GameObject> collidersInside = new List<GameObject>();
	public SkillType skilltype;

	public enum SkillType {PowerShot, GradStrel, area, shoot, ult, ward};


	/// <summary>
	/// Sets the damage and the owner that are passed on to TakeDamageMob, and the integer damage is
	/// stored as a float.
	/// </summary>
	public void ConfigureSkill(int arrowdamage, GameObject arrowowner)
	{

		owner = arrowowner;
		damage = arrowdamage;

	}
//если это ward то временное появление
		void Start(){
		if(skilltype == SkillType.ward){
			StartCoroutine(WardTimer());
		}
	}
		IEnumerator WardTimer(){
		yield return new WaitForSeconds(30f);
		Inviz();
		
		Destroy(gameObject);
		}

	void Update () {

		TimerDamage+=Time.deltaTime;
		timerDeactivateSkill+=Time.deltaTime;
		switch (skilltype){

		case SkillType.area:

			// TimerDamage counts from spawn, so the first area hit lands one second after spawn.
			if(TimerDamage>=1){

			TimerDamage=0;

			
			foreach (GameObject collider1 in collidersInside){
						
						// Destroyed mobs stay in the list and compare equal to null, so they are
						// skipped.
						if(collider1 == null){
						continue;
						}
						collider1.gameObject.GetComponent<MobHP>().TakeDamageMob(damage, owner);

					}

			}

			break;


		}


			// A deactivateAfterTime of 0 destroys a non-ward skill on its first frame.
			if(timerDeactivateSkill >= deactivateAfterTime && skilltype != SkillType.ward){

			Destroy(gameObject);

			}


		}



	void OnDisable () {

		switch (skilltype){

		case SkillType.PowerShot:

	GetComponent<Rigidbody>().velocity = Vector3.zero;


	break;

	}
			}	


	void OnTriggerEnter( Collider collider )
	{

		// An object is handled once while it stays inside, and entering again after an exit counts
		// anew.
		if(collidersInside.Contains(collider.gameObject) == false){

			if (collider.gameObject.tag == "Mob"){

				collidersInside.Add(collider.gameObject);
				
				
				switch (skilltype){
					
				case SkillType.PowerShot:
					collider.GetComponent<MobHP>().TakeDamageMob(damage, owner);

					break;


				
				case SkillType.GradStrel:

					collider.GetComponent<MobHP>().TakeDamageMob(damage, owner);

					break;

					
				
					case SkillType.ward:

					collider.GetComponent<MobsAI>().InvizTrue();

					break;
					
					
				}
				
		}
			}
	}

	void OnTriggerExit( Collider collider )
	{

		if(collidersInside.Contains(collider.gameObject) == true){


		if(collider.gameObject.tag == "Mob"){			


			switch (skilltype){

				
				case SkillType.ward:
				
				collider.GetComponent<MobsAI>().InvizFalse();

				break;
				
			}
			
			collidersInside.Remove(collider.gameObject);


			

		}
				}

	}


void Inviz(){

			foreach (GameObject collider1 in collidersInside){

			if(collider1 == null){
			continue;
			}	
			collider1.gameObject.GetComponent<MobsAI>().InvizFalse();

		}
	}
}
