/*
 * A projectile that SetFlag sets up with damage, lifetime, size and velocity. It damages any
 * Monster it touches and knocks it back along the projectile's own direction.
 */
using UnityEngine;

public class FlyFlag : FlyObject
{
    public float flyTime;
    private void Start()
    {
        // Start runs after the Instantiate call that creates the object, so a SetFlag call made
        // straight after spawning sets the lifetime used here.
        Destroy(gameObject, flyTime);
    }
    public void SetFlag(float damage,float time,Vector2 forward,float scale,float speedPercent)
    {
        this.damage = damage;
        flyTime = time;
        foward = forward;
        gameObject.transform.localScale = Vector3.one*scale;
        // Velocity is forward scaled by speedPercent, so with a unit forward, speedPercent is the
        // speed.
        GetComponent<Rigidbody2D>().velocity = forward * speedPercent;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        MonsterEnter(collision);
    }
}
