/*
 * Tracks a hero's experience and level, lets skill points raise up to three skills, and casts
 * those skills from UI clicks. AddEXPeriance raises the level and pushes stat gains into PlayerHP
 * and PlayerAttack. Update advances each skill's cooldown timer and, once per second, redraws the
 * countdown overlay for skills 1 and 2. Casting takes two calls: a SkillNButton call swaps the
 * normal panels for a targeting panel (a WordPanel entry), then InstSkillN raycasts the pointer
 * onto Ground, resets the timer, takes mana, spawns the skill and restores the panels. Aura
 * coroutines spend charges stored in PlayerPrefs to override a combat stat for 15 s, then block
 * reuse for 10 s more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Awake fetches AudioSource, PlayerAttack, PlayerHP, Animator and PlayerControl with GetComponent,
/// so all of them must sit on the same GameObject as this script.
/// </summary>
public class PlayerEXP : MonoBehaviour
{
    public GameObject lvlUPparticle;
    /// <summary>
    /// Chooses the per-hero branches in InstSkill1, InstSkill2 and UpdateSkill3; in those switches
    /// only Ranger has any behaviour.
    /// </summary>
    public HeroType herotype;
    public enum HeroType
    {
        Ranger,
        FireHero,
    }
    //-------------------------Skill------------------------------------------
    public Skillobject[] _skillobject;
    /// <summary>
    /// Per-skill data kept in parallel with _skillobject. Cdskill, ManaOnSkill and _skillDamage are
    /// indexed by the skill's current entry in levelSkill, so skills 1 and 2 need entries for
    /// levels 0 to 6 and skill 3 needs entries for levels 0 to 4.
    /// </summary>
    public Skillfunction[] _skillfunction;
    /// <summary>
    /// Set to true once Update sees the cooldown finish and hides the overlay, and set back to
    /// false by each cast. There are only two entries, so skill 3 has no overlay handling.
    /// </summary>
    private bool[] _skillBoolToReady = new bool[2];
    /// <summary>
    /// Overlay objects whose Image fillAmount starts at 1 on a cast and drains as the cooldown
    /// runs.
    /// </summary>
    public GameObject[] _skillToReady;
    public Text[] _skillTextToReady;
    /// <summary>
    /// Counts up to one second between overlay redraws. It is reset only when a redraw happens.
    /// </summary>
    private float[] _skillTimerToUse = new float[2];

    /// <summary>
    /// Current level of each skill, also used as the index into the Cdskill, ManaOnSkill and
    /// _skillDamage arrays. Level 0 means the skill has not been learned, because skillReady turns
    /// true only on the first upgrade.
    /// </summary>
    public int[] levelSkill;
    //--------------------------EXP-------------------------------------------
    public int herolevel;
    public Text herolevelText;

    public int pontSkill;
    /// <summary>
    /// Experience needed for the next level. expnextLevelMultipler is added to it, not multiplied,
    /// at each level-up.
    /// </summary>
    public float expToNextLevel;
    public float currentEXP;
    public float expnextLevelMultipler;
    //-----------------------AUDIO--------------------
    private PlayerHP playerHP;
    private Animator anim;
    private PlayerAttack playerAttack;
    private PlayerControl playerControl;
    private AudioSource playerAudio;
    public AudioClip[] clips;
    //----------------------------------------------
    public GameObject[] WordPanel;
    public GameObject[] PlayerSkillsPanel;
    public GameObject[] UpdateMenu;
    public GameObject[] SkillToReadyCanvas;
    public GameObject[] SkillButtonPanel;
    /// <summary>
    /// True while UpdateMenuSkills has the upgrade menu open. It is cleared by the upgrade calls
    /// whenever they close the menu.
    /// </summary>
    private bool UpdateMenuOpen;

    /// <summary>
    /// Layer mask for "Ground", used by every placement raycast.
    /// </summary>
    private int skillMask;
    private Vector3 offset;
    private float speed;
    public Camera cam;
    public Slider EXPslider;
    public GameObject EXPslidera;
    /// <summary>
    /// Seconds shown on the overlay of skill 1, with skillTextTime2 doing the same for skill 2. A
    /// value of 0 makes the next tick restart the count from the cooldown.
    /// </summary>
    public int skillTextTime1;
    public int skillTextTime2;
    public int skillTextTime3;

    bool boolskillTextTime1;
    bool boolskillTextTime2;
    bool boolskillTextTime3;

    /// <summary>
    /// Hero level needed for the next upgrade of skill 3. It starts at 4 and rises by 4 per
    /// upgrade, so upgrades open at levels 4, 8, 12 and 16, which is exactly the four upgrades the
    /// cap of 4 allows.
    /// </summary>
    int ultUpdate = 4;

    //---------------------------------------------
    public GameObject AuraPanel;
    public GameObject OpenPanel;
    public GameObject ClosePanel;
    /// <summary>
    /// Busy flag per aura. Indices 0 to 3 match AuraUI cases 1 to 4.
    /// </summary>
    bool[] aura = new bool[4];
    public GameObject Wardss;
    public Text textPointSkill;

    /// <summary>
    /// Starts the hero at level 1 with one skill point. Each skill timer starts at its level-0
    /// cooldown, so the cooldown check passes at once unless the cooldown at the learned level is
    /// longer. All three skill buttons are disabled until the skills are learned through the
    /// upgrade menu.
    /// </summary>
    public void Awake()
    {
        offset = Vector3.zero;

        pontSkill = 1;
        textPointSkill.text = pontSkill.ToString();
        herolevel = 1;
        herolevelText.text = herolevel.ToString();

        skillMask = LayerMask.GetMask("Ground");
        playerAudio = GetComponent<AudioSource>();
        playerAttack = GetComponent<PlayerAttack>();
        currentEXP = 0;
        playerHP = GetComponent<PlayerHP>();
        anim = GetComponent<Animator>();
        playerControl = GetComponent<PlayerControl>();

        _skillobject[0].TimerSkill = _skillfunction[0].Cdskill[0];
        _skillobject[1].TimerSkill = _skillfunction[1].Cdskill[0];
        _skillobject[2].TimerSkill = _skillfunction[2].Cdskill[0];
        SkillButtonPanel[0].GetComponent<Button>().enabled = false;
        SkillButtonPanel[1].GetComponent<Button>().enabled = false;
        SkillButtonPanel[2].GetComponent<Button>().enabled = false;
        _skillfunction[0].skillReady = false;
        _skillfunction[1].skillReady = false;
        _skillfunction[2].skillReady = false;
        _skillBoolToReady[0] = false;
    }

    /// <summary>
    /// Only one level can be gained per call. For example, with a threshold of 100, a multiplier of
    /// 50 and 90 EXP, adding 30 gives 120 ≥ 100, so the level rises, 20 EXP carries over and the
    /// threshold becomes 150. The slider then shows 100/150·20 ≈ 13.3. Any surplus above the new
    /// threshold waits for the next call.
    /// </summary>
    public void AddEXPeriance(float value)
    {
        // At level 16 the call returns before anything changes, so neither EXP nor the slider
        // moves.
        if (herolevel == 16)
        {
            return;
        }
        currentEXP += value;
        if (currentEXP >= expToNextLevel)
        {
            herolevel++;
            // The coroutine runs its sound and particle code at once, up to its single yield.
            StartCoroutine(LVLUP());
            herolevelText.text = herolevel.ToString();

            pontSkill++;

            playerHP.maxHP += 50;
            playerHP.maxMP += 25;
            playerHP.regenMP += 0.3f;
            playerHP.regenHP += 0.45f;

            playerAttack._Damage += 6;

            playerAttack.a_speed += 0.15f;

            textPointSkill.text = pontSkill.ToString();

            // The surplus over the old threshold is kept, so no experience is lost on level-up.
            float exp = currentEXP - expToNextLevel;
            expToNextLevel = expToNextLevel + expnextLevelMultipler;
            currentEXP = exp;

        }
        // Shows progress as a percentage of the current threshold.
        EXPslider.value = (100f / expToNextLevel) * currentEXP;
    }

    IEnumerator LVLUP()
    {
        playerAudio.PlayOneShot(clips[0]);
        // PlayOneShot plays the level-up clip, and Play also starts the AudioSource's own assigned
        // clip.
        playerAudio.Play();
        lvlUPparticle.GetComponent<ParticleSystem>().Play();
        yield return null;
    }

    /// <summary>
    /// Runs every frame: all three skill timers grow by the frame time, while the overlays of
    /// skills 1 and 2 update only once the one-second tick has elapsed.
    /// </summary>
    void Update()
    {
        // Skill 1's level; skill 2 reads its own below.
        int level = levelSkill[0];
        //таймер до использования скила адсаурона
        _skillobject[0].TimerSkill += Time.deltaTime;
        _skillobject[1].TimerSkill += Time.deltaTime;
        _skillobject[2].TimerSkill += Time.deltaTime;

        _skillTimerToUse[0] += Time.deltaTime;
        _skillTimerToUse[1] += Time.deltaTime;
        //1
        if (!_skillBoolToReady[0] && _skillTimerToUse[0] >= 1)
        {
            // The cooldown is looked up for the current level, so an upgrade during a cooldown
            // changes the time needed.
            if (_skillobject[0].TimerSkill >= _skillfunction[0].Cdskill[level])
            {
                _skillBoolToReady[0] = true;
                _skillToReady[0].SetActive(false);
                _skillTextToReady[0].enabled = false;
                // The rest of Update is skipped for this frame, so the check for skill 2 waits
                // until the next frame.
                return;
            }
            else
            {
                //control time to Adsaude skill
                _skillTimerToUse[0] = 0;
                // The shown seconds restart from the current level's cooldown minus one when they
                // reach zero. The fill is cut by one step per second of that cooldown, so 1/8 per
                // tick for an 8 s cooldown.
                if (skillTextTime1 == 0)
                {
                    skillTextTime1 = (int)(_skillfunction[0].Cdskill[level] - 1);
                }
                else
                {
                    skillTextTime1--;
                }
                _skillTextToReady[0].text = "" + skillTextTime1;
                _skillToReady[0].GetComponent<Image>().fillAmount -= 1f / _skillfunction[0].Cdskill[level];
            }
        }
        //2
        if (!_skillBoolToReady[1] && _skillTimerToUse[1] >= 1)
        {
            // Same as skill 1, except that no early return follows.
            if (_skillobject[1].TimerSkill >= _skillfunction[1].Cdskill[levelSkill[1]])
            {
                _skillBoolToReady[1] = true;
                _skillToReady[1].SetActive(false);
                _skillTextToReady[1].enabled = false;
            }
            else
            {
                //control time to Adsaude skill
                _skillTimerToUse[1] = 0;
                if (skillTextTime2 == 0)
                {
                    // Same restart rule as skill 1: for a 6 s cooldown the display restarts at 5.
                    skillTextTime2 = (int)(_skillfunction[1].Cdskill[levelSkill[1]] - 1);
                }
                else
                {
                    skillTextTime2--;
                }
                _skillTextToReady[1].text = "" + skillTextTime2;
                _skillToReady[1].GetComponent<Image>().fillAmount -= 1f / _skillfunction[1].Cdskill[levelSkill[1]];
            }
        }
    }

    /// <summary>
    /// Opens targeting panel 0 only when the hero is not stunned, the cooldown is over and there is
    /// enough mana. Otherwise the call does nothing. InstSkill1 does not repeat the cooldown and
    /// mana checks.
    /// </summary>
    public void Skill1Button()
    {
        if (!playerHP.isStun)
        {
            var level = levelSkill[0];

            if (_skillobject[0].TimerSkill >= _skillfunction[0].Cdskill[level] && playerHP.currentMP >= _skillfunction[0].ManaOnSkill[level])
            {
                PlayerSkillsPanel[0].SetActive(false);
                PlayerSkillsPanel[1].SetActive(false);
                PlayerSkillsPanel[2].SetActive(false);
                UpdateMenu[0].SetActive(false);
                WordPanel[0].SetActive(true);
            }
        }
    }
    /// <summary>
    /// Requires at least one "Ward" charge saved in PlayerPrefs. There is no stun check here, and
    /// Ward handles the placement click.
    /// </summary>
    public void WardButton()
    {
        if (PlayerPrefs.GetInt("Ward") >= 1)
        {
            PlayerSkillsPanel[0].SetActive(false);
            PlayerSkillsPanel[1].SetActive(false);
            PlayerSkillsPanel[2].SetActive(false);
            UpdateMenu[0].SetActive(false);
            WordPanel[3].SetActive(true);
        }
    }
    public void Skill2Button()
    {
        if (!playerHP.isStun)
        {
            var level = levelSkill[1];

            if (_skillobject[1].TimerSkill >= _skillfunction[1].Cdskill[level] && playerHP.currentMP >= _skillfunction[1].ManaOnSkill[level])
            {
                PlayerSkillsPanel[0].SetActive(false);
                PlayerSkillsPanel[1].SetActive(false);
                PlayerSkillsPanel[2].SetActive(false);
                UpdateMenu[0].SetActive(false);
                WordPanel[1].SetActive(true);
            }
        }
    }
    /// <summary>
    /// Checks only stun before opening targeting panel 2. There is no cooldown or mana check here.
    /// </summary>
    public void Skill3Button()
    {
        if (!playerHP.isStun)
        {
            PlayerSkillsPanel[0].SetActive(false);
            PlayerSkillsPanel[1].SetActive(false);
            PlayerSkillsPanel[2].SetActive(false);
            UpdateMenu[0].SetActive(false);
            WordPanel[2].SetActive(true);
        }

    }

    /// <summary>
    /// Handles the click on targeting panel 0. The ray reaches 40 units and needs both the Ground
    /// layer and the "Ground" tag. Whether or not anything is cast, the end of the method closes
    /// the targeting panel and restores the normal panels, so a miss cancels the cast.
    /// </summary>
    public void InstSkill1(BaseEventData baseEven)
    {
        //сила скила
        if (!playerHP.isStun && !playerHP.isDead)
        {
            var level = levelSkill[0];
            // The cast throws InvalidCastException if the event passed in is not a pointer event.
            PointerEventData pEven = (PointerEventData)baseEven;
            Ray ray = cam.ScreenPointToRay(pEven.position);
            RaycastHit hit;

            //raycast
            if (Physics.Raycast(ray, out hit, 40, skillMask))
            {
                if (hit.collider.tag == "Ground")
                {
                    // Turns the hero to face the clicked point before the skill spawns.
                    Povorot(hit.point);

                    _skillobject[0].TimerSkill = 0;
                    playerHP.TakeMP(_skillfunction[0].ManaOnSkill[level]);

                    GameObject skill = Instantiate(_skillobject[0].objectSkill, hit.point, Quaternion.Euler(_skillobject[0].objectRotation));
                    playerAudio.PlayOneShot(clips[1]);
                    playerAudio.Play();
                    switch (herotype)
                    {
                        case HeroType.Ranger:
                            // For a Ranger, the skill appears 8 units above the clicked ground
                            // point.
                            skill.transform.position += Vector3.up * 8;
                            break;
                        case HeroType.FireHero:
                            break;
                        default:
                            break;
                    }
                    // Damage is configured on the object referenced by SkillObjectCol.ObjectCol,
                    // not on the spawned root, using the damage value for the current level.
                    skill.GetComponent<SkillObjectCol>().ObjectCol.GetComponent<SkillDamage>().ConfigureSkill(_skillfunction[0]._skillDamage[level], gameObject);




                    // Restarts the overlay at full fill with its text shown, and Update then
                    // drains it.
                    _skillBoolToReady[0] = false;
                    _skillToReady[0].SetActive(true);
                    _skillToReady[0].GetComponent<Image>().fillAmount = 1;
                    _skillTextToReady[0].enabled = true;
                }
            }
        }
        WordPanel[0].SetActive(false);
        UpdateMenu[0].SetActive(true);
        PlayerSkillsPanel[0].SetActive(true);
        PlayerSkillsPanel[1].SetActive(true);
        PlayerSkillsPanel[2].SetActive(true);
    }

    /// <summary>
    /// Places a ward at the clicked Ground point with the hero's rotation. There is no stun or
    /// death check.
    /// </summary>
    public void Ward(BaseEventData baseEven)
    {

        PointerEventData pEven = (PointerEventData)baseEven;
        Ray ray = cam.ScreenPointToRay(pEven.position);
        RaycastHit hit;

        //raycast
        if (Physics.Raycast(ray, out hit, 40, skillMask))
        {
            if (hit.collider.tag == "Ground")
            {
                Instantiate(Wardss, hit.point, transform.rotation);
                WordPanel[3].SetActive(false);
                UpdateMenu[0].SetActive(true);
                PlayerSkillsPanel[0].SetActive(true);
                PlayerSkillsPanel[1].SetActive(true);
                PlayerSkillsPanel[2].SetActive(true);
                // A charge is taken only when a ward is placed; after a miss the placement panel
                // stays open.
                PlayerPrefs.SetInt("Ward", PlayerPrefs.GetInt("Ward") - 1);
                Debug.Log("" + PlayerPrefs.GetInt("Ward"));
            }
        }

    }

    /// <summary>
    /// Spends the cooldown and mana at once, starts the power-shot animation, sets skillToUse and
    /// disables movement. Only the Ranger branch starts PowerShot, which releases the shot and
    /// gives control back one second later. As with InstSkill1, the panels are restored even after
    /// a miss.
    /// </summary>
    public void InstSkill2(BaseEventData baseEven)
    {
        //сила скила
        if (!playerHP.isStun && !playerHP.isDead)
        {
            var level = levelSkill[1];
            PointerEventData pEven = (PointerEventData)baseEven;
            Ray ray = cam.ScreenPointToRay(pEven.position);
            RaycastHit hit;
            //raycast
            if (Physics.Raycast(ray, out hit, 40, skillMask))
            {
                if (hit.collider.tag == "Ground")
                {
                    Povorot(hit.point);
                    anim.SetBool("attackPowerShot", true);
                    playerAttack.skillToUse = true;
                    playerControl.enabled = false;
                    _skillobject[1].TimerSkill = 0;
                    playerHP.TakeMP(_skillfunction[1].ManaOnSkill[level]);

                    switch (herotype)
                    {
                        case HeroType.Ranger:

                            StartCoroutine(PowerShot());

                            break;
                        case HeroType.FireHero:
                            break;
                        default:
                            break;
                    }

                    _skillBoolToReady[1] = false;
                    _skillToReady[1].SetActive(true);
                    _skillToReady[1].GetComponent<Image>().fillAmount = 1;
                    _skillTextToReady[1].enabled = true;
                }
            }
        }
        WordPanel[1].SetActive(false);
        UpdateMenu[0].SetActive(true);
        PlayerSkillsPanel[0].SetActive(true);
        PlayerSkillsPanel[1].SetActive(true);
        PlayerSkillsPanel[2].SetActive(true);
    }

    /// <summary>
    /// The level is read after the one-second wait, so an upgrade made during that second sets the
    /// damage. The shot spawns at ShootSpoot facing the hero's forward direction.
    /// </summary>
    IEnumerator PowerShot()
    {
        yield return new WaitForSeconds(1f);
        var level = levelSkill[1];

        GameObject skill = Instantiate(_skillobject[1].objectSkill, playerAttack.ShootSpoot.transform.position, transform.rotation);
        playerAudio.PlayOneShot(clips[2]);
        playerAudio.Play();
        playerAttack.skillToUse = false;
        playerControl.enabled = true;
        anim.SetBool("attackPowerShot", false);
        // VelocityChange ignores mass, so the shot always leaves at 20 units per second along the
        // hero's facing.
        skill.GetComponent<Rigidbody>().AddForce(transform.forward * 20, ForceMode.VelocityChange);
        skill.GetComponent<SkillDamage>().ConfigureSkill(_skillfunction[1]._skillDamage[level], gameObject);
    }


    /// <summary>
    /// Casts with no targeting panel and no raycast, spawning at ShootSpoot with the configured
    /// rotation. It resets the overlay in the same way as InstSkill1.
    /// </summary>
    public void Skill1()
    {
        var level = levelSkill[0];

        if (_skillobject[0].TimerSkill >= _skillfunction[0].Cdskill[level] && playerHP.currentMP >= _skillfunction[0].ManaOnSkill[level])
        {
            _skillobject[0].TimerSkill = 0;
            playerHP.TakeMP(_skillfunction[0].ManaOnSkill[level]);
            GameObject skill = Instantiate(_skillobject[0].objectSkill, GetComponent<PlayerAttack>().ShootSpoot.transform.position, Quaternion.Euler(_skillobject[0].objectRotation));
            skill.GetComponent<SkillDamage>().ConfigureSkill(_skillfunction[0]._skillDamage[level], gameObject);

            _skillBoolToReady[0] = false;
            _skillToReady[0].SetActive(true);
            _skillToReady[0].GetComponent<Image>().fillAmount = 1;
            _skillTextToReady[0].enabled = true;
        }
    }
    /// <summary>
    /// Only resets the timer, takes mana and spawns the skill with identity rotation. It does not
    /// configure damage or reset the overlay here.
    /// </summary>
    public void Skill2()
    {
        var level = levelSkill[1];
        if (_skillobject[1].TimerSkill >= _skillfunction[1].Cdskill[level] && playerHP.currentMP >= _skillfunction[1].ManaOnSkill[level])
        {
            _skillobject[1].TimerSkill = 0;
            playerHP.TakeMP(_skillfunction[1].ManaOnSkill[level]);
            Instantiate(_skillobject[1].objectSkill, GetComponent<PlayerAttack>().ShootSpoot.transform.position, Quaternion.identity);

        }
    }
    /// <summary>
    /// Same pattern as Skill2, for skill 3 and its own level.
    /// </summary>
    public void Skill3()
    {
        var level = levelSkill[2];

        if (_skillobject[2].TimerSkill >= _skillfunction[2].Cdskill[level] && playerHP.currentMP >= _skillfunction[2].ManaOnSkill[level])
        {
            _skillobject[2].TimerSkill = 0;
            playerHP.TakeMP(_skillfunction[2].ManaOnSkill[level]);
            Instantiate(_skillobject[2].objectSkill, GetComponent<PlayerAttack>().ShootSpoot.transform.position, Quaternion.identity);

        }
    }

    /// <summary>
    /// The first upgrade of a skill also sets skillReady, which is what later lets its button be
    /// enabled. For example, with 2 points one call raises the skill and leaves the menu open, and
    /// a second call spends the last point and closes the menu.
    /// </summary>
    public void UpdateSkill1()
    {
        // Skills 1 and 2 cap at level 6. With no point or at the cap, the call closes the menu
        // and enables the buttons of learned skills.
        if (pontSkill >= 1 && levelSkill[0] != 6)
        {
            pontSkill--;
            textPointSkill.text = pontSkill.ToString();
            _skillfunction[0].skillReady = true;
            levelSkill[0]++;
            // The menu closes only when the last point is spent; while points remain it stays open
            // for another pick.
            if (pontSkill == 0)
            {
                UpdateMenu[1].SetActive(false);
                UpdateMenu[2].SetActive(false);
                UpdateMenu[3].SetActive(false);
                SkillToReadyCanvass();
                if (_skillfunction[0].skillReady)
                {
                    SkillButtonPanel[0].GetComponent<Button>().enabled = true;
                }
                if (_skillfunction[1].skillReady)
                {
                    SkillButtonPanel[1].GetComponent<Button>().enabled = true;
                }
                if (_skillfunction[2].skillReady)
                {
                    SkillButtonPanel[2].GetComponent<Button>().enabled = true;
                }
                UpdateMenuOpen = false;
            }
        }
        else
        {
            UpdateMenu[1].SetActive(false);
            UpdateMenu[2].SetActive(false);
            UpdateMenu[3].SetActive(false);
            SkillToReadyCanvass();

            if (_skillfunction[0].skillReady)
            {
                SkillButtonPanel[0].GetComponent<Button>().enabled = true;
            }
            if (_skillfunction[1].skillReady)
            {
                SkillButtonPanel[1].GetComponent<Button>().enabled = true;
            }
            if (_skillfunction[2].skillReady)
            {
                SkillButtonPanel[2].GetComponent<Button>().enabled = true;
            }
            UpdateMenuOpen = false;
        }
    }
    /// <summary>
    /// Same rules as UpdateSkill1, applied to skill 2 with the same cap of 6.
    /// </summary>
    public void UpdateSkill2()
    {
        if (pontSkill >= 1 && levelSkill[1] != 6)
        {
            pontSkill--;
            textPointSkill.text = pontSkill.ToString();
            _skillfunction[1].skillReady = true;
            levelSkill[1]++;
            if (pontSkill == 0)
            {
                UpdateMenu[1].SetActive(false);
                UpdateMenu[2].SetActive(false);
                UpdateMenu[3].SetActive(false);
                SkillToReadyCanvass();
                if (_skillfunction[0].skillReady)
                {
                    SkillButtonPanel[0].GetComponent<Button>().enabled = true;
                }
                if (_skillfunction[1].skillReady)
                {
                    SkillButtonPanel[1].GetComponent<Button>().enabled = true;
                }
                if (_skillfunction[2].skillReady)
                {
                    SkillButtonPanel[2].GetComponent<Button>().enabled = true;
                }
                UpdateMenuOpen = false;
            }
        }
        else
        {
            UpdateMenu[1].SetActive(false);
            UpdateMenu[2].SetActive(false);
            UpdateMenu[3].SetActive(false);
            SkillToReadyCanvass();
            if (_skillfunction[0].skillReady)
            {
                SkillButtonPanel[0].GetComponent<Button>().enabled = true;
            }
            if (_skillfunction[1].skillReady)
            {
                SkillButtonPanel[1].GetComponent<Button>().enabled = true;
            }
            if (_skillfunction[2].skillReady)
            {
                SkillButtonPanel[2].GetComponent<Button>().enabled = true;
            }
            UpdateMenuOpen = false;
        }
    }
    /// <summary>
    /// Skill 3 needs a free point, a hero level of at least ultUpdate and a skill level below 4.
    /// For example, at hero level 5 with ultUpdate 4 the upgrade goes through and the next one
    /// needs level 8. When any condition fails, the else branch closes the menu without spending.
    /// </summary>
    public void UpdateSkill3()
    {
        if (pontSkill >= 1 && herolevel >= ultUpdate && levelSkill[2] != 4)
        {
            ultUpdate += 4;
            pontSkill--;
            textPointSkill.text = pontSkill.ToString();
            switch (herotype)
            {
                // Only Ranger sets skillReady, so for a FireHero the level rises but the skill 3
                // button is never enabled by these calls.
                case HeroType.Ranger:
                    _skillfunction[2].skillReady = true;


                    break;
            }
            levelSkill[2]++;
            if (pontSkill == 0)
            {
                UpdateMenu[1].SetActive(false);
                UpdateMenu[2].SetActive(false);
                UpdateMenu[3].SetActive(false);
                SkillToReadyCanvass();
                if (_skillfunction[0].skillReady)
                {
                    SkillButtonPanel[0].GetComponent<Button>().enabled = true;
                }
                if (_skillfunction[1].skillReady)
                {
                    SkillButtonPanel[1].GetComponent<Button>().enabled = true;
                }
                if (_skillfunction[2].skillReady)
                {
                    SkillButtonPanel[2].GetComponent<Button>().enabled = true;
                }
                UpdateMenuOpen = false;
            }
        }
        else
        {
            UpdateMenu[1].SetActive(false);
            UpdateMenu[2].SetActive(false);
            UpdateMenu[3].SetActive(false);
            SkillToReadyCanvass();
            if (_skillfunction[0].skillReady)
            {
                SkillButtonPanel[0].GetComponent<Button>().enabled = true;
            }
            if (_skillfunction[1].skillReady)
            {
                SkillButtonPanel[1].GetComponent<Button>().enabled = true;
            }
            if (_skillfunction[2].skillReady)
            {
                SkillButtonPanel[2].GetComponent<Button>().enabled = true;
            }
            UpdateMenuOpen = false;
        }
    }

    /// <summary>
    /// Does nothing without a skill point. Opening disables all three skill buttons, and closing
    /// re-enables only the learned ones.
    /// </summary>
    public void UpdateMenuSkills()
    {
        if (pontSkill >= 1)
        {
            if (!UpdateMenuOpen)
            {
                SkillButtonPanel[0].GetComponent<Button>().enabled = false;
                SkillButtonPanel[1].GetComponent<Button>().enabled = false;
                SkillButtonPanel[2].GetComponent<Button>().enabled = false;
                UpdateMenuOpen = true;
            }
            else
            {


                if (_skillfunction[0].skillReady)
                {
                    SkillButtonPanel[0].GetComponent<Button>().enabled = true;
                }
                if (_skillfunction[1].skillReady)
                {
                    SkillButtonPanel[1].GetComponent<Button>().enabled = true;
                }
                if (_skillfunction[2].skillReady)
                {
                    SkillButtonPanel[2].GetComponent<Button>().enabled = true;
                }
                UpdateMenuOpen = false;
            }
            // Each menu item is flipped from its own current state, so they stay in step only if
            // they start in the same state.
            UpdateMenu[1].SetActive(!UpdateMenu[1].activeSelf);
            UpdateMenu[2].SetActive(!UpdateMenu[2].activeSelf);
            UpdateMenu[3].SetActive(!UpdateMenu[3].activeSelf);

            SkillToReadyCanvass();
        }
    }

    /// <summary>
    /// A learned skill's canvas is always hidden. An unlearned skill's canvas is flipped, so it
    /// shows while the menu is open and hides on close as long as open and close calls alternate.
    /// </summary>
    private void SkillToReadyCanvass()
    {
        if (_skillfunction[0].skillReady)
        {
            SkillToReadyCanvas[0].SetActive(false);
        }
        else
        {
            SkillToReadyCanvas[0].SetActive(!SkillToReadyCanvas[0].activeSelf);
        }

        if (_skillfunction[1].skillReady)
        {
            SkillToReadyCanvas[1].SetActive(false);
        }
        else
        {
            SkillToReadyCanvas[1].SetActive(!SkillToReadyCanvas[1].activeSelf);
        }

        if (_skillfunction[2].skillReady)
        {
            SkillToReadyCanvas[2].SetActive(false);
        }
        else
        {
            SkillToReadyCanvas[2].SetActive(!SkillToReadyCanvas[2].activeSelf);
        }
    }

    /// <summary>
    /// Turns the hero instantly using the full 3D direction, so any height difference between the
    /// target and the hero also tilts the rotation.
    /// </summary>
    public void Povorot(Vector3 target)
    {
        var lookPos = (target - transform.position).normalized;
        var rotation = Quaternion.LookRotation(lookPos);
        transform.rotation = rotation;
    }

    /// <summary>
    /// Reloads the scene named "Demo11".
    /// </summary>
    public void Restart()
    {
        Application.LoadLevel("Demo11");
    }

    /// <summary>
    /// Shows the aura panel and swaps the open button for the close button; UIClosePanel reverses
    /// this.
    /// </summary>
    public void UIOpenPanel()
    {
        AuraPanel.SetActive(true);
        OpenPanel.SetActive(false);
        ClosePanel.SetActive(true);
    }
    public void UIClosePanel()
    {
        AuraPanel.SetActive(false);
        OpenPanel.SetActive(true);
        ClosePanel.SetActive(false);
    }

    /// <summary>
    /// Cases 1 to 4 start the attack-speed, damage, move-speed and regeneration auras in that
    /// order. Any other number does nothing.
    /// </summary>
    public void AuraUI(int numberAura)
    {
        switch (numberAura)
        {
            case 1:
                StartCoroutine(IEAuraSpeedAttack());
                break;
            case 2:
                StartCoroutine(IEAuraDamage());
                break;
            case 3:
                StartCoroutine(IEAuraSpeedMove());
                break;
            case 4:
                StartCoroutine(IEAuraRegen());
                break;
        }
    }

    /// <summary>
    /// Spends one saved charge and sets attack speed to 4 for 15 s. The stored speed is then
    /// restored, plus 0.15 if the level changed meanwhile, matching the per-level gain in
    /// AddEXPeriance. The flag stays set for 25 s in all, and without a charge or while busy the
    /// coroutine ends at once.
    /// </summary>
    IEnumerator IEAuraSpeedAttack()
    {
        if (PlayerPrefs.GetInt("AuraSpeedAttack") >= 1 && !aura[0])
        {
            var speed = PlayerPrefs.GetInt("AuraSpeedAttack") - 1;
            PlayerPrefs.SetInt("AuraSpeedAttack", speed);
            aura[0] = true;
            float s_speed = playerAttack.a_speed;
            var herolevell = herolevel;
            playerAttack.a_speed = 4;
            yield return new WaitForSeconds(15);
            playerAttack.a_speed = herolevell == herolevel ? s_speed : s_speed += 0.15f;
            yield return new WaitForSeconds(10);
            aura[0] = false;
        }
    }
    /// <summary>
    /// Same pattern as the attack-speed aura: damage is 100 for 15 s, then restored with the
    /// per-level +6 if the level changed.
    /// </summary>
    IEnumerator IEAuraDamage()
    {
        if (PlayerPrefs.GetInt("AuraDamage") >= 1 && !aura[1])
        {
            var speed = PlayerPrefs.GetInt("AuraDamage") - 1;
            PlayerPrefs.SetInt("AuraDamage", speed);
            aura[1] = true;
            var herolevell = herolevel;
            int damage = playerAttack._Damage;
            playerAttack._Damage = 100;
            yield return new WaitForSeconds(15);
            playerAttack._Damage = herolevell == herolevel ? damage : damage + 6;
            yield return new WaitForSeconds(10);
            aura[1] = false;
        }
    }
    /// <summary>
    /// Move speed is 10 for 15 s. It is restored to the saved value either way, since AddEXPeriance
    /// does not change movement speed.
    /// </summary>
    IEnumerator IEAuraSpeedMove()
    {
        if (PlayerPrefs.GetInt("AuraSpeedMove") >= 1 && !aura[2])
        {
            var speed = PlayerPrefs.GetInt("AuraSpeedMove") - 1;
            PlayerPrefs.SetInt("AuraSpeedMove", speed);
            aura[2] = true;
            float speedmove = playerControl.SpeedPlayer;
            var herolevell = herolevel;
            playerControl.SpeedPlayer = 10;
            yield return new WaitForSeconds(15);
            playerControl.SpeedPlayer = herolevell == herolevel ? speedmove : speedmove;
            yield return new WaitForSeconds(10);
            aura[2] = false;
        }
    }
    /// <summary>
    /// Sets both regeneration rates to 10 for 15 s and keeps the aura blocked for 10 s after that.
    /// </summary>
    IEnumerator IEAuraRegen()
    {
        if (PlayerPrefs.GetInt("AuraRegen") >= 1 && !aura[3])
        {
            var speed = PlayerPrefs.GetInt("AuraRegen") - 1;
            PlayerPrefs.SetInt("AuraRegen", speed);
            aura[3] = true;
            float regenMP = playerHP.regenMP;
            float regenHP = playerHP.regenHP;
            var herolevell = herolevel;
            playerHP.regenHP = 10;
            playerHP.regenMP = 10;
            yield return new WaitForSeconds(15);
            // Regen values are put back from the copies saved at start, plus one level-up's gain
            // if the level changed.
            playerHP.regenHP = herolevell == herolevel ? regenHP : regenHP + 0.45f;
            playerHP.regenMP = herolevell == herolevel ? regenMP : regenMP + 0.3f;
            yield return new WaitForSeconds(10);
            aura[3] = false;
        }
    }
}
