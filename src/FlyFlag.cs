using UnityEngine;

public class FlyFlag : FlyObject
{
    public float flyTime;
    private void Start()
    {
        // If SetFlag is called in the same frame as Instantiate, it runs before Start, so flyTime
        // is already set here.
        Destroy(gameObject, flyTime);
    }
    public void SetFlag(float damage1,float time,Vector2 foward1,float scale,float speedPercent)
    {
        damage = damage1;
        flyTime = time;
        foward = foward1;
        gameObject.transform.localScale = Vector3.one*scale;
        GetComponent<Rigidbody2D>().velocity = foward1 * speedPercent;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        MonsterEnter(collision);
    }
}
