/*
 * Holds the base's life, starting at 50, and lowers it when a living mob other than TrollSmall
 * enters its trigger. That mob is destroyed and Game's mob counter lowered. At zero or below it
 * shows the lose and ad panels once and stops Game's spawning. It also hosts the pause, restart
 * and menu buttons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GlobalHP : MonoBehaviour
{

    public int currentHP;

    public Text textcurrent;
    public GameObject PanelDeadPlayer;
    public static GlobalHP Instance { get; private set; }

    private int startHP = 50;
    public GameObject YouLose;

    public GameObject Reklama;

    bool isDead;

    /// <summary>
    /// Set on first call so the lose panels and their timer are shown only once.
    /// </summary>
    bool b_reklama;

    void Awake()
    {
        Instance = this;
    }


    void Start()
    {
        currentHP = startHP;
        textcurrent.text = "Life : " + currentHP;
    }


    public void TakeDamage(int amount)
    {
        // The hit that brings life to zero or below loses the game; later hits only repeat it.
        if (currentHP > 0)
        {
            currentHP -= amount;
            textcurrent.text = "Life : " + currentHP;
        }
        if (currentHP <= 0)
        {
            Reklamaaa();
            Game.Instance.LoseGame();
        }
    }

    /// <summary>
    /// Waits 6 seconds of scaled time, so the ad stays up longer while the game is paused.
    /// </summary>
    IEnumerator IEReklama()
    {
        yield return new WaitForSeconds(6);
        Reklama.SetActive(false);
    }
    public void Reklamaaa()
    {
        if (!b_reklama)
        {
            b_reklama = true;
            YouLose.SetActive(true);
            Reklama.SetActive(true);
            StartCoroutine(IEReklama());
        }
    }

    private void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag == "Mob")
        {
            if (!collision.GetComponent<MobHP>().isDead)
            {
                MobsAI mobAI = collision.GetComponent<MobsAI>();
                // This trigger neither damages the base nor removes TrollSmall mobs.
                if (mobAI.mobtype != MobsAI.MobType.TrollSmall)
                {
                    Game.Instance.mobsCounts--;
                    Debug.Log("DADA");
                    TakeDamage(mobAI.damageToTron);
                    Destroy(collision.gameObject);
                }
            }
        }
    }
    public void ButtonPause()
    {
        PanelDeadPlayer.SetActive(!PanelDeadPlayer.activeSelf);
        if (PanelDeadPlayer.activeSelf)
        {
            // Pausing freezes scaled time; the panel toggles, so the same button also resumes.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
    public void Restart()
    {
        // timeScale persists across scene loads, so it is reset before leaving a paused game.
        Time.timeScale = 1;
        Application.LoadLevel("Demo11");
    }
    public void ToMenu()
    {
        Time.timeScale = 1;
        Loading.Load(LoadingScene.Menu);
    }
}
