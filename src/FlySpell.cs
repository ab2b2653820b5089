using UnityEngine;

public class FlySpell : FlyObject
{
    public void SetSpell(float d)
    {
        damage = d;
    }
    /// <summary>
    /// Knocks the monster back opposite to its own chase direction, not along the spell's path.
    /// </summary>
    public override void MonsterEnter(Collider2D collision)
    {
        Monster mosn = collision.GetComponent<Monster>();
        if (mosn != null)
        {
            mosn.Damage((int)damage,mosn.forward*-1);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        MonsterEnter(collision);
    }
}
