/*
 * Base for projectiles. It holds a damage value and a knockback direction, and MonsterEnter
 * applies both to a Monster found on the touched collider.
 */
using UnityEngine;

public class FlyObject : MonoBehaviour
{
    public float damage;
    public Vector2 foward;
    private void OnTriggerEnter2D(Collider2D collision)
    {
    }

    public virtual void MonsterEnter(Collider2D collision)
    {
        Monster monster = collision.GetComponent<Monster>();
        if (monster != null)
        {
            // The float damage is truncated, so 2.9 deals 2. The stored direction becomes the
            // monster's knockback direction.
            monster.Damage((int)damage, foward);
        }
    }
}
