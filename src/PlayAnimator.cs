/*
 * Picks the player's Spine animation each frame from PlayManager's isRight, moving and haveFlag
 * fields: walking or standing, each with or without the flag. A change of facing rotates the flipx
 * transform. An animation is set only when the chosen state differs from the current one.
 */
using Spine;
using Spine.Unity;
using UnityEngine;
using Animation = Spine.Animation;

public class PlayAnimator : MonoBehaviour
{
    public PlayManager playManager;
    public HuohuoState currentAnimation;
    public SkeletonAnimation skeletonAnimation;

    private Spine.AnimationState animationState;
    private Skeleton skeleton;
    public bool right;
    public Transform flipx;
    void Start()
    {
        skeleton = skeletonAnimation.Skeleton;
        // The starting facing is set by mirroring the skeleton's X scale; later flips rotate the
        // flipx transform instead.
        skeleton.ScaleX = right ? 1 : -1;
        animationState = skeletonAnimation.AnimationState;
        SetAnimation(currentAnimation);
    }

    // Update is called once per frame
    void Update()
    {
        if (right != playManager.isRight)
        {
            Flip();
        }

        if (playManager.moving)
        {
            if (!playManager.haveFlag)
            {
                SetAnimation(HuohuoState.走路);
                return;
            }
            //走路挥旗
            SetAnimation(HuohuoState.走路挥旗);
            return;
        }
        if (!playManager.haveFlag)
        {
            //待机
            SetAnimation(HuohuoState.待机);
            return;
        }
        //站立挥旗
        SetAnimation(HuohuoState.挥旗子);

    }

    public void Flip()
    {
        right = !right;
        // Facing right is a 180 degree turn around Y, and facing left is no rotation.
        flipx.localEulerAngles = right ? new Vector3(0, 180, 0) : Vector3.zero;
    }

    public void SetAnimation(HuohuoState huohuoState)
    {
        if (huohuoState != currentAnimation)
        {
            currentAnimation = huohuoState;
            // Update calls this every frame, so the looping animation on track 0 restarts only on
            // a real state change. The animation name is the enum value's name.
            TrackEntry te = skeletonAnimation.AnimationState.SetAnimation(0, currentAnimation.ToString(), true);
            te.TimeScale = 1.4f;
        }
    }
}
