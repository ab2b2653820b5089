/*
 * Serves Cubism an always-active look target placed relative to this object and a body transform.
 */
using UnityEngine;
using Live2D.Cubism.Framework.LookAt;

public class CustomLookAt : MonoBehaviour, ICubismLookTarget
{
    public Transform body;
    
    Vector3 ICubismLookTarget.GetPosition()
    {
        // Only the x scale applies: a body offset of (0,1,0) at scale 2 adds (0,2,0).
        return transform.position + body.localPosition * body.localScale.x;
    }

    bool ICubismLookTarget.IsActive()
    {
        return true;
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
