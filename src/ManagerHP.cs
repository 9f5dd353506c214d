/*
 * Tracks a float health pool against a slider, starting full at maxHP. TakeDamage lowers it and
 * refreshes the slider, hiding its fill at zero or below. The first time health reaches zero the
 * animator's dead flag is set, and later damage is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerHP : MonoBehaviour
{

    public float maxHP;
    public float currentHP;
    public Slider sliderHP;
    public GameObject sliderfill;

    Animator anim;

    bool isDead;

    void Start()
    {
        anim = GetComponent<Animator>();
        currentHP = maxHP;
        sliderHP.maxValue = maxHP;
        sliderHP.value = maxHP;
    }
    void UpdateSliderHP()
    {
        sliderHP.value = currentHP; 
        if (currentHP <= 0)
        {
        sliderfill.SetActive(false);
        }
        else
        {
            sliderfill.SetActive(true);
        }
    }

    public void TakeDamage(float amount)
    {

        if (isDead)
            return;

        currentHP -= amount;
        UpdateSliderHP();

        if (currentHP <= 0)
        {
            Death();
        }
    }

    void Death()
    {
        isDead = true;
        anim.SetBool("dead", true);
    }
}
