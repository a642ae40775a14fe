/*
 * Moves and animates the player from NoviceUI's phase flags. The Animator stays paused and runs
 * only while the left mouse button is held. Dragging the mouse moves the player on X and Z during
 * the countdown, or on Z alone while forging.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private Animator playerAnimator;
    public float playerSpeed;
    public NoviceUI noviceUI;
    void Start()
    {
        playerAnimator = GetComponent<Animator>();
        // Speed 0 freezes the animation until AnimatorPlay sets it to 1.
        playerAnimator.speed = 0;
    }


    void Update()
    {
        if (noviceUI.isCountdownStrat == true)
        {
            AnimatorPlay();
            PlayerMove();
        }
        else if(noviceUI.isForgingKnife == false)
        {
            // Pauses outside both phases; the isForgingKnife check keeps the forging block's
            // animation running.
            playerAnimator.speed = 0;
        }
        if (noviceUI.isForgingKnife == true)
        {
            AnimatorPlay();
            PlayerMoveAlongZ();
        }
    }

    /// <summary>
    /// 按住鼠标开始挥动锤子动画
    /// </summary>
    void AnimatorPlay()
    {
        if (Input.GetMouseButtonDown(0))
            playerAnimator.speed = 1;
        if (Input.GetMouseButtonUp(0))
            playerAnimator.speed = 0;
    }
    /// <summary>
    /// 角色移动
    /// </summary>
    void PlayerMove()
    {
        float mouseX = Input.GetAxis("Mouse X");
        float mouseY = Input.GetAxis("Mouse Y");
        // The offset is mouse delta times deltaTime times playerSpeed, so 2 × 0.02 × 10 gives 0.4
        // units.
        if (Input.GetMouseButton(0))
            transform.localPosition += new Vector3(mouseX, 0, mouseY) * Time.deltaTime * playerSpeed;
    }
    void PlayerMoveAlongZ()
    {
        float mouseY = Input.GetAxis("Mouse Y");
        if (Input.GetMouseButton(0))
            transform.localPosition += new Vector3(0, 0, mouseY) * Time.deltaTime * playerSpeed;
    }
}
