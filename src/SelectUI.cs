using System.Collections.Generic;
using UnityEngine;

public class SelectUI : MonoBehaviour
{
    public PlaySkillMsg[] playSkillMsgs;//PlaySkillMsg类型的数组
    public bool canSelect;//是否可以进行选择
    public Card[] cards;//一共三张卡片，这个数组与三张卡片绑定
    public PlaySkill[] skills;//对应三张卡片的三个技能
    // Start is called before the first frame update
    void Start()
    {
        // Fixed at three to match the three cards and Button1 to Button3.
        skills = new PlaySkill[3];//为什么初始化为三个,每次都会随机卡片在PlaySkill max列表中
    }

    /// <summary>
    /// Each pick is removed while another remains, so the cards differ while three skills are below
    /// their max level, and repeat the last when fewer are.
    /// </summary>
    public void GenerateCards()
    {
        List<PlaySkillMsg> playSkillMsgList=new List<PlaySkillMsg>();
        foreach (PlaySkillMsg playSkillMsg in playSkillMsgs)
        {
            if (playSkillMsg.playSkill.currentLevel < playSkillMsg.playSkill.maxLevel)//选出还未到最大等级的，加入数组
            {
                playSkillMsgList.Add(playSkillMsg);
            }
        }

        // The int overload of Random.Range excludes the upper bound, so the index is always inside
        // the list.
        int i = Random.Range(0, playSkillMsgList.Count);
        PlaySkillMsg play1 = playSkillMsgList[i];
        skills[0] = play1.playSkill;
        if (playSkillMsgList.Count > 1) playSkillMsgList.Remove(play1);

        i = Random.Range(0, playSkillMsgList.Count);
        PlaySkillMsg play2 = playSkillMsgList[i];
        skills[1] = play2.playSkill;
        if (playSkillMsgList.Count > 1) playSkillMsgList.Remove(play2);

        i = Random.Range(0, playSkillMsgList.Count);
        PlaySkillMsg play3 = playSkillMsgList[i];
        skills[2] = play3.playSkill;

        cards[0].SetCard(play1.name, play1.head);
        cards[1].SetCard(play2.name, play2.head);
        cards[2].SetCard(play3.name, play3.head);

        canSelect = true;
    }

    public void Button1()
    {
        SelectButton(0);
    }
    public void Button2()
    {
        SelectButton(1);
    }
    public void Button3()
    {
        SelectButton(2);
    }

    /// <summary>
    /// The card closes and the game restarts even when canSelect is false; only the upgrade is
    /// skipped.
    /// </summary>
    void SelectButton(int index)
    {
        if (canSelect)
        {
            skills[index].Upgrade();
        }
        GameUI.gameUI.CloseCard();
        GameManager.gameManager.StartGame();
    }
}

[System.Serializable]
public class PlaySkillMsg
{
    public string name;
    public PlaySkill playSkill;
    public int index;
    public Sprite head;
}
