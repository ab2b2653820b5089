using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameGenerate : MonoBehaviour
{
    public GameObject[] emeys;
    public GameObject[] emey_sub;
    public PlayManager playManager;
    public float radius;
    int count = 15; //一圈生成数量
    int baowe;
    int guaiqun;
    bool boss;

    private void Awake()
    {

    }
    // Start is called before the first frame update
    void Start()
    {
        playManager = GameManager.gameManager.playManager;
        StartCoroutine(Generating());

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Runs forever. Each wave starts one second after the previous one ends, and the 0.1 s waits
    /// inside the loops lengthen busy waves.
    /// </summary>
    IEnumerator Generating()
    {
        yield return new WaitForSeconds(1);
        while (true)
        {
            yield return new WaitForSeconds(1);
            // Wave size grows by one every 120 seconds, with a minimum of one: at 300 s, iii is 2.
            int iii = (int)(GameManager.gameManager.timeInGame / 120);

            if (iii < 1) iii = 1;
            // The enemy index rises every 240 seconds and stops at 3, so emeys[4] spawns only as
            // the boss.
            int eee = iii / 2;
            if (eee >= 4) eee = 3;
            for (int i = 0; i < iii; ++i)
            {
                GameObject go = Instantiate(emeys[eee], transform);
                // The spawn point is one of count (15) evenly spaced points on a circle of radius
                // around the player.
                int dd = Random.Range(0, count);
                float degree = Mathf.PI * 2 * ((float)dd / count);
                Vector3 pos = new Vector3(Mathf.Cos(degree) * radius, Mathf.Sin(degree) * radius, 0) + playManager.transform.position;
                go.transform.position = pos;
                yield return new WaitForSeconds(0.1f);
            }

            #region 额外生成部分
            //每回合生成
            #region 宝箱生成
            //宝箱生成
            int b = (int)GameManager.gameManager.timeInGame / 300;
            // Once per 300 seconds reached, a full ring of emey_sub[1] appears, and each is
            // removed after 10 seconds.
            if (b > baowe)
            {
                baowe = b;
                // This local count of 30 shadows the 15-point field within this block.
                int count = 30;
                for (int i = 0; i < count; ++i)
                {
                    GameObject go = Instantiate(emey_sub[1], transform);
                    float degree = Mathf.PI * 2 * ((float)i / count); ;
                    Vector3 pos = new Vector3(Mathf.Cos(degree) * radius, Mathf.Sin(degree) * radius, 0) + playManager.transform.position;
                    go.transform.position = pos;
                    Destroy(go, 10);
                    yield return new WaitForSeconds(0.1f);
                }
            }
            #endregion
            #region boss生成
            // Spawns only once, on the first wave where iii exceeds 7, which is from 960 seconds.
            if (!boss && iii > 7)
            {
                boss = true;
                GameObject go = Instantiate(emeys[4], transform);
                int dd = Random.Range(0, count);
                float degree = Mathf.PI * 2 * ((float)dd / count);
                Vector3 pos = new Vector3(Mathf.Cos(degree) * radius, Mathf.Sin(degree) * radius, 0) + playManager.transform.position;
                go.transform.position = pos;
            }
            #endregion

            #region 怪群生成
            int sum=(int)GameManager.gameManager.timeInGame / 170;
            // Every 170 seconds, 30 emey_sub[0] spawn at the same random point, 0.1 s apart.
            if(sum > guaiqun)
            {
                guaiqun = sum;
                int count = 30;
                //这些怪物从一个随机点生成
                int dd = Random.Range(0, count);
                float degree = Mathf.PI * 2 * ((float)dd / count);
                Vector3 pos = new Vector3(Mathf.Cos(degree) * radius, Mathf.Sin(degree) * radius, 0) + playManager.transform.position;

                for (int i = 0; i < count; ++i)
                {
                    GameObject go = Instantiate(emey_sub[0], transform);
                    
                  
                    go.transform.position = pos;
                    yield return new WaitForSeconds(0.1f);
                }
            }
            #endregion

            #endregion
        }
    }
}
