/*
 * Tail follower that trails the player with hysteresis: it starts moving when farther than
 * maxDistance and stops once closer than minDistance. It also places facePoint toward the player,
 * at most one unit away and closer when the player is near.
 */
using UnityEngine;
public class Weiba : MonoBehaviour
{
    public PlayManager player;
    public Transform facePoint;
    public float speed;
    public float maxDistance;
    public float minDistance;
    public bool following;//是否处于跟随状态
    // Start is called before the first frame update
    void Start()
    {
        player = GameManager.gameManager.playManager;
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 pPos = new Vector2(player.transform.position.x, player.transform.position.y);//玩家位置向量
        Vector2 oPos = new Vector2(this.transform.position.x, this.transform.position.y);//尾巴位置向量
        float distance = Vector2.Distance(pPos, oPos);//之间的距离
        float dLength = 0;//指针的长度
        Vector2 vector = pPos - oPos;
        #region 限制尾巴的跟随状态
        if (distance < minDistance && following)
        {
            following = false;
        }
        if (distance > maxDistance && !following)
        {
            following = true;
        }
        #endregion
        if (following)
        {
            // The tail moves at a constant speed in units per second along the direction to the
            // player.
            Vector3 moveDir = vector.normalized * speed * Time.deltaTime;
            transform.position += moveDir;
        }
        if (distance > 2f)
        {
            dLength = 1;
        }
        else
        {
            dLength = distance / 2f;
        }
        // The offset is the clamped direction times dLength. At distance 0.5 it is 0.5 × 0.25 =
        // 0.125, at distance 1 it is 0.5, and from distance 2 on it is 1.
        facePoint.localPosition = Vector3.ClampMagnitude(vector, 1) * dLength;//玩家与鬼魂之间在0-1
    }
}
