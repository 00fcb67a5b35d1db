// The start: it does the engine's part for the scripts of src/, over the stand-in for the engine in
// stubs/. It builds the three scenes, reads one line a frame, hands the triggers and the clicks to
// the scripts and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the game's scripts as a text console. Main starts the engine on the opening scene, then
/// plays one frame for each line read and prints the screen after each one, until
/// Application.quitte is set or input ends. Enregistrer gives SceneManager a builder for each scene
/// name. Each builder fills the two shared tables, canvases and boutons, which Ecran reads to print
/// the shown canvases with their texts and buttons. Ligne sets keys and axes on Input and queues
/// trigger and click events; Jouer passes the events to one Moteur frame, where Toucher delivers
/// them to the player or to a button's action. Demarrer must run before Ligne or Ecran, because the
/// scene and its tables only exist after it.
/// </summary>
public static class Jeu
{
    // The canvases of the scene with their texts, in the order in which they are printed.
    static readonly List<(Canvas canvas, TextMeshProUGUI[] textes)> canvases = new();

    // The buttons of the scene by name: the canvas that must be shown, and what a click calls.
    static readonly Dictionary<string, (Canvas canvas, Action action)> boutons = new();

    static void Main()
    {
        Demarrer();
        Console.WriteLine(Ecran());
        string ligne;
        // The quit flag is checked before each read, so a line that quits still gets its screen
        // printed, and then no more input is read.
        while (!Application.quitte && (ligne = Console.ReadLine()) != null)
        {
            Ligne(ligne);
            Console.WriteLine(Ecran());
        }
    }

    public static void Demarrer()
    {
        // Invariant culture makes float.TryParse read "2.875" and makes the screen print "0.25"
        // whatever the machine's locale is.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The opening scene is only a canvas with no texts, carrying the ImageToutDebut script.
        Enregistrer("ImageToutDebut", () => NouveauCanvas("ImageToutDebut").AddComponent<ImageToutDebut>());
        Enregistrer("Menu", Menu);
        Enregistrer("SampleScene", Village);
        // Moteur.Demarrer builds the first scene at once; Jouer(null) then plays its first frame,
        // so Start has run before the first screen is printed.
        Moteur.Demarrer("ImageToutDebut");
        Jouer(null);
    }

    // One line is one frame, or as many empty frames as "wait SECONDS" asks.
    public static void Ligne(string ligne)
    {
        // Runs of spaces are dropped, so an empty or blank line gives no words and plays one frame
        // with no input.
        string[] mots = ligne.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (mots.Length == 2 && mots[0] == "wait" && float.TryParse(mots[1], out float secondes))
        {
            // The count is rounded to whole frames of 0.125 s: wait 3 plays 24 frames and wait
            // 2.875 plays 23. Math.Round sends halves to the even count, so wait 0.0625 plays
            // none, and so does a negative wait.
            for (int i = 0; i < Math.Round(secondes / Moteur.dureeImage); i++)
            {
                Jouer(null);
            }
            return;
        }
        List<Action> evenements = new List<Action>();
        for (int i = 0; i < mots.Length; i++)
        {
            // nom is the following word, or empty at the end of the line; only enter, exit and
            // click use it.
            string mot = mots[i], nom = i + 1 < mots.Length ? mots[i + 1] : "";
            if (mot is "e" or "i" or "escape")
            {
                Input.Presser(mot);
            }
            else if (mot is "left" or "right" or "up" or "down")
            {
                // left and right share the Horizontal axis, and up and down the Vertical one. Of
                // two words for the same axis the last one wins, while "left up" holds both axes.
                Input.Tenir(mot is "left" or "right" ? "Horizontal" : "Vertical", mot is "right" or "up" ? 1 : -1);
            }
            else if (mot is "enter" or "exit" or "click")
            {
                // The name is skipped so it is not read as a word. The event is only queued, so it
                // runs inside the frame, after Start and before Update.
                i++;
                // mot and nom are declared inside the loop body, so each queued lambda keeps its
                // own pair.
                evenements.Add(() => Toucher(mot, nom));
            }
            else
            {
                // An unknown word is reported but does not stop the line; the frame is still
                // played with the other words.
                Console.WriteLine("Mot inconnu : " + mot);
            }
        }
        Jouer(() => evenements.ForEach(e => e()));
    }

