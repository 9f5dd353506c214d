/*
 * Tracks a mob's health, shows each hit as a floating number, and handles death. TakeDamageMob
 * subtracts damage and marks the sibling MobsAI as damaged. At zero health it gives experience to
 * the attacker's PlayerEXP, adds Gold to the saved "Gold" PlayerPrefs total, then runs Death.
 * Death disables AI and navigation, shrinks the capsule collider, plays the death animation and
 * destroys the object after four seconds. Start must run before any damage so that references and
 * currentHP are set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MobHP : MonoBehaviour {
    public float EXPiriance;
    public int Gold = 35;
    public float maxHP;
    public float currentHP;
    public bool takeDamage;
    private BoxCollider boxcollider;
    private GameObject owner;
    private MobsAI mobAI;
    private Animator anim;
    public bool isDead;

    bool bos = false;

    private RotateToCamera rotateToCamera;      // Поворачивать канвас в сторону камеры
    private Animator a_rotateToCamera;          // Для анимации URONA
    public Text t_TextRotateToCamera;

    private void Start() {
        mobAI = GetComponent<MobsAI>();
        boxcollider = GetComponent<BoxCollider>();
        if (boxcollider == null) {
        }

        rotateToCamera = GetComponent<RotateToCamera>();
        a_rotateToCamera = rotateToCamera.Canvas.GetComponent<Animator>();

        anim = GetComponent<Animator>();
        currentHP = maxHP;

    }
    public void TakeDamageMob(float amount, GameObject herowner) {
        // Hits after death are ignored, so rewards and Death run only once, even when damage
        // arrives during the four-second despawn delay.
        if (isDead) return;

        a_rotateToCamera.SetTrigger("HPAnim");              // Анимация показа
        t_TextRotateToCamera.text = amount.ToString();
        mobAI.totalDamageForSkill += amount;
        currentHP -= amount;
        mobAI.damaged = true;
        mobAI.randomInt = 1;
        mobAI.timerDamaged2 = 0;

        // Overkill pays once: with 10 HP left, a hit of 25 gives -15, and rewards and death happen
        // in this call.
        if (currentHP <= 0) {
            GiveEXP(herowner.GetComponent<PlayerEXP>());
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + Gold);
            Death();
        }
    }
    private void Death() {
        isDead = true;

        // This troll type is left out of the game's mob count and spawns three small mobs instead.
        if (mobAI.mobtype != MobsAI.MobType.TrollEarthWithSmall)
            Game.Instance.mobsCounts--;

        GetComponent<MobsAI>().enabled = false;
        GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
        var capcollider = GetComponent<CapsuleCollider>();
        capcollider.isTrigger = true;
        capcollider.height = 0;
        capcollider.radius = 0;

        if (mobAI.mobtype == MobsAI.MobType.SkeletonBoos) {
            GetComponent<BoxCollider>().enabled = true;
        }


        anim.SetTrigger("dead");

        if (mobAI.mobtype == MobsAI.MobType.TrollEarthWithSmall) {
            StartCoroutine(InstantiateSmallEarth());
        }

        Destroy(gameObject, 4f);

    }
    /// <summary>
    /// Spawns at 0.2, 1.5 and 3.0 seconds after death, all before the object is destroyed at 4
    /// seconds.
    /// </summary>
    IEnumerator InstantiateSmallEarth() {
        yield return new WaitForSeconds(0.2f);
        Instantiate(mobAI.EarthSmallMobs, transform.position, transform.rotation);
        yield return new WaitForSeconds(1.3f);
        Instantiate(mobAI.EarthSmallMobs, transform.position, transform.rotation);
        yield return new WaitForSeconds(1.5f);
        Instantiate(mobAI.EarthSmallMobs, transform.position, transform.rotation);
    }

    public void GiveEXP(PlayerEXP manager) {
        // An attacker without PlayerEXP only gets a log message.
        if (manager == null) {
            Debug.Log("Не кому добавить EXP");
            return;
        }
        manager.AddEXPeriance(EXPiriance);
    }
}
