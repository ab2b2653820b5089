/*
 * Moves the player on a plane from PlayerInput on each physics step. FixedUpdate first probes four
 * thin boxes around the body against the wallCheck layers. Movement then clamps the input, zeroes
 * any component that pushes into a blocked side, and moves the transform by speed scaled by the
 * player's Speed percentage. Update reads the resulting currentSpeed to set PlayManager's facing
 * and moving flags, and OnDrawGizmos draws the same boxes, red when blocked.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public PlayManager playManager;

    public PlayerInput playerInput;
    public float speed;//基础速度
    public Vector3 currentSpeed;//当前真实的速度
    [Header("WallCheck")]
    [SerializeField]private bool leftCheck;
    [SerializeField] private bool rightCheck;
    [SerializeField] private bool upCheck;
    [SerializeField] private bool downCheck;
    public LayerMask wallCheck;//墙体检测
    public float width;
    public float height;
    /// <summary>
    /// depth is the thickness of each probe box and is also subtracted from the boxes' long sides.
    /// </summary>
    public float depth;//dopth比大小
    // Start is called before the first frame update
    void Start()
    {

    }

    

    private void Update(){
        // The ±0.01 band keeps the last facing while the player stands still.
        if(currentSpeed.x > 0.01f)playManager.isRight = true;
        if (currentSpeed.x<-0.01f)
        {
            playManager.isRight = false;
        }
        playManager.moving = currentSpeed.magnitude > 0.1f;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.color = leftCheck ? Color.red : Color.yellow;
        Gizmos.DrawWireCube(transform.position - width * Vector3.right, new Vector3(depth, height * 2 - depth, 0));
        Gizmos.color = rightCheck ? Color.red : Color.yellow;
        Gizmos.DrawWireCube(transform.position + width * Vector3.right, new Vector3(depth, height * 2 - depth, 0));
        Gizmos.color = upCheck ? Color.red : Color.yellow;
        Gizmos.DrawWireCube(transform.position + height * Vector3.up, new Vector3(width * 2 - depth, depth, 0));
        Gizmos.color = downCheck ? Color.red : Color.yellow;
        Gizmos.DrawWireCube(transform.position - height * Vector3.up, new Vector3(width * 2 - depth, depth, 0));
    }

    private void FixedUpdate()
    {
        // The side boxes sit width away from the centre and are depth thick and height × 2 − depth
        // tall; the top and bottom boxes sit height away and are width × 2 − depth wide.
        leftCheck = Physics2D.OverlapBox((Vector2)transform.position - width * Vector2.right, new Vector2(depth, height * 2 - depth),
            0, wallCheck) != null;
        rightCheck = Physics2D.OverlapBox((Vector2)transform.position + width * Vector2.right, new Vector2(depth, height * 2 - depth),
            0, wallCheck) != null;
        upCheck = Physics2D.OverlapBox((Vector2)transform.position + height * Vector2.up, new Vector2(width * 2 - depth, depth),
            0, wallCheck) != null;
        downCheck = Physics2D.OverlapBox((Vector2)transform.position - height * Vector2.up, new Vector2(width * 2 - depth, depth),
            0, wallCheck) != null;
        Movement();
    }

    private void Movement()
    {
        Vector2 inputAxis = playerInput.inputAxis;
        // Clamping to length 1 keeps diagonal keyboard input such as (1,1) from moving about 1.41
        // times faster.
        inputAxis = Vector2.ClampMagnitude(inputAxis, 1);
        // Only motion into a blocked side is cancelled, so the player can still slide along a wall
        // or move away from it.
        if (leftCheck)
        {
            if (inputAxis.x< 0)inputAxis.x = 0;
        }
        if (rightCheck)
        {
            if (inputAxis.x > 0) inputAxis.x = 0;
        }
        if (upCheck)
        {
            if (inputAxis.y > 0) inputAxis.y = 0;
        }
        if (downCheck)
        {
            if (inputAxis.y < 0) inputAxis.y = 0;
        }
        // Example: speed 5 with Speed 120 and full right input gives 5 × 1.2 = 6 units per second.
        currentSpeed = new Vector3(inputAxis.x, inputAxis.y, 0) * speed * (playManager.Speed / 100f);
        transform.position += currentSpeed * Time.fixedDeltaTime;


    }
}
