/*
 * A levelled area skill with two repeating attacks centred on the weiba object. Upgrade raises
 * currentLevel and calls SetGrade, which starts the two-second damage pulse at the first level and
 * a larger burst from level 4 onward. The runing and bursting flags keep each loop from starting
 * twice. Both loops read currentLevel on every cycle, so an upgrade changes waits and damage from
 * the next cycle without restarting anything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeibaAttack : PlaySkill
{
    public Weiba weiba;
    /// <summary>
    /// Each table has seven entries, so currentLevel must stay between 0 and 6 while the loops
    /// index them.
    /// </summary>
    float[] dotTime = new float[] { 2, 2, 2, 2, 2, 2, 2 };
    float[] bigTime = new float[] { 9, 9, 9, 9, 9, 8, 8 };
    float[] dotDamage = new float[] { 0, 2, 3, 4, 5, 6, 7 };
    float[] bigDamage = new float[] { 0, 2, 3, 4, 15, 20, 30 };

    private bool runing=false;
    private bool bursting=false;
    public LayerMask monster;
    public float radius1;
    public float radius2;

    public GameObject bigWeiba;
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
            // DotAttacking sets runing before its first yield, so the flag is already true when
            // SetGrade returns and later upgrades skip this block.
            if (!runing)
            {
                //某区域内不停攻击
                weiba.gameObject.SetActive(true);
                // The weiba is placed at this object's position only here; both attacks then
                // centre on wherever the weiba is.
                weiba.transform.position = transform.position;
                weiba.gameObject.SetActive(true);
                StartCoroutine(DotAttacking());
            }

            // From level 4 the burst coroutine starts once; the bursting flag keeps it from
            // starting again on later upgrades.
            if (currentLevel > 3 && !bursting)
            {
                //一定子域伤害一次性伤害
                StartCoroutine(BigAttacking());
            }
        }
    }

    IEnumerator DotAttacking() //range -x---x--x---x--x---x--x---x--x---x--x
    {
        runing = true;
        while (true)
        {
            yield return new WaitForSeconds(dotTime[currentLevel]);
            Collider2D[] hit = Physics2D.OverlapCircleAll(weiba.transform.position, radius1, monster.value);
           bool isPlaySound = false;
            foreach (var item in hit)
            {
                if (item != null)
                {
                    Monster monster = item.GetComponent<Monster>();
                    Vector2 dir = (monster.transform.position - weiba.transform.position);
                    monster.Damage((int)dotDamage[currentLevel], dir);
                    if(!isPlaySound)
                    {
                        isPlaySound = true;
                    }

                }
            }
             // The hit sound plays once per pulse when anything was struck, not once per monster.
             if(isPlaySound)
                {
                     PlaySound.mySound.SoundHit();
                }
            
        }
    }

    IEnumerator BigAttacking()  //range --x-------x-------x-------x-------x-------x
    {
        bursting = true;
        while (true)
        {
            // Example: level 4 with 20% reduction waits 9 × 0.8 − 1 = 6.2 s; with the 1 s display
            // below, each cycle lasts the full 7.2 s.
            yield return new WaitForSeconds(bigTime[currentLevel] * (1 - (player.CooldownReductionPercent / 100f))-1f);
            Collider2D[] hit = Physics2D.OverlapCircleAll(weiba.transform.position, radius2, monster.value);
            bigWeiba.SetActive(true);
            foreach (var item in hit)
            {
                if (item != null)
                {
                    Monster monster = item.GetComponent<Monster>();
                    Vector2 dir = (monster.transform.position - weiba.transform.position);
                    monster.Damage((int)bigDamage[currentLevel], dir);
                }
            }
            PlaySound.mySound.SoundWeiba();
            yield return new WaitForSeconds(1);
            bigWeiba.SetActive(false);
        }
    }


}