    public static string Ecran()
    {
        // Canvases print in the order they were created and only while enabled. Each one lists its
        // text objects, even empty ones, followed by its buttons as <name>.
        List<string> lignes = new List<string> { "Scène : " + SceneManager.GetActiveScene().name };
        foreach (var (canvas, textes) in canvases.Where(c => c.canvas.enabled))
        {
            IEnumerable<string> boutonsMontres = boutons.Where(b => b.Value.canvas == canvas).Select(b => "<" + b.Key + ">");
            // TrimEnd removes the space left after the name when a canvas has neither texts nor
            // buttons, which gives lines such as "[CanvasE]".
            lignes.Add(("[" + canvas.name + "] " + string.Join(" | ", textes.Select(t => t.text).Concat(boutonsMontres))).TrimEnd());
        }
        // Only the village builder creates Joueur, so these lines appear only there; that builder
        // also creates CoffreOuvert, which the second line needs.
        GameObject joueur = GameObject.Find("Joueur");
        if (joueur != null)
        {
            Animator anim = joueur.GetComponent<Animator>();
            lignes.Add("Joueur : position " + Texte(joueur.GetComponent<Transform>().position)
                + " | vitesse " + Texte(joueur.GetComponent<Rigidbody2D>().velocity)
                + " | Is_Walking " + anim.GetBool("Is_Walking") + " | Input_x " + anim.GetFloat("Input_x")
                + " | Input_y " + anim.GetFloat("Input_y") + " | peutBouger " + joueur.GetComponent<Mouvement_Joueur>().peutBouger);
            lignes.Add("Coffre ouvert : " + GameObject.Find("CoffreOuvert").GetComponent<SpriteRenderer>().enabled);
        }
        // This trailing newline, added to WriteLine's own, leaves a blank line between screens.
        return string.Join("\n", lignes) + "\n";
    }

    static string Texte(Vector2 v) => "(" + v.x + ", " + v.y + ")";

    // A scene just loaded gets its first frame at once, so the screen shows it started.
    static void Jouer(Action evenements)
    {
        // The events go only to the first frame. A frame that loads a scene is followed by one
        // more frame with no events, again as long as each frame loads another scene. So a wait or
        // click that changes the scene plays one frame more than asked.
        if (Moteur.Image(evenements))
        {
            Jouer(null);
        }
    }

