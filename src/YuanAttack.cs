/*
 * A levelled freeze skill centred on this object. Upgrade raises currentLevel and calls SetGrade,
 * which starts the Freezing loop once and, from level 4, sets bursting. Each loop cycle waits,
 * freezes every monster in radius, waits again, then also damages them if bursting is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class YuanAttack : PlaySkill
{
    public Animator yuan1;
    public Animator beng1;

    /// <summary>
    /// The time, freezeTime and damage tables are all indexed by currentLevel, from 0 through
    /// maxLevel.
    /// </summary>
    float[] time = new float[]
    {
    2,15,14.5f,13f,12.5f,12,11.5f
    };
    float[] freezeTime = new float[]
    {
    2, 3, 3.1f, 3.3f, 3.5f, 3.7f, 4
    };
    float[] damage = new float[]
        {
    0, 10, 15, 20, 25, 30, 40
        };


    private bool runing=false;
    private bool bursting=false;
    public LayerMask monster;
    public float radius;

    // Start is called before the first frame update
    void Start()
    {
        SetGrade();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void Upgrade()
    {
        if (currentLevel < maxLevel)
        {
            currentLevel++;
            SetGrade();
        }
    }

    void SetGrade()
    {
        if (currentLevel > 0 && currentLevel <= maxLevel)
        {
            // Freezing sets runing before its first yield, so later upgrades find it true and
            // start no second loop.
            if (!runing)
            {
                //某区域内不停攻击
                StartCoroutine(Freezing());
            }

            // This only sets the flag; Freezing checks it after its second wait.
            if (currentLevel > 3 && !bursting)
            {
                //一定子域释放星星

                bursting = true;


            }
        }
    }

    IEnumerator Freezing()
    {
        runing = true;
        while (true)
        {
            // Both waits use time[currentLevel], so freezes come every two table periods: level 1
            // freezes every 30 s, and level 4 freezes every 25 s with damage 12.5 s after each.
            yield return new WaitForSeconds(time[currentLevel]);

            Collider2D[] hit = Physics2D.OverlapCircleAll(transform.position, radius, monster.value);
            yuan1.SetTrigger("run");

            foreach (var item in hit)
            {
                if (item != null)
                {
                    item.GetComponent<Monster>().StartFreeze(freezeTime[currentLevel]);
                }
            }
            PlaySound.mySound.SoundYuan();
            yield return new WaitForSeconds(time[currentLevel]);
            if (bursting)
            {

                beng1.SetTrigger("run");
                Collider2D[] hit1 = Physics2D.OverlapCircleAll(transform.position, radius, monster.value);
                foreach (var item in hit1)
                {
                    if (item != null)
                    {
                        // At level 4, each monster in range takes 25 damage.
                        item.GetComponent<Monster>().Damage((int)damage[currentLevel]);
                    }
                }
                PlaySound.mySound.SoundStar();
            }
        }
    }
}
