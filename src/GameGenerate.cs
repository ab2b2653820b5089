/*
 * Runs an endless coroutine that places enemies on a circle of the given radius around the player,
 * starting a new pass about once a second. The regular wave's size and enemy type grow with
 * GameManager's elapsed time. The same loop adds a ring of emey_sub[1] every 300 seconds, a single
 * emeys[4] late in the game, and a group of emey_sub[0] every 170 seconds. Every spawn in a batch
 * waits 0.1 seconds, so large batches stretch the gap between passes.
 */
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
    int lastChests;
    int lastSwarms;
    bool boss;

    private void Awake()
    {

    }
    // Start is called before the first frame update
    void Start()
    {
        // GameManager's Awake must already have set its static instance, because this Start reads
        // the player through it.
        playManager = GameManager.gameManager.playManager;
        StartCoroutine(Generating());

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator Generating()
    {
        yield return new WaitForSeconds(1);
        while (true)
        {
            yield return new WaitForSeconds(1);
            // Wave size grows by one every 120 seconds, with a minimum of one: at 300 s, it is 2.
            int waveSize = (int)(GameManager.gameManager.timeInGame / 120);

            if (waveSize < 1) waveSize = 1;
            // The enemy type steps up every two wave sizes and is capped at index 3. Size 1 gives
            // 0, sizes 2 and 3 give 1, and sizes 6 and up give 3. Index 4 is used only by the
            // single late spawn.
            int kind = waveSize / 2;
            if (kind >= 4) kind = 3;
            for (int i = 0; i < waveSize; ++i)
            {
                GameObject go = Instantiate(emeys[kind], transform);
                int point = Random.Range(0, count);
                // Picks one of count evenly spaced points on the circle; for example, point 5 of
                // 15 lies at 2π·5/15, which is 120 degrees.
                float angle = Mathf.PI * 2 * ((float)point / count);
                Vector3 pos = new Vector3(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, 0) + playManager.transform.position;
                go.transform.position = pos;
                // This delay spreads out the spawns, so a wave of 5 adds 0.5 seconds before the
                // extra spawns are checked.
                yield return new WaitForSeconds(0.1f);
            }

            #region 额外生成部分
            //每回合生成
            #region 宝箱生成
            //宝箱生成
            int chests = (int)GameManager.gameManager.timeInGame / 300;
            // lastChests only rises, so each 300-second mark triggers one ring. At 305 s, 305/300
            // is 1, which is above 0, and the next ring does not come until 600 s.
            if (chests > lastChests)
            {
                lastChests = chests;
                int count = 30;
                for (int i = 0; i < count; ++i)
                {
                    GameObject go = Instantiate(emey_sub[1], transform);
                    // Uses the loop index instead of a random point, so the 30 objects sit evenly
                    // around the whole circle; each is removed after 10 seconds.
                    float angle = Mathf.PI * 2 * ((float)i / count);
                    Vector3 pos = new Vector3(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, 0) + playManager.transform.position;
                    go.transform.position = pos;
                    Destroy(go, 10);
                    yield return new WaitForSeconds(0.1f);
                }
            }
            #endregion
            #region boss生成
            // Spawns only once, on the first wave where waveSize exceeds 7, which is from 960 seconds.
            if (!boss && waveSize > 7)
            {
                boss = true;
                GameObject go = Instantiate(emeys[4], transform);
                int point = Random.Range(0, count);
                float angle = Mathf.PI * 2 * ((float)point / count);
                Vector3 pos = new Vector3(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, 0) + playManager.transform.position;
                go.transform.position = pos;
            }
            #endregion

            #region 怪群生成
            int swarms=(int)GameManager.gameManager.timeInGame / 170;
            if(swarms > lastSwarms)
            {
                lastSwarms = swarms;
                int count = 30;
                //这些怪物从一个随机点生成
                int point = Random.Range(0, count);
                // Unlike the regular wave, the position is picked once before the loop, so all 30
                // objects come out of the same spot.
                float angle = Mathf.PI * 2 * ((float)point / count);
                Vector3 pos = new Vector3(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, 0) + playManager.transform.position;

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
