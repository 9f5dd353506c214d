/*
 * Drives a NavMeshAgent enemy that walks toward the object tagged Tron and turns on the player
 * when the player is within radius or the mob has been damaged. Start sorts every MobType into one
 * of three behaviours (melee, ranged or skeleton boss), and Update calls the matching one each
 * frame. The behaviours share timers and flags. timer gates how often attacks start, and
 * attackbool marks an attack pose. readyToPovorotTron is cleared when an attack starts and set
 * again when its delayed coroutine resolves. Damage lands in attackMeele or attackRange only after
 * invokerTimeAttack seconds, and only if the player is still in reach then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MobsAI : MonoBehaviour
{
    [HideInInspector]
    public float randomInt;
    public GameObject EarthSmallMobs;
    private NavMeshAgent nav;
    private Animator anim;
    /// <summary>
    /// When true the mob engages the player even outside radius; each behaviour clears it after
    /// five seconds of accumulated chasing.
    /// </summary>
    public bool damaged;
    public MobType mobtype;
    private GameObject objectTron;
    public int _damage;
    /// <summary>
    /// Engagement range; beyond it the player is ignored unless damaged is set.
    /// </summary>
    public float radius;
    /// <summary>
    /// Seconds spent in the attack pose; at 2 the attack flag clears and the mob chases again.
    /// </summary>
    public float timerDamaged = 0f;
    /// <summary>
    /// Seconds spent chasing; at 5 damaged clears and walking to Tron is allowed again. The attack
    /// coroutines reset it to 0.
    /// </summary>
    public float timerDamaged2 = 0f;
    /// <summary>
    /// Seconds since the last attack started; a new one may start once it reaches timerWithAttack.
    /// </summary>
    public float timer = 0f;
    public float speed;
    public int damageToTron;
    private Transform transformTron;
    public float sortPlayerTimer;
    /// <summary>
    /// PlayerAttack component on the mob itself; attackRange calls its Attack to fire a shot.
    /// </summary>
    private PlayerAttack bowAttack;
    private MobHP hpmoba;
    public float searchPlayerTimer;
    public enum MobType
    {
        SkeletonMelle, 
        SkeletonRange, 
        SkeletonMage, 
        SkeletonBoos,
        TrollEarth, 
        TrollEarthMage, 
        TrollEarthWithSmall, 
        TrollSmall,
        TrollFireMage,
        TrollIceMage,
        TrollOtravlMage,
        MobLifestealerHP,
        MobLifestealerMP,
        MobInviz,
    }
    
    /// <summary>
    /// Delay in seconds between starting an attack and its damage or shot.
    /// </summary>
    public float invokerTimeAttack;
    /// <summary>
    /// Added to the target position in Povorot; ranged attacks randomize it and attackRange returns
    /// it to zero.
    /// </summary>
    private Vector3 offset;
    /// <summary>
    /// Damage the boss has taken toward its charge skill. At 300 or more, with no charge under way,
    /// the charge starts and this resets to 0.
    /// </summary>
    public float totalDamageForSkill = 0f;
    private Ray raycastRay;
    public float timerWithAttack;
    /// <summary>
    /// Reach for starting an attack and for landing the delayed damage; some types must be one unit
    /// closer for the hit to land.
    /// </summary>
    public float radius_Attack;
    private bool readyToPovorotPlayer = false;
    /// <summary>
    /// While false, every walk-to-Tron branch is skipped and the mob holds its destination;
    /// starting an attack clears it, and the attack's resolution or five seconds of chasing set it
    /// again.
    /// </summary>
    private bool readyToPovorotTron = false;
    public GameObject g_Particle;
    public ParticleSystem p_Partcile;
    /// <summary>
    /// True from an attack's start until timerDamaged reaches two seconds; while true the mob plays
    /// its attack animation instead of chasing.
    /// </summary>
    private bool attackbool = false;
    /// <summary>
    /// skillBoos covers the boss's 3-second wind-up, and run covers the 4-second charge that
    /// follows it.
    /// </summary>
    private bool skillBoos = false;
    private bool run = false;
    public GameObject[] players;
    public GameObject nearPlayer;
    private PlayerHP playerhp;
    /// <summary>
    /// Limits the charge's contact hit to one per charge; reset when a new charge starts.
    /// </summary>
    private bool ontriggerOne = false;
    private float skillbosstimer = 0;
    public Material MaterailSwordStandart;
    public Material MaterialStandart;
    public Material newMaterialSword;
    public Material newMaterial;
    public Renderer[] skinnedRenderer;

    /// <summary>
    /// Behaviour selector read by Update: 1 melee, 2 ranged, 3 boss. Start maps each MobType to one
    /// of these; with 0, Update runs no behaviour.
    /// </summary>
    public int i_mobtype = 0;
    private void Start()
    {
        nav = GetComponent<NavMeshAgent>();
        bowAttack = GetComponent<PlayerAttack>();
        anim = GetComponent<Animator>();
        // The scene must contain an object tagged Tron; its position is the fallback destination
        // for every behaviour.
        transformTron = GameObject.FindGameObjectWithTag("Tron").transform;
        offset = Vector3.zero;
        hpmoba = GetComponent<MobHP>();
        StartCoroutine(Player());
        readyToPovorotTron = true;
        readyToPovorotPlayer = true;
        // Only the first object tagged Player is taken, dead or alive; the behaviours read its
        // isDead. With no player, nearPlayer stays null and the mob walks to Tron.
        nearPlayer = GameObject.FindGameObjectWithTag("Player");
        if (nearPlayer != null)
        {
            playerhp = nearPlayer.GetComponent<PlayerHP>();
        }
        if (mobtype == MobsAI.MobType.TrollEarthWithSmall)
        {
            // Fixed at 1 so this type always passes the randomInt <= 70 check and always engages.
            randomInt = 1;
        }

        else
        {
            // The int overload excludes the maximum, so the roll is 0 to 99.
            randomInt = UnityEngine.Random.Range(0, 100);
        }

        // SkeletonMage is routed to the melee behaviour, which gives it the attackBow animation.
        if (mobtype == MobType.MobLifestealerHP || mobtype == MobType.MobLifestealerMP || mobtype == MobType.SkeletonMelle || mobtype == MobType.TrollSmall || mobtype == MobType.TrollEarthWithSmall || mobtype == MobType.TrollEarth || mobtype == MobType.MobInviz || mobtype == MobType.SkeletonMage)
        {
            i_mobtype = 1;
        }
            
        // Ranged types fire only when a forward raycast hits the player.
        if (mobtype == MobType.SkeletonRange || mobtype == MobType.TrollEarthMage || mobtype == MobType.TrollOtravlMage || mobtype == MobType.TrollIceMage || mobtype == MobType.TrollFireMage)
        {
            i_mobtype = 2;
        }

        if (mobtype == MobType.SkeletonBoos)
        {
            i_mobtype = 3;
        }
    }


    /// <summary>
    /// Eases rotation toward the target plus offset. The Lerp factor is Time.deltaTime * speed, so
    /// with speed 5 at 60 frames per second each frame covers about 8% of the remaining turn. The
    /// direction keeps its vertical part, so the mob also pitches toward a target above or below
    /// it.
    /// </summary>
    public void Povorot(Transform target)
    {
        Vector3 direction = (target.position + offset - transform.position).normalized;
        Quaternion lookRotation = Quaternion.LookRotation(direction);
        transform.rotation = Quaternion.Lerp(transform.rotation, lookRotation, Time.deltaTime * speed);
    }

    private void Update()
    {
        sortPlayerTimer += Time.deltaTime;
        switch (i_mobtype)
        {
            case 1:
                IntelektMelle();
                break;
            case 2:
                Debug.DrawRay(transform.position + Vector3.up, transform.forward * 100, Color.green);
                IntelektRange();
                break;
            case 3:
                IntelektBoosSkeleton();
                break;
        }
    }
    /// <summary>
    /// Two seconds after Start, stores CordinationScript.connectedPlayers in players. This is a
    /// reference to the same array, and GetNearestObject logs its length.
    /// </summary>
    private IEnumerator Player()
    {
        yield return new WaitForSeconds(2f);
        players = CordinationScript.connectedPlayers;
        int i = 0;
        while (i < players.Length)
        {
            i++;
        }
    }
    /// <summary>
    /// Ranged behaviour. With no player it walks to Tron. With an alive player in radius, or when
    /// damaged, and randomInt at most 70, it closes to a stopping distance of 5. Once timer reaches
    /// timerWithAttack inside radius_Attack, it raycasts forward and fires only on a Player-tagged
    /// hit. In every other case it walks to Tron, but only while readyToPovorotTron is true.
    /// </summary>
    private void IntelektRange()
    {
        if (nearPlayer == null)
        {
            if (readyToPovorotTron && !hpmoba.isDead)
            {
                anim.SetBool("walk", true);
                nav.SetDestination(transformTron.position);
                nav.stoppingDistance = 0;
                return;
            }
        }

        else if (Vector3.Distance(transform.position, nearPlayer.transform.position) <= radius || damaged)
        {
            if (playerhp.currentHP > 0 && playerhp.isDead == false && randomInt <= 70)
            {
                if (readyToPovorotPlayer)
                {
                    if (attackbool == false)
                    {
                        // Manual turning applies only within 5 units of the player.
                        if (Vector3.Distance(transform.position, nearPlayer.transform.position) <= 5f)
                        {
                            Povorot(nearPlayer.transform);
                        }

                        // Chasing stops 5 units away; while attacking, the stopping distance is 10
                        // instead.
                        nav.stoppingDistance = 5;
                        anim.SetBool("walk", true);
                        nav.SetDestination(nearPlayer.transform.position);
                        timerDamaged2 += Time.deltaTime;
                        if (timerDamaged2 >= 5f)
                        {
                            readyToPovorotTron = true;
                            damaged = false;
                            timerDamaged2 = 0;
                        }
                    }

                    else
                    {
                        if (Vector3.Distance(transform.position, nearPlayer.transform.position) <= 5f)
                        {
                            Povorot(nearPlayer.transform);
                        }
                        nav.stoppingDistance = 10;
                        anim.SetBool("attackBow", true);
                        timerDamaged += Time.deltaTime;
                        if (timerDamaged >= 2f)
                        {
                            attackbool = false;
                            timerDamaged = 0;
                        }
                    }
                }

                timer += Time.deltaTime;
                // If the raycast misses, timer is not reset, so the shot is retried every frame
                // until a Player-tagged collider is hit.
                if (timer >= timerWithAttack && Vector3.Distance(transform.position, nearPlayer.transform.position) <= radius_Attack)
                {
                    // Every type routed to this behaviour is listed here. Mages cast from one unit
                    // above the pivot, and SkeletonRange casts from the pivot itself.
                    switch (mobtype)
                    {
                        case MobType.SkeletonRange:
                            raycastRay = new Ray(transform.position, transform.forward);
                            break;
                        case MobType.TrollEarthMage:
                        case MobType.TrollFireMage:
                        case MobType.TrollIceMage:
                        case MobType.TrollOtravlMage:
                            raycastRay = new Ray(transform.position + Vector3.up, transform.forward);
                            break;
                    }

                    // The ray reaches only radius_Attack, and the first collider hit must be
                    // tagged Player, so anything in between blocks the shot.
                    if (Physics.Raycast(raycastRay, out RaycastHit hit, radius_Attack) == true)
                    {
                        if (hit.collider.tag == "Player")
                        {
                            timer = 0f;
                            readyToPovorotTron = false;
                            timerDamaged = 0f;
                            attackbool = true;
                            anim.SetBool("attackBow", true);
                            // The random offset shifts the point Povorot aims at until attackRange
                            // resets it to zero.
                            if (Vector3.Distance(transform.position, nearPlayer.transform.position) <= radius_Attack - 3f)
                            {
                                offset = new Vector3(UnityEngine.Random.Range(-2, 2), 0, UnityEngine.Random.Range(-2, 2));
                            }
                            
                            if (Vector3.Distance(transform.position, nearPlayer.transform.position) <= radius_Attack - 5f)
                            {
                                offset = new Vector3(UnityEngine.Random.Range(-1.6f, 1.6f), 0, UnityEngine.Random.Range(-1.6f, 1.6f));
                            }

                            if (Vector3.Distance(transform.position, nearPlayer.transform.position) <= radius_Attack)
                            {
                                offset = new Vector3(UnityEngine.Random.Range(-1.2f, 1.2f), 0, UnityEngine.Random.Range(-1.2f, 1.2f));
                            }
                            // The shot itself is fired by attackRange after invokerTimeAttack
                            // seconds.
                            StartCoroutine(attackRange());
                        }
                    }
                }

                else
                {
                    anim.SetBool("attackBow", false);
                }
            }

            else
            {
                if (readyToPovorotTron && !hpmoba.isDead)
                {
                    nav.stoppingDistance = 0;
                    anim.SetBool("walk", true);
                    nav.SetDestination(transformTron.position);
                }
            }

        }

        else
        {
            if (readyToPovorotTron && !hpmoba.isDead)
            {
                nav.stoppingDistance = 0;
                anim.SetBool("walk", true);
                nav.SetDestination(transformTron.position);
                return;
            }
        }
    }
    /// <summary>
    /// Skeleton boss behaviour: it chases and swings like the melee one and adds a charge skill.
    /// The charge check runs first each frame. While skillBoos is set, the boss neither chases nor
    /// turns. While run is set, it chases with the run animation but starts no normal swing.
    /// </summary>
    private void IntelektBoosSkeleton()
    {
        if (nearPlayer == null)
        {
            if (readyToPovorotTron && !hpmoba.isDead)
            {
                anim.SetBool("walk", true);
                nav.SetDestination(transformTron.position);
                nav.stoppingDistance = 0;
                return;
            }
        }

        else if (Vector3.Distance(transform.position, nearPlayer.transform.position) <= radius || damaged)
        {
            if (playerhp.currentHP > 0 && playerhp.isDead == false && randomInt <= 70)
            {
                nav.stoppingDistance = 3f;
                // Example: hits totalling 320 start the charge. nav.speed drops to 0 for the
                // wind-up, and the counter returns to 0, discarding the 20 over the threshold.
                if (totalDamageForSkill >= 300 && skillBoos == false && run == false)
                {
                    nav.speed = 0f;
                    anim.SetBool("walk", false);
                    anim.SetBool("skillBoos", true);
                    skillBoos = true;
                    StartCoroutine(SkillBoosIE());
                    totalDamageForSkill = 0;
                    ontriggerOne = false;
                }
                
                if (readyToPovorotPlayer && skillBoos == false)
                {
                    if (attackbool == false)
                    {
                        if (Vector3.Distance(transform.position, nearPlayer.transform.position) <= 5f)
                        {
                            Povorot(nearPlayer.transform);
                        }

                        

                        if (run)
                        {
                            anim.SetBool("walk", false);
                            anim.SetBool("run", true);
                        }
                        else
                        {
                            anim.SetBool("run", false);
                            anim.SetBool("walk", true);
                        }
                        nav.SetDestination(nearPlayer.transform.position);
                        timerDamaged2 += Time.deltaTime;
                        if (timerDamaged2 >= 5f)
                        {
                            damaged = false;
                            readyToPovorotTron = true;
                            timerDamaged2 = 0;
                        }
                    }

                    else
                    {
                        if (Vector3.Distance(transform.position, nearPlayer.transform.position) <= 5f)
                        {
                            Povorot(nearPlayer.transform);
                        }
                        
                        anim.SetBool("attack", true);
                        timerDamaged += Time.deltaTime;
                        if (timerDamaged >= 2f)
                        {
                            attackbool = false;
                            timerDamaged = 0;
                        }
                    }
                }

                timer += Time.deltaTime;
                // No new swing starts during the wind-up or the charge.
                if (timer >= timerWithAttack && Vector3.Distance(transform.position, nearPlayer.transform.position) <= radius_Attack && skillBoos == false && run == false)
                {
                    timer = 0f;
    
                    anim.SetBool("attack", true);
                    readyToPovorotTron = false;
                    timerDamaged = 0f;
                    attackbool = true;
                    // Damage is applied later by attackMeele, which treats SkeletonBoos like
                    // SkeletonMelle.
                    StartCoroutine(attackMeele());
                }

                else
                {
                    anim.SetBool("attack", false);
                }
            }

            else
            {
                if (readyToPovorotTron && !hpmoba.isDead)
                {
                    anim.SetBool("walk", true);
                    nav.SetDestination(transformTron.position);
                    nav.stoppingDistance = 0;
                    return;
                }
            }

        }

        else
        {
            if (readyToPovorotTron && !hpmoba.isDead)
            {
                anim.SetBool("walk", true);
                nav.SetDestination(transformTron.position);
                nav.stoppingDistance = 0;
                return;
            }
        }
    }
    /// <summary>
    /// Timeline after the trigger: 3 seconds of standing wind-up, then 4 seconds of charging at
    /// speed 10 with angularSpeed 300. After that it sets speed 2, angularSpeed 120 and
    /// stoppingDistance 3. If the boss is dead when the wind-up ends, the coroutine stops and the
    /// charge never begins. The final speed is 2, whatever the agent's speed was before the
    /// wind-up.
    /// </summary>
    private IEnumerator SkillBoosIE()
    {
        yield return new WaitForSeconds(3);
        if (hpmoba.isDead)
        {
            yield break;
        }
        skillBoos = false;
        run = true;
        anim.SetBool("skillBoos", false);
        nav.angularSpeed = 300f;
        anim.SetBool("run", true);
        nav.stoppingDistance = -1;
        nav.speed = 10;
        yield return new WaitForSeconds(4);
        if (hpmoba.isDead)
        {
            yield return null;
        }
        nav.angularSpeed = 120f;
        nav.stoppingDistance = 3;
        run = false;
        nav.speed = 2;
    }
    /// <summary>
    /// Melee behaviour for most types. Unlike the ranged one, it checks the player's isDead before
    /// measuring distance, and walks to Tron while the player is dead. The damage itself comes
    /// later from attackMeele.
    /// </summary>
    private void IntelektMelle()
    {
        if (nearPlayer == null)
        {
            if (readyToPovorotTron && !hpmoba.isDead)
            {
                anim.SetBool("walk", true);
                nav.SetDestination(transformTron.position);
                nav.stoppingDistance = 0;
                return;
            }
        }

        else if (playerhp.isDead)
        {
            if (readyToPovorotTron && !hpmoba.isDead)
            {
                anim.SetBool("walk", true);
                nav.SetDestination(transformTron.position);
                nav.stoppingDistance = 0;
            }
            return;
        }

        else if (Vector3.Distance(transform.position, nearPlayer.transform.position) <= radius || damaged)
        {
            if (playerhp.currentHP > 0 && playerhp.isDead == false && randomInt <= 70)
            {
                nav.stoppingDistance = 3f;
                if (readyToPovorotPlayer)
                {
                    if (attackbool == false)

                    {
                        if (Vector3.Distance(transform.position, nearPlayer.transform.position) <= 5f)
                        {
                            Povorot(nearPlayer.transform);
                        }

                        anim.SetBool("walk", true);
                        nav.SetDestination(nearPlayer.transform.position);
                        timerDamaged2 += Time.deltaTime;
                        if (timerDamaged2 >= 5f)
                        {
                            readyToPovorotTron = true;
                            damaged = false;
                            timerDamaged2 = 0;
                        }
                    }

                    else
                    {
                        if (Vector3.Distance(transform.position, nearPlayer.transform.position) <= 5f)
                        {
                            Povorot(nearPlayer.transform);
                        }
                        // SkeletonMage holds the attackBow animation in its attack pose; all other
                        // melee types use attack.
                        switch (mobtype)
                        {
                            case MobType.SkeletonMelle:
                                anim.SetBool("attack", true);
                                break;
                            case MobType.SkeletonMage:
                                anim.SetBool("attackBow", true);
                                break;
                            default:
                                anim.SetBool("attack", true);
                                break;
                        }
                        timerDamaged += Time.deltaTime;
                        if (timerDamaged >= 2f)
                        {
                            attackbool = false;
                            timerDamaged = 0;
                        }
                    }
                }

                timer += Time.deltaTime;
                if (timer >= timerWithAttack && Vector3.Distance(transform.position, nearPlayer.transform.position) <= radius_Attack)
                {
                    // TrollEarth shows g_Particle and leaves attackbool and the attack animation
                    // unchanged, so it keeps chasing during its attack; attackMeele hides the
                    // particle again.
                    switch (mobtype)
                    {
                        case MobType.TrollEarth:
                            timer = 0f;
                            readyToPovorotTron = false;
                            timerDamaged = 0f;
                            g_Particle.SetActive(true);
                            StartCoroutine(attackMeele());
                            break;
                        case MobType.SkeletonMelle:
                            timer = 0f;
                            anim.SetBool("attack", true);
                            readyToPovorotTron = false;
                            timerDamaged = 0f;
                            attackbool = true;
                            StartCoroutine(attackMeele());
                            break;
                        case MobType.SkeletonRange:
                            Ray raycastRay = new Ray(transform.position + Vector3.up, transform.forward);

                            if (Physics.Raycast(raycastRay, out RaycastHit hit, radius_Attack) == true)
                            {
                                if (hit.collider.tag == "Player")
                                {
                                    timer = 0f;
                                    readyToPovorotTron = false;
                                    timerDamaged = 0f;
                                    attackbool = true;
                                    anim.SetBool("attackBow", true);
                                    if (Vector3.Distance(transform.position, nearPlayer.transform.position) <= radius_Attack)
                                    {
                                        offset = new Vector3(UnityEngine.Random.Range(-2, 2), 0, UnityEngine.Random.Range(-2, 2));
                                    }

                                    if (Vector3.Distance(transform.position, nearPlayer.transform.position) <= radius_Attack - 5f)
                                    {
                                        offset = new Vector3(UnityEngine.Random.Range(-1.6f, 1.6f), 0, UnityEngine.Random.Range(-1.6f, 1.6f));
                                    }

                                    if (Vector3.Distance(transform.position, nearPlayer.transform.position) <= radius_Attack)
                                    {
                                        offset = new Vector3(UnityEngine.Random.Range(-1.2f, 1.2f), 0, UnityEngine.Random.Range(-1.2f, 1.2f));
                                    }
                                    Invoke("attackRange", 1);
                                }
                            }
                            break;
                        // Default covers the lifestealers, TrollSmall, TrollEarthWithSmall,
                        // MobInviz and SkeletonMage.
                        default:
                            timer = 0f;
                            anim.SetBool("attack", true);
                            readyToPovorotTron = false;
                            timerDamaged = 0f;
                            attackbool = true;
                            StartCoroutine(attackMeele());
                            break;
                    }
                }

                else
                {
                    anim.SetBool("attack", false);
                }
            }

            else
            {
                if (readyToPovorotTron && !hpmoba.isDead)
                {
                    anim.SetBool("walk", true);
                    nav.SetDestination(transformTron.position);
                    nav.stoppingDistance = 0;
                    return;
                }
            }

        }

        else
        {
            if (readyToPovorotTron && !hpmoba.isDead)
            {
                anim.SetBool("walk", true);
                nav.SetDestination(transformTron.position);
                nav.stoppingDistance = 0;
                return;
            }
        }
    }
    /// <summary>
    /// Fires through the PlayerAttack component on this object after invokerTimeAttack seconds,
    /// then clears the aim offset and allows walking to Tron again. A mob that is dead by then does
    /// not fire.
    /// </summary>
    private IEnumerator attackRange()
    {
        yield return new WaitForSeconds(invokerTimeAttack);
        if (hpmoba.isDead)
        {
            yield return null;
        }
        if (!hpmoba.isDead)
        {
            bowAttack.Attack();
            timerDamaged2 = 0;
            readyToPovorotTron = true;
            offset = Vector3.zero;
        }
    }
    /// <summary>
    /// Applies melee damage after invokerTimeAttack seconds, so a player who has left reach by then
    /// takes none. TrollEarth and both lifestealers must be one unit inside radius_Attack; with
    /// radius_Attack 4 the player must be within 3. TrollEarth's particle is hidden even if the mob
    /// has died.
    /// </summary>
    private IEnumerator attackMeele()
    {
        yield return new WaitForSeconds(invokerTimeAttack);
        switch (mobtype)
        {
            case MobType.TrollEarth:
                g_Particle.SetActive(false);
                break;
        }
        if (hpmoba.isDead)
        {
            yield return null;
        }
        if (!hpmoba.isDead)
        {
            readyToPovorotTron = true;
            timerDamaged2 = 0;
            switch (mobtype)
            {
                case MobType.SkeletonMelle:
                case MobType.SkeletonBoos:
                    if (playerhp.currentHP > 0 && Vector3.Distance(transform.position, nearPlayer.transform.position) <= radius_Attack)
                    {
                        playerhp.TakeDamage(_damage, gameObject);
                    }
                    break;
                case MobType.TrollEarth:
                    if (playerhp.currentHP > 0 && Vector3.Distance(transform.position, nearPlayer.transform.position) <= radius_Attack - 1f)
                    {
                        playerhp.TakeDamage(_damage, gameObject);
                    }
                    break;
                case MobType.MobLifestealerHP:
                    if (playerhp.currentHP > 0 && Vector3.Distance(transform.position, nearPlayer.transform.position) <= radius_Attack - 1f)
                    {
                        playerhp.TakeDamage(_damage, gameObject);
                        // Heals the mob only when the hit actually lands.
                        HealthForAttack();
                    }
                    break;
                case MobType.MobLifestealerMP:
                    if (playerhp.currentHP > 0 && Vector3.Distance(transform.position, nearPlayer.transform.position) <= radius_Attack - 1f)
                    {
                        playerhp.TakeDamage(_damage, gameObject);
                        playerhp.MPSteal();
                    }
                    break;
                default:
                    if (playerhp.currentHP > 0 && Vector3.Distance(transform.position, nearPlayer.transform.position) <= radius_Attack)
                    {
                        playerhp.TakeDamage(_damage, gameObject);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Heals by half of _damage using integer division, so 25 damage heals 12.
    /// </summary>
    private void HealthForAttack()
    {
        hpmoba.currentHP += _damage / 2;
    }

    /// <summary>
    /// Contact damage for the boss charge. While run is set, the first Player-tagged collider
    /// entered takes 100 damage and a stun. ontriggerOne then blocks further hits until the next
    /// charge. Other mob types ignore trigger contacts.
    /// </summary>
    private void OnTriggerEnter(Collider collision) 
    {
        switch (mobtype)
        {
            case MobType.SkeletonBoos:
                if (run && collision.gameObject.tag == "Player" && ontriggerOne == false)
                {
                    collision.GetComponent<PlayerHP>().TakeDamage(100, gameObject);
                    collision.GetComponent<PlayerHP>().PlayerStun();
                    ontriggerOne = true;
                }
                break;
        }
    }
    /// <summary>
    /// Takes the first connected player, whatever its distance; an empty array makes the index read
    /// throw.
    /// </summary>
    private void GetNearestPlayer()
    {
        nearPlayer = CordinationScript.connectedPlayers[0];
    }

    /// <summary>
    /// Linear scan for the closest connected player. The strict comparison keeps the earlier player
    /// on ties, and an empty array makes the [0] read throw.
    /// </summary>
    private void GetNearestPlayerPhoton()
    {
        nearPlayer = CordinationScript.connectedPlayers[0];
        float distance = Vector3.Distance(nearPlayer.transform.position, transform.position);
        for (int i = 1; i < CordinationScript.connectedPlayers.Length; i++)
        {
            if (distance > Vector3.Distance(CordinationScript.connectedPlayers[i].transform.position, transform.position))
            {
                nearPlayer = CordinationScript.connectedPlayers[i];
                distance = Vector3.Distance(CordinationScript.connectedPlayers[i].transform.position, transform.position);
            }
        }
    }

    /// <summary>
    /// Returns the connected player closest to owner, or null when the array is empty. Starting
    /// from float.MaxValue lets any player at a finite distance replace it. The logged players
    /// array is set only by the Player coroutine, two seconds after Start.
    /// </summary>
    public GameObject GetNearestObject(GameObject owner)
    {
        Debug.Log("playerLengh : " + players.Length);
        float distance = float.MaxValue;
        GameObject nearestObject = null;
        foreach (GameObject obj in CordinationScript.connectedPlayers)
        {
            float distanceFromOwner = Vector3.Distance(obj.transform.position, 
                owner.transform.position);
            if (distanceFromOwner < distance)
            {
                distance = distanceFromOwner;
                nearestObject = obj;
            }
        }

        if (nearestObject == null)
            Debug.Log("Не найден ни один объект с тагом " + this.tag);

        return nearestObject;
    }

    /// <summary>
    /// Swaps in the alternative materials: skinnedRenderer element 0 takes newMaterial and element
    /// 1 takes newMaterialSword, so the array needs at least two renderers. Other mob types are
    /// left unchanged, and InvizFalse restores the standard pair.
    /// </summary>
    public void InvizTrue()
    {
        if (mobtype == MobsAI.MobType.MobInviz)
        {
            skinnedRenderer[0].material = newMaterial;
            skinnedRenderer[1].material = newMaterialSword;
        }
    }

    public void InvizFalse()
    {
        if (mobtype == MobsAI.MobType.MobInviz)
        {
            skinnedRenderer[0].material = MaterialStandart;
            skinnedRenderer[1].material = MaterailSwordStandart;
        }
    }
}
