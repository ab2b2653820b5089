/*
 * Holds the player's facing, movement flag and stats. Each stat has an inspector base value and a
 * hidden second field, and each capitalised property returns their sum. Skills read these sums as
 * percentages where 100 means unchanged. Damage lowers the base health and calls
 * GameManager.PlayerDead once it falls below 1.
 */
using UnityEngine;

public class PlayManager : MonoBehaviour
{
    public CharacterState state;

    public bool isRight;//true右，false左
    public bool moving;//true移动，false等待

    public bool haveFlag;//是否有旗帜

    [Header("Default Points")]
    public int speed;
    public int health;
    public int damagePercent;//基础是100。
    public int damageRange;//基础是100，代表技能范围0.X-1.X倍
    public int cooldownReductionPercent;//基础100，减少技能cd
    public int flySpeedPercent;//基础100，代表漂浮速度
    public int flyObjectCount;//飘起来物体的数量
    public int castTimePercent;//基础100，代表施法速度

    /// <summary>
    /// The hidden fields are added to the base values by the properties below; nothing in this
    /// class sets them.
    /// </summary>
    [HideInInspector]
    public int speed1;
    [HideInInspector]
    public int health1;
    [HideInInspector]
    public int damagePercent1;//基础是100。
    [HideInInspector]
    public int damageRange1;//基础是100，代表技能范围0.X-1.X倍
    [HideInInspector]
    public int cooldownReductionPercent1;//基础100，减少技能cd
    [HideInInspector]
    public int flySpeedPercent1;//基础100，代表漂浮速度
    [HideInInspector]
    public int flyObjectCount1;//飘起来物体的数量
    [HideInInspector]
    public int castTimePercent1;//基础100，代表施法速度
    public int Speed
    {
        get
        {
            return speed + speed1;
        }
    }
    public int Health
    {
        get { return health + health1; }
    }
    public int DamagePercent
    {
        get { return damagePercent + damagePercent1; }
    }
    public int DamageRange
    {
        get { return damageRange + damageRange1; }
    }
    public int CooldownReductionPercent
    {
        get { return cooldownReductionPercent + cooldownReductionPercent1; }
    }
    public int FlySpeedPercent
    {
        get { return flySpeedPercent + flySpeedPercent1; }
    }
    public int FlyObjectCount
    { get { return flyObjectCount+flyObjectCount1; } }
    public int CastTimePercent
    { get { return castTimePercent+castTimePercent1; } }
    
    /// <summary>
    /// Only the base health field is reduced, while Health still adds health1. Any hit that leaves
    /// health at 0 or below calls PlayerDead, including every further hit after the first.
    /// </summary>
    public void Damage(int d)
    {
        health -= d;
        if (health < 1)
        {
            Debug.Log("dead");
            GameManager.gameManager.PlayerDead();
        }
    }

    void Start(){
    }

    void Update(){
    }
}
