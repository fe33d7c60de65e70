/*
 * Keeps this body kinematic until the player's fail value is 0. From then on it lets physics move
 * the body and feeds its speed to the animator.
 */
using UnityEngine;

public class KaktusAnim : MonoBehaviour {

    Animator anim;
    Rigidbody2D rb2d;
    Controller playerScript;
    public GameObject player;

    void Start()
    {
        anim = GetComponent<Animator>();
        rb2d = GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player");
        playerScript = player.GetComponent<Controller>();
        rb2d.isKinematic = true;
    }

    void Update() {
        if (playerScript.fail == 0)
        {
            rb2d.isKinematic = false;
            // Velocity is the sum of absolute components, not the vector length: (3, -4) gives 7.
            anim.SetFloat("Velocity", Mathf.Abs(rb2d.velocity.x) + Mathf.Abs(rb2d.velocity.y));
        }
    }
}
