using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each cycle starts currentLevel spells staggered 0.33 s apart, then waits out the rest of the
/// cooldown.
/// </summary>
public class SpellAttack : PlaySkill
{
    /// <summary>
    /// Indexed by currentLevel.
    /// </summary>
    float[] damage = new float[] {0, 3f, 5f, 7f, 7f, 8f, 9f};//伤害表
    float[] size = new float[] { 1f, 1.05f, 1.05f, 1.05f, 1.1f, 1.1f, 1.1f};//大小表
    public float currentDamage;//当前伤害
    public float currentSize;//当前大小
    public float cooderTime;//冷却时间
    public float runTime;//施法时间
    public SpellRotation[] spells;
    bool runing;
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
        // Cached here and read by SpellRotation when it next casts; level 2 at 150 gives 5 × 1.5 =
        // 7.5. Set before the loop starts, as its first cast reads them at once.
        currentDamage = damage[currentLevel] * (player.DamagePercent / 100f);
        currentSize = size[currentLevel] * (player.DamageRange / 100f);

        if (!runing && currentLevel > 0)
        {
            StartCoroutine(Attack());
        }
    }

    IEnumerator Attack()
    {
        runing = true;
        while (true)
        {
            // cooderTime 3 with a reduction of 20 gives 2.4 s.
            float cycle = cooderTime * (1 - player.CooldownReductionPercent / 100f);
            float time = 0;
            // spells must have at least currentLevel entries.
            for(int i = 0; i < currentLevel; i++)
            {
                spells[i].Cast(time);
                time += 0.33f;
            }
            PlaySound.mySound.SoundSpell();
            // Subtracting the total stagger keeps the whole cycle that long; at level 3 the stagger
            // is 0.99 s.
            yield return new WaitForSeconds(cycle - time);
        }
    }
}
