/*
 * Moves the player model with the mouse and plays its animation only while the left button is
 * held. In the countdown phase it slides in X and Z; in the forging phase it moves only along Z.
 */
using UnityEngine;

public class ForgingPlayer : MonoBehaviour
{
    Animator playerAnimator;
    public float playerSpeed;
    public ForgingStart forgingStart;
    void Start()
    {
        playerAnimator = GetComponent<Animator>();
        // Speed 0 freezes the animation until a press starts it.
        playerAnimator.speed = 0;
    }
    void Update()
    {
        if (forgingStart.isCountdownStrat)
        {
            AnimatorPlay();
            PlayerMove();
        }
        else if (!forgingStart.isForgingKnife)
        {
            // Outside both phases the animation stays frozen even if the button is still held.
            playerAnimator.speed = 0;
        }
        if (forgingStart.isForgingKnife)
        {
            AnimatorPlay();
            PlayerMoveAlongZ();
        }


    }
    void AnimatorPlay()
    {
        if (Input.GetMouseButtonDown(0))
        {
            playerAnimator.speed = 1;
        }
        if (Input.GetMouseButtonUp(0))
        {
            playerAnimator.speed = 0;
        }
    }
    void PlayerMove()
    {
        float mouseX = Input.GetAxis("Mouse X");
        float mouseY = Input.GetAxis("Mouse Y");
        if (Input.GetMouseButton(0))
        {
            // Mouse X drives local X and Mouse Y drives local Z, scaled by playerSpeed per second.
            transform.localPosition += new Vector3(mouseX, 0, mouseY) * Time.deltaTime * playerSpeed;
        }
    }
    void PlayerMoveAlongZ()
    {
        float mouseY = Input.GetAxis("Mouse Y");
        if (Input.GetMouseButton(0))
        {
            transform.localPosition += new Vector3(0, 0, mouseY) * Time.deltaTime * playerSpeed;
        }
    }

}
