using UnityEngine;

/// <summary>
/// Holds no behaviour; Movement is empty and is not called here.
/// </summary>
public class PlayMovement1 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    void Movement()
    {  
       
    }
}
