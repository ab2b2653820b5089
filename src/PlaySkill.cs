/*
 * Base for levelled skills: a player stats reference, a level cap and the current level.
 */
using UnityEngine;

public class PlaySkill : MonoBehaviour
{
    public PlayManager player;
    public int maxLevel;//技能最大等级
    public int currentLevel;//技能当前的等级

    public virtual void Upgrade()
    {

    }
}
