/*
 * One rotating spell. Cast starts a run unless one is already in progress. A run refreshes damage
 * and scale from SpellAttack, waits the given delay, turns both animators' run flags on for
 * runTime seconds, then clears them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpellRotation : MonoBehaviour
{
    public SpellAttack spellAttack;
    public Animator rotat;
    public Animator spell;
    public FlySpell flySpell;

    bool runing;
    // Start is called before the first frame update
    void Start()
    {
        SetSpell();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Cast(float delay)
    {
        // Casts that arrive during a run are dropped, not queued.
        if(!runing)
        StartCoroutine(Casting(delay));
    }

    void SetSpell()
    {
        if (!runing)
        {
            flySpell.SetSpell(spellAttack.currentDamage);
            transform.localScale = Vector3.one * spellAttack.currentSize;
        }
    }

    IEnumerator Casting(float delay)
    {
        SetSpell();
        runing = true;
        yield return new WaitForSeconds(delay);
        rotat.SetBool("run", true);
        spell.SetBool("run", true);
        yield return new WaitForSeconds(spellAttack.runTime);
        rotat.SetBool("run", false);
        spell.SetBool("run", false);
        runing = false;
    }



}
