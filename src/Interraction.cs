using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class Interraction : MonoBehaviour


{
    [Header("CANVAS POINTER")]
    public GameObject canvasE;

    [Header("CANVAS INTERRACTION E")]
    public GameObject canvasDialog;

    [Header("CANVASS MAGASINS")]
    public GameObject canvasMagasinAchat;
    public GameObject coffreOuvert;

    [Header("CANVASS DE DIALOG")]
    public GameObject canvasExclamation;

    [Header("Canvas Quitter")]
    public GameObject canvasQuitter;

    [Header("Canvas Inventaire")]
    public GameObject canvasInventaire;


    // Start is called before the first frame update
    void Start()
    {
        canvasE.GetComponent<Canvas>().enabled = false;
        canvasExclamation.GetComponent<Canvas>().enabled = false;
        canvasDialog.GetComponent<Canvas>().enabled = false;
        canvasMagasinAchat.GetComponent<Canvas>().enabled = false;
        canvasQuitter.GetComponent<Canvas>().enabled = false;
        canvasInventaire.GetComponent<Canvas>().enabled = false;

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("escape"))
        {
            canvasQuitter.GetComponent<Canvas>().enabled = true;
        }

        if (Input.GetKeyDown("i"))
        {
            canvasInventaire.GetComponent<Canvas>().enabled = !canvasInventaire.GetComponent<Canvas>().enabled;
        }


        
        // Fetched by name every frame; the chest branch writes its result into the same text
        // element the sign messages use.
        TextMeshProUGUI texte = GameObject.Find("TextePancarte").GetComponent<TextMeshProUGUI>();
        //Dialog Panneau
        if (Input.GetKeyDown("e") && textePanneau == true && compteurPhrase <= 1)
        {
            canvasDialog.GetComponent<Canvas>().enabled = !canvasDialog.GetComponent<Canvas>().enabled;
            gameObject.GetComponent<Mouvement_Joueur>().peutBouger = !gameObject.GetComponent<Mouvement_Joueur>().peutBouger;

            // Near a sign the first E press (counter 0) opens the dialog and freezes the player,
            // and the second (counter 1) closes it and frees him. That leaves 2, so further
            // presses are ignored until the trigger is left. Near the shop NPC that second press
            // also passes the shop check below in the same frame, so the greeting closes and the
            // shop opens together.
            compteurPhrase++;
        }

        //Dialog Coffre
        if (Input.GetKeyDown("e") && Coffre1 == true)
        {
            canvasDialog.GetComponent<Canvas>().enabled = !canvasDialog.GetComponent<Canvas>().enabled;
            gameObject.GetComponent<Mouvement_Joueur>().peutBouger = !gameObject.GetComponent<Mouvement_Joueur>().peutBouger;
            // The open-chest sprite doubles as the opened flag: hidden means first opening, shown
            // means already looted.
            if (coffreOuvert.GetComponent<SpriteRenderer>().enabled == false)
            {
                texte.SetText("Trouvé : Potion x1");
            }
            else
            {
                texte.SetText("Déjà ouvert");
            }
            // Setting the counter to 2 and then showing the open sprite means only the first press
            // reports the potion; later presses read "Déjà ouvert".
            compteurPhrase = 2;
            if (compteurPhrase == 2)
            {
                coffreOuvert.GetComponent<SpriteRenderer>().enabled = true;
            }
        }


        //Dialog Magasin
        if (Input.GetKeyDown("e") && texteMagasin == true && compteurPhrase == 2)
        {
            canvasMagasinAchat.GetComponent<Canvas>().enabled = !canvasMagasinAchat.GetComponent<Canvas>().enabled;
            // Movement is set from the shop state rather than toggled, so closing the shop always
            // frees the player.
            if (canvasMagasinAchat.GetComponent<Canvas>().enabled == true)
            {
                gameObject.GetComponent<Mouvement_Joueur>().peutBouger = false;
            }
            else
            {
                gameObject.GetComponent<Mouvement_Joueur>().peutBouger = true;
                // Resetting to 0 lets the next E near the NPC restart the greeting and then the
                // shop.
                compteurPhrase = 0;
            }


        }
    }


    private bool textePanneau = false;

    private bool texteMagasin = false;

    private bool Coffre1 = false;

    /// <summary>
    /// 0 means no dialog shown yet, 1 means the sign dialog is open, 2 means it was read or the
    /// chest was used.
    /// </summary>
    public int compteurPhrase = 0;


    public void OnTriggerEnter2D(Collider2D collision)
    {
        TextMeshProUGUI texte = GameObject.Find("TextePancarte").GetComponent<TextMeshProUGUI>();
        // Signs are matched by tag, and the chest and shop keeper by object name; each sets the
        // text before showing the E prompt.
        if (collision.tag == "InterractionE")
        {
            texte.SetText("Attention, des ennemis peuvent surgirent des hautes herbes !");
            canvasE.GetComponent<Canvas>().enabled = true;
            textePanneau = true;

        }

        if (collision.name == "Coffre")
        {
            canvasE.GetComponent<Canvas>().enabled = true;
            Coffre1 = true;
        }
        if (collision.tag == "EnnemyCombat")
        {
            // Only the exclamation mark is shown; no flag is set, so E does nothing for this
            // collider.
            canvasExclamation.GetComponent<Canvas>().enabled = true;
        }

        if (collision.tag == "Panneau2")
        {
            texte.SetText("Bienvenue à LaVilleNulDuDepart");
            canvasE.GetComponent<Canvas>().enabled = true;
            textePanneau = true;
        }

        if (collision.tag == "Panneau3")
        {
            texte.SetText("Grotte sombre et froide");
            canvasE.GetComponent<Canvas>().enabled = true;
            textePanneau = true;
        }

        if (collision.name == "PnjMagasin1")
        {
            texte.SetText("Bonjour que désirez vous ?");
            canvasE.GetComponent<Canvas>().enabled = true;
            textePanneau = true;
            texteMagasin = true;
        }

    }

    /// <summary>
    /// Leaving any trigger clears every flag and the counter, hides the prompts and the shop, and frees the player.
    /// </summary>
    public void OnTriggerExit2D(Collider2D collision)
    {
        canvasE.GetComponent<Canvas>().enabled = false;
        canvasDialog.GetComponent<Canvas>().enabled = false;
        textePanneau = false;
        texteMagasin = false;
        Coffre1 = false;
        canvasExclamation.GetComponent<Canvas>().enabled = false;
        compteurPhrase = 0;
        canvasMagasinAchat.GetComponent<Canvas>().enabled = false;
        gameObject.GetComponent<Mouvement_Joueur>().peutBouger = true;
    }

    public void Quitter()
    {
        Application.Quit();
    }

    public void PasQuitter()
    {
        // Hides the quit prompt that Escape shows, while Quitter ends the application instead.
        canvasQuitter.GetComponent<Canvas>().enabled = false;
    }

}
