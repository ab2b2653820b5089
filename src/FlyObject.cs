using UnityEngine;

public class FlyObject : MonoBehaviour
{
    public float damage;
    public Vector2 foward;
    private void OnTriggerEnter2D(Collider2D collision)
    {
    }

    /// <summary>
    /// Only objects with a Monster component are hurt, and they are knocked back along foward.
    /// </summary>
    public virtual void MonsterEnter(Collider2D collision)
    {
        Monster mosn = collision.GetComponent<Monster>();
        if (mosn != null)
        {
            mosn.Damage((int)damage, foward);
        }
    }
}
