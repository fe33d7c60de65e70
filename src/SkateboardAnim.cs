/*
 * Copies the player Controller's jump and ground flags into this board's Animator each physics
 * step, and attaches the board to the object tagged "SkateboardSelected" at start. The counter
 * checks run after the grounded block and the fast-fall check runs last, so later checks win when
 * flags conflict.
 */
using UnityEngine;

public class SkateboardAnim : MonoBehaviour
{

    public GameObject player;
    Rigidbody2D playerrb2d;
    Rigidbody2D dogrb2d;
    public GameObject skateselected;
    Controller playerScript;
    Animator anim;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        playerScript = player.GetComponent<Controller>();

        playerrb2d = player.GetComponent<Rigidbody2D>();

        anim = GetComponent<Animator>();



        // Parenting to the selected-board object makes this board follow it.
        skateselected = GameObject.FindGameObjectWithTag("SkateboardSelected");
        transform.parent = skateselected.transform;
        


    }

    void FixedUpdate()
    {


        if (playerScript.dogGrounded)
        {
            anim.SetBool("jump_01", false);
            anim.SetBool("jump_02", false);
            anim.SetBool("dogGrounded", true);
        }

        else if (!playerScript.dogGrounded)
        {
            anim.SetBool("dogGrounded", false);
        }

        if (playerScript.nojump)
        {
            anim.SetBool("nojump", true);
        }

        else if (!playerScript.nojump)
        {
            anim.SetBool("nojump", false);
        }

        // jumpdown is set only while the player is falling (negative vertical speed), but it is
        // cleared as soon as the flag goes off.
        if (playerScript.dogjumpdown)
        {
            if (playerrb2d.velocity.y < 0)
            {
                anim.SetBool("jumpdown", true);
            }
        }

        if (!playerScript.dogjumpdown)
        {
            anim.SetBool("jumpdown", false);
        }

        // counter 2 and counter 1 select jump_02 and jump_01 and clear the other, so at most one
        // jump state stays on; any other value clears both.
        if (playerScript.counter == 2)
        {
            anim.SetBool("jump_01", false);
            anim.SetBool("jump_02", true);
        }

        else if (playerScript.counter != 2)
        {
            anim.SetBool("jump_02", false);
        }

        if (playerScript.counter == 1)
        {
            anim.SetBool("jump_02", false);
            anim.SetBool("jump_01", true);
        }

        else if (playerScript.counter != 1)
        {
            anim.SetBool("jump_01", false);
        }

        // A fast fall overrides both jump states, even those set just above in the same step.
        if (playerScript.dogjumpdownfast)
        {
            anim.SetBool("jump_01", false);
            anim.SetBool("jump_02", false);
            anim.SetBool("jumpdownfast", true);
        }

        else if (!playerScript.dogjumpdownfast)
        {
            anim.SetBool("jumpdownfast", false);
        }

        if (playerScript.dogPrep)
        {
            anim.SetBool("dogPrep", true);
        }

        else if (!playerScript.dogPrep)
        {
            anim.SetBool("dogPrep", false);
        }



    }




}
