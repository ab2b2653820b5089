/*
 * Levelled grab skill. On Start it subscribes Grabbing to the grab event of each Grabhander, so a
 * hand's Grab call reports its tip Transform back here. SetGrade shows zero, two, four or six hand
 * objects according to currentLevel, and Upgrade raises the level and applies it again. Grabbing
 * damages monsters in a circle around the tip, taking radius and damage from tables indexed by
 * currentLevel and scaling them by the player's percentage stats.
 */
using UnityEngine;
using UnityEngine.Events;

public class GrabAttack : PlaySkill
{
    public Grabhander[] grabhanders;
    public GameObject[] hander;
    public LayerMask monster;//怪物层级
    /// <summary>
    /// Both tables are indexed by currentLevel, so entry 0 serves level 0 and the seven entries
    /// cover levels 0 through 6.
    /// </summary>
    float[] radius = new float[] { 1,1,1,1, 1, 1, 1 };//半径
    float[] damage = new float[] { 0,5,5,8,8,10,10 };
    public Vector2 offset;

    // Start is called before the first frame update
    void Start()
    {
        for(int i = 0; i < grabhanders.Length; i++)//给手注册回调函数
        {
            // The event is created when a hand has none yet, since calling AddListener on a null
            // field would throw.
            if (grabhanders[i].grabEvent == null) grabhanders[i].grabEvent = new MyGrabEvent();
            grabhanders[i].grabEvent.AddListener(Grabbing);
        }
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
        // Level 0 hides all six hands, levels 1–2 show two, 3–4 show four and 5–6 show all six; a
        // level of 7 or more matches no branch and leaves the hands as they were.
        if(currentLevel < 1)
        {
            hander[0].SetActive(false); 
            hander[1].SetActive(false);
            hander[2].SetActive(false);
            hander[3].SetActive(false);
            hander[4].SetActive(false);
            hander[5].SetActive(false);
        }
        else if(currentLevel < 3)
        {
            hander[0].SetActive(true);
            hander[1].SetActive(true);
            hander[2].SetActive(false);
            hander[3].SetActive(false);
            hander[4].SetActive(false);
            hander[5].SetActive(false);

        }else if(currentLevel < 5)
        {
            hander[0].SetActive(true);
            hander[1].SetActive(true);
            hander[2].SetActive(true);
            hander[3].SetActive(true);
            hander[4].SetActive(false);
            hander[5].SetActive(false);
        }
        else if(currentLevel<7)
        {
            hander[0].SetActive(true);
            hander[1].SetActive(true);
            hander[2].SetActive(true);
            hander[3].SetActive(true);
            hander[4].SetActive(true);
            hander[5].SetActive(true);
        }
    }

    public void Grabbing(Transform tip)
    {
        // Example: at level 2 with DamageRange 150 the radius is 1 × 1.5 = 1.5, centred on the tip
        // position minus offset.
        Collider2D[] colliders = Physics2D.OverlapCircleAll((Vector2)tip.position-offset, radius[currentLevel] * (player.DamageRange/100f), monster);
        // The flag makes the grab sound play once per grab, however many monsters are hit, and not
        // at all when nothing is hit.
        bool canPlaySound = false;
        foreach (Collider2D collider in colliders)
        {
            if (collider != null)
            {
                Monster monster = collider.GetComponent<Monster>();
                if(monster != null)
                {
                    // At level 3 with DamagePercent 150, damage 8 becomes (int)12.0 = 12; the
                    // knockback direction is the monster's own forward reversed.
                    monster.Damage((int)(damage[currentLevel] * (player.DamagePercent/100f)), monster.forward*-1f);
                    if(!canPlaySound){
                        canPlaySound = true;
                    }
                }
            }
        }
        if(canPlaySound){
             PlaySound.mySound.SoundGrab();
        }
    }
}
