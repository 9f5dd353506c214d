/*
 * Runs the wave game: Awake spawns the player from Resources at a random spot, then Start begins
 * the SpawnMonster coroutine and a looping music coroutine. SpawnMonster waits until every mob it
 * created is destroyed, then spawns the next Wave entry in pairs at two spawn points. It copies
 * that wave's hp, experience and damage onto each mob. mobsCounts is a shared counter that other
 * scripts lower, and LoseGame stops spawning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class Wave
{
    public int mobCount;
    public GameObject mob;
    public int damage;
    public float maxhp;
    public float expiriance;
}

public class Game : MonoBehaviour
{
    public Wave[] wave;

    public float StartTime;
    bool startGame;
    public Transform[] SpawnPosition;

    MobHP hpmoba;
    public Text TextWave;
    public Text TextMobs;
    public int mobsCounts;
    int liveMobs;

    public static Game Instance { get; private set; }

    int numberwave;

    GameObject Player;
    PlayerHP playerhp;

    public GameObject[] music;

    bool losegame;

    void Awake()
    {
        Instance = this;
        // Spawned here so the instance exists when Start looks up the Player tag.
        SpawnPlayer();
        TextWave.text = "Wave : 1";
    }

    void Start()
    {
        // Started by name so LoseGame can stop it with StopCoroutine by the same name.
        StartCoroutine("SpawnMonster");
        Player = GameObject.FindGameObjectWithTag("Player");
        playerhp = Player.GetComponent<PlayerHP>();
        StartCoroutine(MusicPlay());
    }


    /// <summary>
    /// After 3 seconds, plays music[0] for 65 seconds and then music[1] for 60 seconds, forever;
    /// needs at least two entries.
    /// </summary>
    IEnumerator MusicPlay()
    {
        yield return new WaitForSeconds(3);
        while (true)
        {
            music[1].SetActive(false);
            music[0].SetActive(true);
            yield return new WaitForSeconds(65);
            music[0].SetActive(false);
            music[1].SetActive(true);
            yield return new WaitForSeconds(60);
            yield return null;
        }
    }
    public void LoseGame()
    {
        StopCoroutine("SpawnMonster");
    }
    /// <summary>
    /// Every mob spawned so far; destroyed ones compare equal to null under Unity's equality, which
    /// is how a wave is judged cleared.
    /// </summary>
    public List<GameObject> Mobs;

    void Update()
    {
        TextMobs.text = "Mobs : " + mobsCounts;
        // numberwave is incremented once a wave's spawning ends, so while the first wave spawns
        // this reads 0 and afterwards 1.
        TextWave.text = "Wave : " + numberwave;
    }

    IEnumerator SpawnMonster()
    {
        numberwave = 0;
        yield return new WaitForSeconds(StartTime);

        while (true)
        {
            liveMobs = 0;
            foreach (GameObject mob in Mobs)
            {
                if (mob != null)
                {
                    liveMobs++;
                }
            }
            // A new wave starts only when no spawned mob is left alive.
            if (liveMobs == 0)
            {
                if (numberwave != 0)
                {
                    yield return new WaitForSeconds(0);
                }
                // Steps by two and spawns two mobs per step, so mobCount 5 gives i = 0, 2, 4 and
                // six mobs. Each pair waits 3 seconds first; while the player is dead the pair is
                // skipped without waiting.
                for (int i = 0; i < wave[numberwave].mobCount; i+=2)
                { 
                    if (!playerhp.isDead)
                    {
                        yield return new WaitForSeconds(3);
                        GameObject Mob1 = Instantiate(wave[numberwave].mob, SpawnPosition[0].position, Quaternion.Euler(0, 180, 0));
                        MobHP Hpmoba1 = Mob1.GetComponent<MobHP>();
                        Hpmoba1.maxHP = wave[numberwave].maxhp;
                        Hpmoba1.currentHP = wave[numberwave].maxhp;
                        Hpmoba1.EXPiriance = wave[numberwave].expiriance;
                        Mob1.GetComponent<MobsAI>()._damage = wave[numberwave].damage;
                        Mobs.Add(Mob1);
                        mobsCounts++;

                        GameObject Mob2 = Instantiate(wave[numberwave].mob, SpawnPosition[1].position, Quaternion.Euler(0, 180, 0));
                        MobHP Hpmoba2 = Mob2.GetComponent<MobHP>();
                        Hpmoba2.maxHP = wave[numberwave].maxhp;
                        Hpmoba2.currentHP = wave[numberwave].maxhp;
                        Hpmoba2.EXPiriance = wave[numberwave].expiriance;
                        Mob2.GetComponent<MobsAI>()._damage = wave[numberwave].damage;
                        Mobs.Add(Mob2);

                        mobsCounts++;
                    }
                }
                // Past the last entry the index stays put, so the final wave repeats each time the
                // field is cleared.
                if (numberwave + 1 < wave.Length)
                {
                    numberwave++;
                }
            }
            yield return null;
        }
    }

    void SpawnPlayer()
    {
        Object.Instantiate(Resources.Load<GameObject>("Player"), GetRandomPlayerPosition(), Quaternion.identity);
    }

    Vector3 GetRandomPlayerPosition()
    {

        // Each of x and z gets a magnitude between 2.5 and 4 and a random sign, e.g. (-3.1, 2,
        // 2.7), keeping the player away from the centre.
        return new Vector3(Random.Range(2.5f, 4f) * (Random.Range(0, 2) == 1 ? -1 : 1), 2, Random.Range(2.5f, 4f) * (Random.Range(0, 2) == 1 ? -1 : 1));
    }
}
