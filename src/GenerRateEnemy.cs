/*
 * Spawns waves of prefab copies around a target, forever. Every five seconds it places count
 * copies evenly on a circle of the given radius around target, one each tenth of a second,
 * parented to this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GenerRateEnemy : MonoBehaviour
{
    public GameObject prefab; // 要复制的游戏对象预制体
    public Transform target;   // 目标角色
    public float radius;      // 产生位置的半径
    public float count;          // 一次复制的数量

    // Start is called before the first frame update
    void Start()
    {

        StartCoroutine(Generating());
    }

    void Update()
    {

    }


    IEnumerator Generating()
    {
        while (true)
        {
          
            // Each wait starts after the previous wave finishes, so waves come every 5 s plus
            // count × 0.1 s.
            yield return new WaitForSeconds(5f);

            if (count < 1)
            {
                count = 1;
            }

            for (int i = 0; i < count; i++)
            {
                // 复制游戏对象预制体
                GameObject copy = GameObject.Instantiate(prefab, transform);

                // 设置角度和产生位置
                float angle = Mathf.PI * 2f * (i / count);
                // With count 4 and i = 1, the angle is a quarter turn, so the copy sits radius
                // units straight above target.
                Vector3 position = target.position + new Vector3(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, 0f);
                copy.transform.position = position;
                yield return new WaitForSeconds(0.1f);


            }
        }
    }
}
