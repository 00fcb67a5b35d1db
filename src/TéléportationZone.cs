/*
 * Teleports the object it sits on when that object enters a door trigger. The trigger's name picks
 * one of six assigned target objects, and the object jumps to that target's position. Entrances
 * and exits are separate pairs, so each door's name must match one of the strings below exactly,
 * and its target field must be assigned.
 */
using UnityEngine;

public class TéléportationZone : MonoBehaviour
{
    public GameObject entreeMaisonJoueur;
    public GameObject entreeMaisonPnj1;
    public GameObject entreeMagasin1;
    private Vector2 positionEntree;

    public GameObject sortieMaisonJoueur;
    public GameObject sortieMaisonPnj1;
    public GameObject sortieMagasin1;
    private Vector2 positionSortie;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.name == "EntreeMaisonJoueur")
        {
            positionEntree = entreeMaisonJoueur.GetComponent<Transform>().position;
            // The Vector2 converts back to a Vector3 with z set to 0, so the object lands at depth
            // 0 whatever the target's z.
            gameObject.GetComponent<Transform>().position = positionEntree;
        }
        if (collision.name == "SortieMaisonJoueur")
        {
            positionSortie = sortieMaisonJoueur.GetComponent<Transform>().position;
            gameObject.GetComponent<Transform>().position = positionSortie; 
        }


        if (collision.name == "EntreeMaisonPnj1")
        {
            positionEntree = entreeMaisonPnj1.GetComponent<Transform>().position;
            gameObject.GetComponent<Transform>().position = positionEntree;
        }
        if (collision.name == "SortieMaisonPnj1")
        {
            positionSortie = sortieMaisonPnj1.GetComponent<Transform>().position;
            gameObject.GetComponent<Transform>().position = positionSortie;
        }

        if (collision.name == "EntreeMagasin1")
        {
            positionEntree = entreeMagasin1.GetComponent<Transform>().position;
            gameObject.GetComponent<Transform>().position = positionEntree;
        }
        if (collision.name == "SortieMagasin1")
        {
            positionSortie = sortieMagasin1.GetComponent<Transform>().position;
            gameObject.GetComponent<Transform>().position = positionSortie;
        }


    }
}
