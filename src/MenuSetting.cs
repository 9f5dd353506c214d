/*
 * Drives the main menu: Awake restores the quality level, sound volume, gold and five
 * purchased-item counts from PlayerPrefs. The button handlers toggle the shop and settings panels,
 * start loading the game, change settings and buy items. Buy finds the item by its price, takes
 * the gold, increments that item's PlayerPrefs count and refreshes the labels. Everything
 * persistent lives in PlayerPrefs, so gold and counts carry between sessions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class MenuSetting : MonoBehaviour
{
    public GameObject settings;
    public GameObject shop;
    public GameObject qualityMenu;
    ButtonGroup qualityGroup;

    public Slider volume;

    public Text t_Gold;

    public Text[] aura;

    void Awake()
    {
        qualityMenu = GameObject.FindGameObjectWithTag("QualityMenu");
        // Missing PlayerPrefs keys read as 0, so a first run uses quality level 0, volume 0, and
        // zero gold and items.
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("QualitySetting"));

        volume.value = PlayerPrefs.GetFloat("SoundSetting");
        t_Gold.text = PlayerPrefs.GetInt("Gold").ToString();

        aura[0].text = PlayerPrefs.GetInt("AuraSpeedAttack").ToString();
        aura[1].text = PlayerPrefs.GetInt("AuraDamage").ToString();
        aura[2].text = PlayerPrefs.GetInt("AuraSpeedMove").ToString();
        aura[3].text = PlayerPrefs.GetInt("AuraRegen").ToString();
        aura[4].text = PlayerPrefs.GetInt("Ward").ToString();
    }

    /// <summary>
    /// Rereads the five item counts after a purchase; the order of the aura entries matches
    /// Awake's.
    /// </summary>
    void TextUpdate()
    {
        aura[0].text = PlayerPrefs.GetInt("AuraSpeedAttack").ToString();
        aura[1].text = PlayerPrefs.GetInt("AuraDamage").ToString();
        aura[2].text = PlayerPrefs.GetInt("AuraSpeedMove").ToString();
        aura[3].text = PlayerPrefs.GetInt("AuraRegen").ToString();
        aura[4].text = PlayerPrefs.GetInt("Ward").ToString();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.V))
        {
            // Pressing V sets gold to 2500 and shows it.
            PlayerPrefs.SetInt("Gold",2500);
            t_Gold.text = PlayerPrefs.GetInt("Gold").ToString();
        }
    }

    //Кнопки
    public void Play()
    {
        Loading.Load(LoadingScene.Game);
    }
    /// <summary>
    /// Opening one panel closes the other; the same button closes its own panel again.
    /// </summary>
    public void Shop()
    {
        settings.SetActive(false);
        shop.SetActive(!shop.activeSelf);
    }
    public void Setting()
    {
        shop.SetActive(false);
        settings.SetActive(!settings.activeSelf);
    }
    public void ExitGame()
    {
        Application.Quit();
    }
    public void setMusic(float value)
    {
        // Only the in-memory Settings value changes; unlike sound, music is not written to
        // PlayerPrefs.
        Settings.music = value;
    }
    public void setSound(float value)
    {
        Settings.sound = value;
        PlayerPrefs.SetFloat("SoundSetting", value);
    }
    public void Buy(int buy)
    {
        // The price picks the item: 2200 speed attack, 2000 damage, 1400 move speed, 1500 regen,
        // 500 ward. Any other amount leaves aura at 0.
        int aura = 0;
        if (buy == 2200)
        {
            aura = 1;

        }
        if (buy == 2000)
        {
            aura = 2;
        }
        if (buy == 1400)
        {
            aura = 3;
        }
        if (buy == 1500)
        {
            aura = 4;
        }
        if (buy == 500)
        {
            aura = 5;
        }
        // With 3000 gold, Buy(2200) leaves 800 and raises AuraSpeedAttack by one; with 2000 gold
        // nothing changes.
        if (PlayerPrefs.GetInt("Gold") >= buy)
        {
            int currentGold = PlayerPrefs.GetInt("Gold");
            PlayerPrefs.SetInt("Gold", currentGold - buy);

            // Gold is already deducted here; with aura 0 no case runs, so no item is added and the
            // gold label keeps its old value.
            switch (aura)
                {
                    case 1:
                PlayerPrefs.SetInt("AuraSpeedAttack", PlayerPrefs.GetInt("AuraSpeedAttack") + 1);
                        t_Gold.text = PlayerPrefs.GetInt("Gold").ToString();
                        TextUpdate();
                        break;
                    case 2:
                PlayerPrefs.SetInt("AuraDamage", PlayerPrefs.GetInt("AuraDamage") + 1);
                        t_Gold.text = PlayerPrefs.GetInt("Gold").ToString();
                        TextUpdate();
                        break;
                    case 3:
                PlayerPrefs.SetInt("AuraSpeedMove", PlayerPrefs.GetInt("AuraSpeedMove") + 1);
                        t_Gold.text = PlayerPrefs.GetInt("Gold").ToString();
                        TextUpdate();
                        break;
                    case 4:
                PlayerPrefs.SetInt("AuraRegen", PlayerPrefs.GetInt("AuraRegen") + 1);
                        t_Gold.text = PlayerPrefs.GetInt("Gold").ToString();
                        TextUpdate();
                        break;
                    case 5:
                PlayerPrefs.SetInt("Ward", PlayerPrefs.GetInt("Ward") + 1);
                        t_Gold.text = PlayerPrefs.GetInt("Gold").ToString();
                        TextUpdate();
                        break;
            }
        }
    }
    public void setQuality(int level)
    {
        QualitySettings.SetQualityLevel(level);
        PlayerPrefs.SetInt("QualitySetting", level);
    }
}
