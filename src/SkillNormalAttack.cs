/*
 * Flag-throwing skill. Once currentLevel is above 0, an endless coroutine waits a cooldown that is
 * reduced by the player stat and by a per-level table, then throws flags. Level 1 throws one flag
 * in the player's facing direction; level 2 and above throw one flag to the left and one to the
 * right. Each flag gets per-level damage, plus a range scale and a fly-speed scale built from
 * player percentages with table bonuses added.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillNormalAttack : PlaySkill
{
    public float flyTime;//飞行时间
    public float speed;
    public float coldTime;//冷却时间
    public GameObject flagPrefab;
    /// <summary>
    /// Set when the loop starts, so Upgrade does not start a second loop.
    /// </summary>
    bool runing;


    int[] cooldownPercent = new int[] { 0, 0, 0, 5, 5, 10, 10 };//减少cd
    float[] damage = new float[] { 0, 5, 5, 8, 8, 10, 10 };
    float[] speedPercent = new float[] { 0, 0, 5, 5, 5, 10, 10 };
    /// <summary>
    /// All four tables are indexed by currentLevel from 0 to 6.
    /// </summary>
    float[] flagScalePercent = new float[] { 0, 0, 0, 5, 10, 12, 15 };

    // Start is called before the first frame update
    void Start()
    {
        if(currentLevel > 0)
        StartCoroutine(Attack());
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
        }
        // This check runs even at max level; the runing flag keeps it to a single loop.
        if(!runing && currentLevel > 0)
        StartCoroutine(Attack());
    }

    IEnumerator Attack()
    {
        runing = true;
        while (true)
        {
            // Example: coldTime 2, CooldownReductionPercent 10 and level 5 (table value 10) wait 2
            // × (1 − 0.2) = 1.6 s. The wait is recomputed each cycle, so upgrades and stat changes
            // take effect on the next throw.
            yield return new WaitForSeconds((coldTime * (1-(player.CooldownReductionPercent + cooldownPercent[currentLevel]) /100f)));
            NormalAttack();
        }
    }

    void NormalAttack()
    {
        if(currentLevel == 1)
        {
            GameObject flag = Instantiate(flagPrefab, transform);
            FlyFlag flyFlag = flag.GetComponent<FlyFlag>();
            if (flyFlag != null)
            {
                if (player.isRight)
                {
                    // The bonuses are added as percentage points. At level 4 with DamageRange 100
                    // the scale is (100 + 10) / 100 = 1.1, and with FlySpeedPercent 100 the speed
                    // factor is (100 + 5) / 100 = 1.05.
                    flyFlag.SetFlag(damage[currentLevel], flyTime, Vector2.right * speed, (player.DamageRange + flagScalePercent[currentLevel]) / 100f, (player.FlySpeedPercent + speedPercent[currentLevel]) /100f);
                }
                else
                {
                    flyFlag.SetFlag(damage[currentLevel], flyTime, Vector2.left * speed, (player.DamageRange + flagScalePercent[currentLevel]) / 100f, (player.FlySpeedPercent + speedPercent[currentLevel]) / 100f);
                }
            }
        }else if(currentLevel >1)
        {//level2+
            GameObject flag1 = Instantiate(flagPrefab, transform);
            GameObject flag2 = Instantiate(flagPrefab, transform);
            FlyFlag flyFlag1 = flag1.GetComponent<FlyFlag>();
            FlyFlag flyFlag2 = flag2.GetComponent<FlyFlag>();
            if (flyFlag1 != null)
            {
                flyFlag1.SetFlag(damage[currentLevel], flyTime, Vector2.right * speed, (player.DamageRange + flagScalePercent[currentLevel]) / 100f, (player.FlySpeedPercent + speedPercent[currentLevel]) /100f);
            }
            if (flyFlag2 != null)
            {
                flyFlag2.SetFlag(damage[currentLevel], flyTime, Vector2.left * speed, (player.DamageRange + flagScalePercent[currentLevel]) / 100f, (player.FlySpeedPercent + speedPercent[currentLevel]) / 100f);
            }
        }
        PlaySound.mySound.SoundFlag();
    }
}
