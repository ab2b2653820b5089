/*
 * Grab reports the hand's tip Transform to all listeners of its UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class Grabhander : MonoBehaviour
{
    public MyGrabEvent grabEvent;//回调函数
    public Transform point;//手的最前端判定点 抓的判定点
    public void Grab()//这个函数被调用后进行抓取操作
    {
        grabEvent.Invoke(point);
    }
}

public class MyGrabEvent:UnityEvent<Transform>
{

}
