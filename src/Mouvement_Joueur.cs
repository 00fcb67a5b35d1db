/*
 * Moves the player's Rigidbody2D from the raw horizontal and vertical axes and passes the
 * direction to the Animator, unless the interaction code has cleared peutBouger.
 */
using UnityEngine;

public class Mouvement_Joueur : MonoBehaviour
{
    private Rigidbody2D rbody;

    private Animator anim;

    public float vitessePerso = 2.0F;

    public bool peutBouger = true;

    public bool Bouge;
    public Vector2 movement_vector;

    void Start()
    {
        rbody = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }
    private void Update()
    {
        // Input is only read while peutBouger is true; dialogs clear it and the player stops.
        if (peutBouger == true)
        {

            movement_vector = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));


            if (movement_vector != Vector2.zero)
            {
                anim.SetBool("Is_Walking", true);
                anim.SetFloat("Input_x", movement_vector.x);
                anim.SetFloat("Input_y", movement_vector.y);
                Bouge = true;
            }

            else
            {
                anim.SetBool("Is_Walking", false);
                Bouge = false;
            }


            // Raw axes give -1, 0 or 1 and the vector is not normalized, so a diagonal (1,1) at
            // speed 2 gives about 2.83 units per second.
            rbody.velocity = movement_vector * vitessePerso;
        }
        else
        {
            rbody.velocity = Vector2.zero;
        }
    }
}
