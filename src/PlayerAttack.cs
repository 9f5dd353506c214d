/*
 * Runs one ranged attack for the player, ordinary mobs and dragons, with the case chosen by
 * attacktype. Awake caches health and experience components for the player, or AI and health
 * components for mobs and dragons. Attack starts an animation and the FireArrow coroutine, which
 * waits readytofiree seconds and then resets the animation flag and re-arms firing. Only the Mob
 * case spawns its arrow from that coroutine through AttackBow. Player and Dragon get no arrow on
 * this path, and AttackBow is public for other callers.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
	public enum AttackType
	{
		Player,
		Mob,
		Dragon
	}

	public Animator anim;

	public float firearrow;

	public float readytofiree;

	public float timer;

	private PlayerHP playerHP;

	private MobsAI mobAI;

	public PlayerAttack.AttackType attacktype;

	/// <summary>
	/// Gates Attack for Player and Dragon only. Mob never checks it, so each Mob call starts
	/// another coroutine.
	/// </summary>
	private bool readyToFire;

	[HideInInspector]
	public bool skillToUse;

	private bool atacktrue;
	private GameObject player1;

	private PlayerEXP playerEXP;

	public float a_speed;

	public GameObject Strela;

	public GameObject ShootSpoot;

	public float startspeed;

	public int _Damage;

	private MobHP hpmoba;

	public AudioSource playerAudio;

	public AudioClip[] clips;

	public float timeAttack = 0.3f;

	private void Awake()
	{
		this.skillToUse = false;
		this.readyToFire = true;
		this.anim = base.GetComponent<Animator>();
		switch (this.attacktype)
		{
		case PlayerAttack.AttackType.Player:
			this.playerHP = base.GetComponent<PlayerHP>();
			this.playerEXP = base.GetComponent<PlayerEXP>();
			break;
		case PlayerAttack.AttackType.Mob:
		case PlayerAttack.AttackType.Dragon:
			this.mobAI = base.GetComponent<MobsAI>();
			this.hpmoba = base.GetComponent<MobHP>();
			break;
		}
	}

	public void Attack()
	{
		switch (this.attacktype)
		{
		case PlayerAttack.AttackType.Player:
		case PlayerAttack.AttackType.Dragon:
			// A call made while a shot cycle is still running is dropped.
			if (!this.readyToFire)
			{
				return;
			}
			this.anim.SetFloat("SpeedAttack", this.a_speed);
			this.anim.SetBool("attack1", true);
			this.readyToFire = false;
			base.StartCoroutine(this.FireArrow());
			break;
		case PlayerAttack.AttackType.Mob:
			this.anim.SetBool("attackBow", true);
			base.StartCoroutine(this.FireArrow());
			this.readyToFire = false;
			break;
		}
	}

	private IEnumerator FireArrow()
	{
		// readytofiree works as the cooldown in seconds before the next shot.
		yield return new WaitForSeconds(this.readytofiree);
		this.readyToFire = true;
		switch (this.attacktype)
		{
		case PlayerAttack.AttackType.Player:
		case PlayerAttack.AttackType.Dragon:
			this.anim.SetBool("attack1", false);
			break;
		case PlayerAttack.AttackType.Mob:
			this.anim.SetBool("attackBow", false);
			// For mobs the arrow leaves only at the end of the wait.
			this.AttackBow();
			break;
		}
	}

	public void AttackBow()
	{
		switch (this.attacktype)
		{
		case PlayerAttack.AttackType.Player:
			// Only the player checks stun, active skill use and death before spawning. Mobs check
			// only death, and dragons check nothing.
			if (this.playerHP.isStun)
			{
				return;
			}
			if (this.skillToUse)
			{
				return;
			}
			if (this.playerHP.isDead)
			{
				return;
			}
			break;
		case PlayerAttack.AttackType.Mob:
			if (this.hpmoba.isDead)
			{
				return;
			}
			break;
		}
		GameObject arrow = UnityEngine.Object.Instantiate(this.Strela, this.ShootSpoot.transform.position, base.transform.rotation);
		switch (this.attacktype)
		{
		case PlayerAttack.AttackType.Player:
			// Skill slot 2 decides the arrow type. When it is ready, the ultimate damage is read
			// at the skill's current level, so levelSkill[2] must be a valid index into
			// _skillDamage.
			if (playerEXP._skillfunction[2].skillReady)
			{
				int skillLevel = playerEXP.levelSkill[2];
				arrow.GetComponent<ArrowScript>().ConfigureArrowPlayerRangerUlt(_Damage, base.gameObject, playerEXP._skillfunction[2]._skillDamage[skillLevel]);
			}
			else
			{
				arrow.GetComponent<ArrowScript>().ConfigureArrow(this._Damage, base.gameObject);
				playerAudio.PlayOneShot(clips[0]);
				playerAudio.Play();
			}
			break;
		case PlayerAttack.AttackType.Mob:
		case PlayerAttack.AttackType.Dragon:
			arrow.GetComponent<ArrowScript>().ConfigureArrow(this.mobAI._damage, base.gameObject);
			break;
		}
		// Stops the shooter's own capsule from hitting the arrow it just spawned.
		if (base.gameObject.tag == "Player")
		{
			Physics.IgnoreCollision(base.GetComponent<CapsuleCollider>(), arrow.GetComponent<SphereCollider>());
		}
		// VelocityChange ignores mass, so startspeed 20 gives the arrow 20 units per second along
		// the shooter's facing.
		arrow.GetComponent<Rigidbody>().AddForce(base.transform.forward * this.startspeed, ForceMode.VelocityChange);
	}
}
