/*
 * An enemy that, on each physics step, walks straight at the player, or slides along the hit
 * direction while knocked back; while alive it is always pushed apart from nearby monsters. A hit
 * spawns a damage number, plays the hit animation and subtracts health. Below 1 health it grants
 * experience through GameManager, spawns the exp object and is destroyed after a second. A freeze
 * stops movement for a time, but not the separation push.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Monster : MonoBehaviour
{
    PlayManager player;
    public SpriteRenderer mainTexture;
    public SpriteRenderer attackTexture;
    [Header("怪物设定")]
    public float speed;
    public float damage;
    public float healthPoint;
    public int expPoint;
    public bool dead;

    public Vector2 forward;
    public bool initFaceRight;
    public bool faceRight;

    [Header("状态")]
    public bool canMove;    //是否可以移动
    public bool repulse;    //是否被击飞
    public float repulseSpeed;  //击飞速度
    public float repulseTime;   //击飞时间
    Vector2 repulseForward;  //击飞方向
    float rTime; //击飞计时
    [Header("斥力设定")]
    public LayerMask monsterMask; //怪物mask
    public float radius;  //排斥检测半径
    public float maxforce;   //最大推力
    public float maxSpeed;  //最大速度
    public Vector2 reforceSpeed;  //合推力
    [Header("动画")]
    public Animator rootAnimator;
    public Animator baseAnimator;
    public Animator beAttackAnimator;
    public Blood blood;
    public GameObject exp;
    void Start()
    {
        player = GameManager.gameManager.playManager;

        if (player == null)
        {
            // Without a player there is nothing to chase, so movement is switched off; otherwise
            // canMove keeps its inspector value.
            canMove = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void FixedUpdate()
    {
        if (!dead)
        {
            if (canMove)
            {
                if (!repulse)
                {
                    forward = player.transform.position - transform.position;
                    if (forward.magnitude < 0.05f)
                    {
                        // A monster almost on top of the player stops, instead of normalising a
                        // tiny vector.
                        forward = Vector2.zero;
                    }
                    else
                    {
                        forward = forward.normalized;
                        // The ±0.02 band leaves the facing unchanged when the player is almost
                        // straight above or below, so the sprite does not flip back and forth.
                        if (forward.x < -0.02f)
                        {
                            if (faceRight)
                                Flip();
                        }
                        else if (forward.x > 0.02f)
                        {
                            if (!faceRight)
                                Flip();
                        }
                    }

                    // With forward normalised or zero, move equals velocity, so speed is in units
                    // per second.
                    Vector2 velocity = forward * speed;
                    Vector2 move = forward * velocity.magnitude;
                    transform.position += new Vector3(move.x, move.y, 0) * Time.fixedDeltaTime;
                }
                else
                {
                    if (rTime > 0)
                    {
                        // Only vectors of about unit length or more are normalised, so a shorter
                        // direction gives a proportionally slower knockback.
                        if (repulseForward.magnitude > 0.99f)
                            repulseForward = repulseForward.normalized;
                        Vector2 velocity = repulseForward * repulseSpeed;
                        transform.position += new Vector3(velocity.x, velocity.y, 0) * Time.fixedDeltaTime;
                        rTime -= Time.fixedDeltaTime;
                    }
                    else
                    {
                        // When the knockback timer runs out, the paused root animation resumes and
                        // chasing takes over on the next step.
                        rTime = 0;
                        rootAnimator.speed = 1;
                        repulse = false;
                    }

                }
            }
            // This also runs when canMove is false, so frozen monsters are still pushed apart.
            CheckMonster();
        }
    }

    void CheckMonster()
    {
        reforceSpeed = Vector2.zero;
        Collider2D[] nearby = Physics2D.OverlapCircleAll(transform.position, radius, monsterMask);

        foreach (Collider2D item in nearby)
        {
            // This monster's own collider, if it matches the mask, adds nothing, because a zero
            // vector normalises to zero.
            Vector2 away = gameObject.transform.position - item.transform.position;
            // Distance is divided by 2·radius+0.1 and capped at 1. With radius 0.5, a neighbour
            // 0.55 away gives 0.5, so its push is 0.6·maxforce; any neighbour gives at least
            // 0.1·maxforce.
            float distance = away.magnitude / (radius * 2 + 0.1f);
            if (distance > 1)
            {

                distance = 1;
            }
            Vector2 push = ((1 - distance + 0.1f) * maxforce * away.normalized);
            reforceSpeed += push;
        }

        // The summed push is capped at maxSpeed and applied as a per-second velocity.
        if (reforceSpeed.magnitude > maxSpeed)
        {
            reforceSpeed = reforceSpeed.normalized * maxSpeed;
        }
        transform.position += new Vector3(reforceSpeed.x, reforceSpeed.y, 0) * Time.fixedDeltaTime;
    }

    public void Flip()
    {
        faceRight = !faceRight;
        // Sprites are flipped exactly when the current facing differs from the initial facing; for
        // example, initFaceRight true and faceRight false give flipX true.
        mainTexture.flipX = attackTexture.flipX = !(faceRight == initFaceRight);
    }

    public void Damage(int damage)
    {
        blood.SetBlood(damage, faceRight);
        beAttackAnimator.SetTrigger("attack");
        healthPoint -= damage;
        CheckHP();
    }

    public void Damage(int damage, Vector2 direction)
    {
        blood.SetBlood(damage, !faceRight);
        beAttackAnimator.SetTrigger("attack");
        Repulse(direction);
        healthPoint -= damage;
        PlaySound.mySound.SoundMonster();
        CheckHP();
    }

    void CheckHP()
    {
        // The dead flag stops later hits from granting experience or scheduling destruction a
        // second time; a health of 0.5 already counts as dead.
        if (healthPoint < 1 && !dead)
        {
            dead = true;
            GameManager.gameManager.AddEXP(expPoint);
            baseAnimator.SetTrigger("dead");
            Destroy(gameObject, 1);
            if (exp != null)
            {
                Instantiate(exp, transform.position, Quaternion.identity);
            }
        }
    }

    void Repulse(Vector2 direction)
    {
        if (!repulse)
        {
            repulse = true;
        }
        // Each hit restarts the knockback timer and direction, so repeated hits extend the
        // knockback, and the root animation is held still until it ends.
        rTime = repulseTime;
        rootAnimator.speed = 0;
        repulseForward = direction;
    }

    public void StartFreeze(float seconds)
    {
        // A freeze that starts while the monster cannot move is ignored, so overlapping freezes
        // never turn movement back on early.
        if (canMove)
        {
            StartCoroutine(Freeze(seconds));
        }
    }

    IEnumerator Freeze(float seconds)
    {
        canMove = false;
        baseAnimator.SetBool("freeze",true);
        // WaitForSeconds uses scaled time, so pausing the game also stops the freeze countdown.
        yield return new WaitForSeconds(seconds+ 0.1f);
        baseAnimator.SetBool("freeze", false);
        canMove = true;
    }






}
