/*
 * Skill that manages the GunSingle turrets. Start gathers the six inspector layouts into
 * gunPositions and applies the current level, and Upgrade raises the level and applies it again.
 * Each applied level also passes a cooldown multiplier and a damage value to the positioned guns.
 */
using UnityEngine;

/// <summary>
/// Level n activates the first n guns and moves them to layout gunPositions[n-1].
/// </summary>
public class GunAttack : PlaySkill
{
    public GameObject perfab;//枪械预制体
    public GunSingle[] gunSingles;
    private bool runing;
    public Transform[] gunPosition1;
    public Transform[] gunPosition2;
    public Transform[] gunPosition3;
    public Transform[] gunPosition4;
    public Transform[] gunPosition5;
    public Transform[] gunPosition6;
    Transform[][] gunPositions;
    public float gunTime;//冷却时间
    /// <summary>
    /// Indexed by currentLevel: level 3 gives 5, so SetGrade passes 1 − 0.05 = 0.95 as the cooldown
    /// multiplier.
    /// </summary>
    int[] cooldownPercent=new int[] { 0,0,0,5,5,10, 10 };//减少cd
    float[] damage = new float[] { 0, 5, 5, 8, 8, 10, 10 };


    // Start is called before the first frame update
    void Start()
    {
        gunPositions = new Transform[][] { gunPosition1, gunPosition2, gunPosition3 
            , gunPosition4 , gunPosition5 , gunPosition6 };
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
        if (!runing)
        {
            runing = true;
        }
        // Level 0 changes nothing, so the guns keep their scene state.
        if(currentLevel > 0&&currentLevel<=maxLevel)
        {
            Transform[] layout = gunPositions[currentLevel -1];
            for (int i = 0; i < currentLevel; i++)
            {
                if (!gunSingles[i].gameObject.activeInHierarchy)
                {
                    gunSingles[i].gameObject.SetActive(true);
                }
            }
            // Only as many guns as the layout has entries are moved and given the new stats.
            for (int i = 0; i < layout.Length; i++)
            {
                gunSingles[i].transform.position = layout[i].position;
                gunSingles[i].SetGun((1f - cooldownPercent[currentLevel]/100f),damage[currentLevel]);
            }
        }
    }
}
