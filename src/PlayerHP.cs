/*
 * Tracks the player's health and mana and mirrors them on UI sliders and texts. Update calls Regen
 * once per second, which refills both pools up to their maximums while HP is above zero.
 * TakeDamage, MPSteal and TakeMP lower the pools. A hit from a Mob-tagged object may start a fire,
 * poison or ice coroutine that deals damage ticks or slows PlayerControl. Reaching zero HP runs
 * Death, which reports to GlobalHP and Game, disables control and collision, and hides the object
 * after two seconds.
 */
using UnityEngine;
using System.Collections;
 
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayerHP : MonoBehaviour {

	public float maxHP;
	public float currentHP;

	public float maxMP;
	public float currentMP;

	public float regenHP;
	public float regenMP;
	/// <summary>
	/// Seconds since the last regeneration tick, reset to zero each time it reaches one.
	/// </summary>
	private float timerRegen;

	private Animator anim;
	public bool isDead;
	public bool isStun;

	public GameObject p_Fire;
	public GameObject p_Zamedlenie;
	public GameObject p_Otravleniel;

	public Slider HPslider; 
	public Text HPtext; 
	public GameObject HPsliderafill;

	public Slider MPslider; 
	public Text MPtext; 
	public GameObject MPsliderfill; 

	private PlayerControl playerControl;
	private CharacterController characterController;

	private AudioSource playerAudio;
	public AudioClip[] clips; 

	// Use this for initialization
	void  Start () {

		characterController = GetComponent<CharacterController>();
		playerControl = GetComponent<PlayerControl>();

		playerAudio = GetComponent<AudioSource>();

		// Slider ranges come from the maximums, and both pools always start full whatever the
		// inspector held for currentHP and currentMP.
		HPslider.maxValue = maxHP;
		MPslider.maxValue = maxMP;

		anim = GetComponent<Animator>();

		currentHP = maxHP;
		currentMP = maxMP;
		
		HPtext.text  = currentHP.ToString() + "/" + maxHP.ToString();
		MPtext.text  = currentMP.ToString() + "/" + maxMP.ToString();

		HPslider.value = maxHP;
		MPslider.value = maxMP;
	}


	// Update is called once per frame
	void  Update () {

		timerRegen+=Time.deltaTime;

		if(isDead == true){


			playerControl.enabled = false;


		}


		// At most one Regen runs per frame. For example, 60 frames of 0.0167 s reach 1 and reset
		// the timer, and any time past one second is dropped.
		if(timerRegen>=1){

			timerRegen=0;
			Regen();

		}


	}


	void Regen (){		
				
				// A player at zero HP regenerates neither pool.
				if(currentHP > 0){
				

				if(currentMP < maxMP){
		
				currentMP+=regenMP;

				if(currentMP > maxMP){
			
				// Subtracting the overshoot clamps to the maximum: MP 98 plus regen 5 gives 103,
				// and subtracting 3 leaves 100.
				currentMP-= currentMP-maxMP;
			
				}

				MPtext.text  = ((int)currentMP).ToString() + "/" + maxMP.ToString(); 
				MPslider.value =  currentMP;

				if(currentMP <= 0){
					MPsliderfill.SetActive(false);
				}
				else 
				MPsliderfill.SetActive(true);

				}
			
				if(currentHP < maxHP){

				currentHP+=regenHP;
			
				if(currentHP > maxHP){
			
				currentHP-=currentHP-maxHP;
			
				}

				HPtext.text  = ((int)currentHP).ToString() + "/" + ((int)maxHP).ToString(); 
				HPslider.value =  currentHP;
				
				if(currentHP <= 0){
					HPsliderafill.SetActive(false);
				}
				else 
				HPsliderafill.SetActive(true);

				}
			
				}
			}


  void UpdateSliderHP(){
				
				HPslider.value = currentHP;
				HPtext.text  = ((int)currentHP).ToString() + "/" + maxHP.ToString();


				if(currentHP <= 0){
					HPsliderafill.SetActive(false);
				}
				else 
				HPsliderafill.SetActive(true);
				
				}



void UpdateSliderMP(){
				
				MPslider.value = currentMP;
				MPtext.text  =((int)currentMP).ToString() + "/" + maxMP.ToString();


				if(currentMP <= 0){
					MPsliderfill.SetActive(false);
				}
				else
				MPsliderfill.SetActive(true);
				
			}





	public void PlayerStun(){

		

		// Control is cut at once and restored by StunInProcess three seconds later, and each call
		// starts its own timer.
		isStun = true;
		anim.SetBool("stun", true);
		playerControl.enabled = false;
		StartCoroutine(StunInProcess());

	}

	IEnumerator StunInProcess(){

		yield return new WaitForSeconds(3f);

		isStun = false;
		anim.SetBool("stun", false);
		playerControl.enabled = true;
	}


	/// <summary>
	/// Takes 10 MP. If that leaves MP at zero or below, HP is set to 0 and the player dies.
	/// </summary>
	public void MPSteal(){

				if(isDead)
				return;
 
				

				currentMP-=10;

				if(currentMP<=0){
				currentHP=0;
				Death();
				}
 
				// HP is refreshed too, because draining MP to zero also sets HP to zero.
				UpdateSliderHP();
				UpdateSliderMP();
 
   }
 
   public void TakeDamage(float amountHP, GameObject mobOwner){

				if(isDead)
				return;

				
				playerAudio.PlayOneShot(clips[0]);
				playerAudio.Play();

				currentHP-=amountHP;

				// Only attackers tagged Mob can apply a status effect, which is chosen by their
				// MobsAI type.
				if(mobOwner.tag == "Mob"){
					NegativeEffect(mobOwner);
				}

				if(currentHP<=0){
				currentHP = 0;
				Death();
				}

				UpdateSliderHP();

   }



	public void TakeMP(float amountMP){


	// There is no lower clamp, so MP can go negative, and UpdateSliderMP then hides the fill.
	currentMP-=amountMP;
	
	UpdateSliderMP();


	}


	void DamageAfterEffect (){
		
			if(isDead)
			return;

			currentHP-=3;

			if(currentHP<=0){
			currentHP = 0;
			Death();
			}

			UpdateSliderHP();

		}


	void NegativeEffect (GameObject mobOwner){

		MobsAI mobAI = mobOwner.gameObject.GetComponent<MobsAI>();

		if(mobAI.mobtype == MobsAI.MobType.TrollFireMage){

			StartCoroutine(FireDamage());
		}


		if(mobAI.mobtype == MobsAI.MobType.TrollOtravlMage){

			StartCoroutine(OtravlenieDamage());
		}


		if(mobAI.mobtype == MobsAI.MobType.TrollIceMage){

			StartCoroutine(IceDamage());
		}

	}



	/// <summary>
	/// Three ticks one second apart deal 3 HP each, 9 in total, while the fire object is shown for
	/// about three seconds.
	/// </summary>
	IEnumerator FireDamage (){

		p_Fire.SetActive(true);

		DamageAfterEffect();
		yield return new WaitForSeconds(1f);

		DamageAfterEffect();
		yield return new WaitForSeconds(1f);

		DamageAfterEffect();
		yield return new WaitForSeconds(1f);

		p_Fire.SetActive(false);
	}


	IEnumerator OtravlenieDamage (){

		p_Otravleniel.SetActive(true);

		// Slows the player for the effect's duration, after which speed is set to the fixed value
		// 5 rather than to its previous value.
		playerControl.SpeedPlayer = 2.25f;

		DamageAfterEffect();
		yield return new WaitForSeconds(1f);

		DamageAfterEffect();
		yield return new WaitForSeconds(1f);

		DamageAfterEffect();
		yield return new WaitForSeconds(1f);

		p_Otravleniel.SetActive(false);
		
		playerControl.SpeedPlayer = 5;
	}


	IEnumerator IceDamage (){

		p_Zamedlenie.SetActive(true);

		playerControl.SpeedPlayer = 2.25f;

		yield return new WaitForSeconds(2f);
		
		p_Zamedlenie.SetActive(false);

		playerControl.SpeedPlayer = 5;
	}


   void Death(){

	GlobalHP.Instance.Reklamaaa();
	Game.Instance.LoseGame();

	// Setting isDead makes TakeDamage, MPSteal and DamageAfterEffect return early, so they cannot
	// run Death again.
	isDead = true;
	playerControl.enabled = false;
	characterController.enabled = false;
	GetComponent<CapsuleCollider>().isTrigger = true;
	GetComponent<CapsuleCollider>().enabled = false;

	anim.SetBool("dead", true);
	StartCoroutine(DeadPlayer());

	}

	/// <summary>
	/// Deactivating the object also stops its other running coroutines, such as the stun and effect
	/// timers.
	/// </summary>
	IEnumerator DeadPlayer(){
	yield return new WaitForSeconds(2);
    
	gameObject.SetActive(false);

	GlobalHP.Instance.PanelDeadPlayer.SetActive(true);
	}
}