    // The physics tells the player that it touched or left the trigger of that name, or a button
    // is clicked while its canvas is shown.
    static void Toucher(string mot, string nom)
    {
        // This lookup happens for every word, but only enter and exit use the collider.
        Collider2D declencheur = GameObject.Find(nom)?.GetComponent<Collider2D>();
        GameObject joueur = GameObject.Find("Joueur");
        // A click on a button whose canvas is hidden, or on a name not registered in this scene,
        // falls through to the message.
        if (mot == "click" && boutons.TryGetValue(nom, out var bouton) && bouton.canvas.enabled)
        {
            bouton.action();
        }
        else if (mot != "click" && declencheur != null && joueur != null)
        {
            // The collider is sent to each script of the player that defines that method.
            joueur.SendMessage(mot == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D", declencheur);
        }
        else
        {
            Console.WriteLine("Rien à toucher : " + mot + " " + nom);
        }
    }

    static void Enregistrer(string nom, Action construire)
    {
        // Each scene's tables are emptied before its builder runs. Charger has just dropped the
        // old scene's objects, and a leftover canvas or button would otherwise still print or take
        // clicks.
        SceneManager.constructeurs[nom] = () =>
        {
            canvases.Clear();
            boutons.Clear();
            construire();
        };
    }

    static GameObject NouveauCanvas(string nom, params string[] textes)
    {
        GameObject objet = new GameObject(nom);
        // Each text is its own GameObject, named after the text and separate from the canvas; the
        // array keeps them in the order given, which is the order they print in.
        canvases.Add((objet.AddComponent<Canvas>(), textes.Select(t => new GameObject(t).AddComponent<TextMeshProUGUI>()).ToArray()));
        return objet;
    }

    static void Bouton(GameObject canvas, string nom, Action action)
    {
        // Registering a name again in the same scene replaces the earlier button. Names only need
        // to be unique within a scene, because Enregistrer clears the table.
        boutons[nom] = (canvas.GetComponent<Canvas>(), action);
    }

    static void Declencheur(string nom, string tag = "Untagged")
    {
        // A trigger is a named object with a Collider2D. Scripts read its tag through the collider
        // that Toucher sends, and a trigger given no tag keeps Untagged.
        new GameObject(nom) { tag = tag }.AddComponent<Collider2D>();
    }

    // A door's trigger, and the marker where it sends the player.
    static GameObject Porte(string nom, float x, float y)
    {
        Declencheur(nom);
        // The marker has no collider; only its Transform position matters, with z set to 0.
        GameObject repere = new GameObject("Repere" + nom);
        repere.GetComponent<Transform>().position = new Vector3(x, y, 0);
        return repere;
    }

    static void Menu()
    {
        GameObject canvas = NouveauCanvas("Menu");
        NewAndQuit menu = canvas.AddComponent<NewAndQuit>();
        // The method groups are bound to this NewAndQuit instance, so a click acts on the scene's
        // own menu script.
        Bouton(canvas, "NouvellePartie", menu.NouvellePartie);
        Bouton(canvas, "Quitter", menu.Quitter);
    }

    static void Village()
    {
        // All the player's scripts below sit on this one object. A trigger message therefore
        // reaches each script that defines the method, in the order they are added, which is also
        // their Start and Update order.
        GameObject joueur = new GameObject("Joueur");
        joueur.AddComponent<Rigidbody2D>();
        joueur.AddComponent<Animator>();
        // A speed of 2 gives a step of 2 × 0.125 = 0.25 for each frame an arrow is held.
        joueur.AddComponent<Mouvement_Joueur>().vitessePerso = 2;
        Interraction interraction = joueur.AddComponent<Interraction>();
        TéléportationZone zone = joueur.AddComponent<TéléportationZone>();
        Vie_Exp_Potion_Or vie = joueur.AddComponent<Vie_Exp_Potion_Or>();

        // The HUD is given to no script here; its three texts are separate objects named Vie, Exp
        // and Or.
        NouveauCanvas("HUD", "Vie", "Exp", "Or");
        interraction.canvasE = NouveauCanvas("CanvasE");
        interraction.canvasDialog = NouveauCanvas("CanvasDialog", "TextePancarte");
        interraction.canvasMagasinAchat = NouveauCanvas("CanvasMagasinAchat", "OrRestantAchat");
        Bouton(interraction.canvasMagasinAchat, "AchatPotion", vie.AchatPotion);
        Bouton(interraction.canvasMagasinAchat, "AchatSuperPotion", vie.AchatSuperPotion);
        Bouton(interraction.canvasMagasinAchat, "AchatHyperPotion", vie.AchatHyperPotion);
        interraction.canvasExclamation = NouveauCanvas("CanvasExclamation");
        interraction.canvasQuitter = NouveauCanvas("CanvasQuitter");
        Bouton(interraction.canvasQuitter, "Quitter", interraction.Quitter);
        Bouton(interraction.canvasQuitter, "PasQuitter", interraction.PasQuitter);
        interraction.canvasInventaire = NouveauCanvas("CanvasInventaire", "PotionInventaire", "SuperPotionInventaire", "HyperPotionInventaire");
        interraction.coffreOuvert = new GameObject("CoffreOuvert");
        // The open chest starts hidden; Ecran prints this renderer's enabled flag as "Coffre
        // ouvert".
        interraction.coffreOuvert.AddComponent<SpriteRenderer>().enabled = false;

        Declencheur("Panneau1", "InterractionE");
        Declencheur("Panneau2", "Panneau2");
        Declencheur("Panneau3", "Panneau3");
        Declencheur("Coffre");
        Declencheur("PnjMagasin1");
        Declencheur("HautesHerbes", "EnnemyCombat");
        // Each zone field receives the marker, not the trigger. The entry markers sit at x 40, 60
        // and 80; the exit markers sit back near the origin.
        zone.entreeMaisonJoueur = Porte("EntreeMaisonJoueur", 40, 0);
        zone.sortieMaisonJoueur = Porte("SortieMaisonJoueur", -4, 3);
        zone.entreeMaisonPnj1 = Porte("EntreeMaisonPnj1", 60, 0);
        zone.sortieMaisonPnj1 = Porte("SortieMaisonPnj1", 6, 3);
        zone.entreeMagasin1 = Porte("EntreeMagasin1", 80, 0);
        zone.sortieMagasin1 = Porte("SortieMagasin1", 12, -5);
    }
}
