/*
 * An autonomous turret. A coroutine started in Start loops forever: it waits a randomised
 * cooldown, finds the nearest living monster within radius, damages it, fires the muzzle effect
 * and plays the gun sound. The same search stores targetPos and hasMonster, which Update uses to
 * flip the sprite and turn the pivot toward the target. SetGun, called by GunAttack, sets the
 * cooldown and damage that later shots use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunSingle : MonoBehaviour
{
    public GunFore gunfire;
    public SpriteRenderer spriteRenderer;
    public float gunTime;//冷却时间
    float cooldown = 1;
    public float damage;
    public Transform point;//搜寮圆心转换点
    public float radius;//搜寮范围半径
    public LayerMask monster;//怪物层级

    private Vector2 targetPos;//怪物位置
    public Vector2 dFoward;//初始的方向
    public float roatSpeeed;//旋转速度
    public float rotationAngle;//初始的角度

    bool hasMonster;
    bool runing;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Shooting());
    }

    IEnumerator Shooting()
    {
        while (true)
        {
            // The wait is random between 0.75x and 1.25x cooldown: with cooldown 2 it is 1.5 to 2.5
            // s. cooldown is 1 until SetGun is called.
            yield return new WaitForSeconds(cooldown * 3f / 4f + cooldown * Random.Range(0f, 1f) /2);
            Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, radius, monster);
            // Aim data is refreshed only once per shot cycle, so between shots the gun keeps
            // turning toward where the target was at the last search.
            hasMonster = false;
            // Only monsters strictly nearer than radius qualify, and the closest living one wins.
            float distance = radius;
            Monster nowMonster = null;
            foreach (Collider2D collider in colliders)
            {
                if (collider != null)
                {
                    Monster m = collider.GetComponent<Monster>();
                    if (m != null && !m.dead)//获得的物体中有怪物
                    {
                        float temp = Vector2.Distance(transform.position, m.transform.position);
                        if (temp < distance)//怪物中找到最近的那个
                        {
                            distance = temp;
                            targetPos = m.transform.position;
                            nowMonster = m;
                            if(!hasMonster)hasMonster = true;
                        }
                    }
                }
            }
            if (nowMonster != null)
            {
                // Damage is truncated to an int, so a damage of 7.9 deals 7.
                nowMonster.Damage((int)damage, nowMonster.forward * -1);
                gunfire.Fire();
                PlaySound.mySound.SoundGun();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (hasMonster)//如果搜寮到怪物
        {
            Vector2 current = targetPos - (Vector2)transform.position;//怪物的方向向量
            if (current.magnitude > 0.5f)
            {
                // The ±0.1 band leaves the flip unchanged when the target is nearly straight above
                // or below.
                if (current.x > 0.1f)
                {
                    if (spriteRenderer.flipY)
                    {
                        spriteRenderer.flipY = false;
                    }
                }
                else if (current.x < -0.1f)
                {
                    if(!spriteRenderer.flipY)spriteRenderer.flipY = true;
                }
                float angle = Vector2.SignedAngle(point.right, current);//枪械当前方向和朝向的角度
                // The gun turns at a fixed roatSpeeed degrees per second in the direction of the
                // angle's sign and stops within 2 degrees, which prevents oscillation. Example:
                // roatSpeeed 180 at 60 frames per second turns the pivot 3 degrees per frame.
                if (Mathf.Abs(angle) > 2f)
                {
                    float zAngle = 0;
                    if (angle > 0)
                    {
                        zAngle = roatSpeeed * Time.deltaTime;
                    }
                    else
                    {
                        zAngle = -roatSpeeed * Time.deltaTime;
                    }
                    // Multiplying by the axis rotation turns the pivot about its local z axis,
                    // relative to its current facing.
                    point.localRotation *= Quaternion.AngleAxis(zAngle, Vector3.forward);
                }
            }
        }//看向怪物
    }

    public void SetGun(float multiplier,float damage)
    {
        // The multiplier comes from GunAttack, so 0.9 with gunTime 2 gives 1.8.
        cooldown = gunTime * multiplier;
        this.damage = damage;
    }
}
