using UnityEngine;

public class GunFore : MonoBehaviour
{
    public Animator my;
    public ParticleSystem ps;
    // Start is called before the first frame update
    void Start()
    {
        my= GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The animator controller must have a "fire" trigger.
    /// </summary>
    public void Fire()
    {
        my.SetTrigger("fire");
        ps.Play();
    }
}
