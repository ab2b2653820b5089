using UnityEngine;

public class PlayerInput : MonoBehaviour
{
    public Vector2 inputAxis;

    public bool isMobile;//是否是手机操作

    public Joystick dynamicJoystick;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Keyboard axes come through the Input manager's smoothing, while the joystick direction
        // is used as it is.
        if(!isMobile)inputAxis = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));else Mobile();   
    }

    void Mobile()
    {
        inputAxis = dynamicJoystick.Direction;
    }
}
