using UnityEngine;

/// <summary>
/// An arrow in flight: it hurts the first mob (an arrow of the player), the player (an arrow of a
/// mob) or health bar it meets, never its owner, and is then removed.
/// </summary>
public class ArrowScript : MonoBehaviour
{
    public float lifeTime = 3f;

    int damage;
    GameObject owner;
    string ownerTag;
    bool hit;

    void Start()
    {
        Destroy(gameObject, lifeTime);
    }

    public void ConfigureArrow(int damage, GameObject owner)
    {
        this.damage = damage;
        this.owner = owner;
        ownerTag = owner.tag;
    }

    public void ConfigureArrowPlayerRangerUlt(int damage, GameObject owner, int ultDamage)
    {
        ConfigureArrow(damage + ultDamage, owner);
    }

    void OnTriggerEnter(Collider other)
    {
        if (hit || other.gameObject == owner)
        {
            return;
        }
        MobHP mob = other.GetComponent<MobHP>();
        PlayerHP player = other.GetComponent<PlayerHP>();
        ManagerHP bar = other.GetComponent<ManagerHP>();
        if (ownerTag == "Player" && other.tag == "Mob" && mob != null)
        {
            mob.TakeDamageMob(damage, owner);
        }
        else if (ownerTag == "Mob" && other.tag == "Player" && player != null)
        {
            player.TakeDamage(damage, owner);
        }
        else if (bar != null)
        {
            bar.TakeDamage(damage);
        }
        else
        {
            return;
        }
        hit = true;
        Destroy(gameObject);
    }
}
