/*
 * Tracks contact damage in a shadow health value and commits it to PlayManager once a second.
 * GetDamage subtracts from the local blood every 0.1 s. ShowBlood compares blood with
 * playManager.health; when blood is lower, it shows the loss, applies it through Damage and
 * updates the UI bar. Both loops start only when canBlood is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayBlood : MonoBehaviour
{
    public bool canBlood;//是否可以受伤

    public PlayManager playManager;
    public PlayAnimator playAnimator;
    private int blood;//用来拿去记录player现在的血量
    public Blood blood1;
    public LayerMask monster;//怪物层级
    public float radius;//半径
    void Start()
    {
        playManager = GameManager.gameManager.playManager;
        playAnimator = GetComponent<PlayAnimator>();
        // blood is copied once from health here. After each commit it equals health again, because
        // Damage subtracts exactly the difference.
        blood = playManager.health;
        if (canBlood)
        {
            StartCoroutine(GetDamage());
            StartCoroutine(ShowBlood());
        }
    }

    IEnumerator GetDamage()
    {
        while (true)
        {
            // Each living monster's collider in the circle costs 1 point per 0.1 s tick, so three
            // touching monsters cost about 30 health per second.
            Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, radius, monster);
            int damage = 0;
            foreach (Collider2D collider in colliders)//对范围内每个物体进行检测
            {
                if (collider != null && !collider.GetComponent<Monster>().dead)
                {
                    damage++;
                }
            }
            blood -= damage;
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator ShowBlood()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            if (blood < playManager.health)
            {
                blood1.SetBlood(playManager.health - blood, playAnimator.right);
                playManager.Damage(playManager.health - blood);
                // The bar takes health as a fraction of 100, so health 70 shows as 0.7.
                GameUI.gameUI.SetBlood(playManager.health / 100f);
            }
        }
    }

}
