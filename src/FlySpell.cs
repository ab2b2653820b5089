/*
 * A projectile whose damage comes from SetSpell. It knocks each touched Monster back against that
 * monster's own chasing direction.
 */
using UnityEngine;

public class FlySpell : FlyObject
{
    public void SetSpell(float d)
    {
        damage = d;
    }
    public override void MonsterEnter(Collider2D collision)
    {
        Monster monster = collision.GetComponent<Monster>();
        if (monster != null)
        {
            // While chasing, a monster's forward points at the player, so negating it pushes the
            // monster away from the player; a zero forward gives no knockback movement.
            monster.Damage((int)damage,monster.forward*-1);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        MonsterEnter(collision);
    }
}
