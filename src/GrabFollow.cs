/*
 * Turns a hand pivot toward the nearest living monster within radius. FixedUpdate searches the
 * physics circle, stores the closest monster's position in targetPos and sets hasMonster. Update
 * then steps rotationAngle toward that direction at roatSpeeed degrees per second, keeping it
 * within minAngle and maxAngle, and drives the animator's running flag. With no target, the pivot
 * eases back toward zero at half speed.
 */
using UnityEngine;

public class GrabFollow : MonoBehaviour
{
    public bool hasMonster;
    public float radius;//半径
    public Transform point;//旋转point
    public LayerMask monster;//怪物层级

    private Vector2 targetPos;//怪物位置
    public Vector2 dFoward;//初始的方向
    public float roatSpeeed;//旋转速度
    public float rotationAngle;//初始的角度

    public Animator grabAnimator;
    public float maxAngle;
    public float minAngle;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        if (hasMonster)
        {
            grabAnimator.SetBool("runing", true);
            // A target within 0.5 units leaves the angle unchanged, so the hand does not swing
            // wildly when the monster is almost on the pivot.
            Vector2 current = targetPos - (Vector2)transform.position;
            if (current.magnitude > 0.5f) { 
                float angle = Vector2.SignedAngle(dFoward, current);//手当前方向和朝向的角度
                // The ±1 degree dead zone prevents jitter. Example: with roatSpeeed 90 at 60
                // frames per second, each frame moves the angle by 1.5 degrees. The limit checks
                // only block further steps once the angle is past minAngle or maxAngle.
                if (angle > rotationAngle + 1f && rotationAngle < maxAngle)
                {
                    rotationAngle += roatSpeeed * Time.deltaTime;
                }
                else if (angle < rotationAngle - 1f && rotationAngle > minAngle)
                {
                    rotationAngle -= roatSpeeed * Time.deltaTime;
                }
                point.localEulerAngles = new Vector3(point.localEulerAngles.x, point.localEulerAngles.y, rotationAngle);
            }
        }
        else
        {
            // The return runs at half speed and stops inside ±1 degree, so the resting angle can
            // stay slightly off zero.
            if (rotationAngle > 1f)//让手慢慢回归竖直状态
            {
                rotationAngle -= roatSpeeed / 2 * Time.deltaTime;
                point.localEulerAngles = new Vector3(point.localEulerAngles.x, point.localEulerAngles.y, rotationAngle);
            }
            else if (rotationAngle < -1f)
            {
                rotationAngle += roatSpeeed / 2 * Time.deltaTime;
                point.localEulerAngles = new Vector3(point.localEulerAngles.x, point.localEulerAngles.y, rotationAngle);
            }
            grabAnimator.SetBool("runing", false);
        }
    }//平滑移动

    private void FixedUpdate()
    {
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, radius, monster);
        // hasMonster is reset on every physics step, so tracking stops as soon as no living
        // monster is in range; targetPos keeps its last value.
        hasMonster = false;
        // Starting at radius means only monsters strictly nearer than the search radius count, and
        // each closer one replaces the previous pick; dead monsters are skipped.
        float distance = radius;
        foreach (Collider2D collider in colliders)
        {
            if (collider != null)
            {
                Monster m = collider.GetComponent<Monster>();
                if (m != null && !m.dead)
                {
                    float temp = Vector2.Distance(transform.position,m.transform.position);
                    if (temp < distance)//怪物中找到最近的那个
                    {
                        distance = temp;
                        targetPos = m.transform.position;
                        if (!hasMonster)
                        {
                            hasMonster = true;
                        }
                    }
                }
            }
        }
    }
}
