// The jobs of the game, typed line by line into the start's scenes, as a player would.
using UnityEngine;
using Xunit;

// The stand-in for the engine keeps its state in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each test, so the constructor restarts the game on the opening
/// image before every test.
/// </summary>
public class JeuTests
{
    public JeuTests()
    {
        Jeu.Demarrer();
    }

    // Plays the lines, one frame each, and returns the screen after the last.
    static string Taper(params string[] lignes)
    {
        foreach (string ligne in lignes)
        {
            Jeu.Ligne(ligne);
        }
        return Jeu.Ecran();
    }

    static void AllerAuVillage()
    {
        // wait 3 plays the 24 frames after which the menu shows. The click's frame then loads the
        // village, and Jouer follows it with the village's first frame.
        Taper("wait 3", "click NouvellePartie");
    }

    [Fact]
    public void LImageDOuvertureOuvreLeMenuApresTroisSecondesEtPasAvant()
    {
        // 23 frames of 0.125 s still show the image; the 24th frame, at 3 s, loads the menu.
        Assert.StartsWith("Scène : ImageToutDebut", Taper("wait 2.875"));
        Assert.StartsWith("Scène : Menu", Taper("wait 0.125"));
    }

    [Fact]
    public void NouvellePartieOuvreLeVillage()
    {
        Assert.StartsWith("Scène : SampleScene\n[HUD]", Taper("wait 3", "click NouvellePartie"));
    }

    [Fact]
    public void QuitterDuMenuTermineLeJeu()
    {
        Taper("wait 3", "click Quitter");
        Assert.True(Application.quitte);
    }

    [Fact]
    public void LeJoueurMarcheSelonLesFlechesEtGardeSaDerniereDirection()
    {
        AllerAuVillage();
        // One frame at speed 2 moves 2 × 0.125 = 0.25. With no arrow held the speed drops to 0,
        // but Input_x keeps 1, the last direction.
        Assert.Contains("position (0.25, 0) | vitesse (2, 0) | Is_Walking True | Input_x 1 | Input_y 0", Taper("right"));
        Assert.Contains("position (0.25, 0) | vitesse (0, 0) | Is_Walking False | Input_x 1 | Input_y 0", Taper(""));
        Assert.Contains("vitesse (-2, 2) | Is_Walking True | Input_x -1 | Input_y 1", Taper("left up"));
    }

    [Fact]
    public void LeJoueurNeLitRienPendantUnDialogueOuLeMagasin()
    {
        AllerAuVillage();
        string immobile = "position (0, 0) | vitesse (0, 0) | Is_Walking False | Input_x 0 | Input_y 0 | peutBouger False";
        // Once e has opened the sign's dialog, the held right arrow moves nothing and movement
        // stays off.
        Assert.Contains(immobile, Taper("enter Panneau1", "e", "right"));
        Assert.Contains(immobile, Taper("e", "exit Panneau1", "enter PnjMagasin1", "e", "e", "left"));
        // The position 0.25 shows that exactly one step of 2 × 0.125 was taken, in the frame where
        // right and e arrive together.
        Assert.Contains("(0.25, 0) | vitesse (0, 0)", Taper("e", "enter Panneau2", "right e", ""));
    }

    [Fact]
    public void ChaquePortePoseLeJoueurSurSonRepere()
    {
        AllerAuVillage();
        foreach (string porte in new[] { "EntreeMaisonJoueur", "SortieMaisonJoueur", "EntreeMaisonPnj1", "SortieMaisonPnj1", "EntreeMagasin1", "SortieMagasin1" })
        {
            Taper("enter " + porte);
            // Each door must put the player exactly on its marker; the positions are compared as
            // whole Vector3 values.
            Assert.Equal(GameObject.Find("Repere" + porte).GetComponent<Transform>().position, GameObject.Find("Joueur").GetComponent<Transform>().position);
        }
    }

    [Fact]
    public void ChaquePanneauSOuvrePuisSeFermeAvecEPuisResteMuetJusquAuDepart()
    {
        AllerAuVillage();
        foreach ((string panneau, string texte) in new[] { ("Panneau1", "Attention, des ennemis peuvent surgirent des hautes herbes !"), ("Panneau2", "Bienvenue à LaVilleNulDuDepart"), ("Panneau3", "Grotte sombre et froide") })
        {
            Assert.Contains("[CanvasE]", Taper("enter " + panneau));
            // e shows the sign's own text; two more presses close it and give movement back.
            Assert.Contains("[CanvasDialog] " + texte, Taper("e"));
            string ferme = Taper("e", "e");
            Assert.DoesNotContain("[CanvasDialog]", ferme);
            Assert.Contains("peutBouger True", ferme);
            Taper("exit " + panneau);
        }
        // Panneau3 was the last sign left, and entering it again opens its dialog once more.
        Assert.Contains("[CanvasDialog]", Taper("enter Panneau3", "e"));
    }

    [Fact]
    public void LeCoffreDonneUnePotionPuisEstDejaOuvert()
    {
        AllerAuVillage();
        string ouvert = Taper("enter Coffre", "e");
        // The first e on the chest shows the find and the open sprite. Later presses, even after
        // leaving and coming back, show Déjà ouvert.
        Assert.Contains("[CanvasDialog] Trouvé : Potion x1", ouvert);
        Assert.Contains("Coffre ouvert : True", ouvert);
        Assert.Contains("[CanvasDialog] Déjà ouvert", Taper("e", "e"));
        Assert.Contains("[CanvasDialog] Déjà ouvert", Taper("e", "exit Coffre", "enter Coffre", "e"));
    }

    [Fact]
    public void LeMagasinVendDesPotionsContreDeLOr()
    {
        AllerAuVillage();
        Assert.Contains("[CanvasDialog] Bonjour que désirez vous ?", Taper("enter PnjMagasin1", "e"));
        string achats = Taper("e", "click AchatPotion", "click AchatSuperPotion", "click AchatHyperPotion", "i");
        // Starting from 500 gold, one of each potion leaves 240, so the three cost 260 together.
        Assert.Contains("[CanvasMagasinAchat] Or : 240", achats);
        Assert.Contains("[CanvasInventaire] Potion : x 1 | SuperPotion : x 1 | HyperPotion : x 1", achats);
        string ferme = Taper("e");
        Assert.DoesNotContain("[CanvasMagasinAchat]", ferme);
        Assert.Contains("peutBouger True", ferme);
        Assert.Contains("[CanvasDialog] Bonjour que désirez vous ?", Taper("e"));
    }

    [Fact]
    public void UnAchatSansAssezDOrNAcheteRienEtGardeLOr()
    {
        AllerAuVillage();
        Taper("enter PnjMagasin1", "e", "e", "click AchatHyperPotion", "click AchatHyperPotion", "click AchatSuperPotion", "click AchatSuperPotion");
        string ecran = Taper("click AchatPotion", "click AchatSuperPotion", "click AchatHyperPotion", "i");
        // Two Hyper and two Super spend all 500, so one of each costs 250; with the 260 above,
        // that puts a Potion at 10. At 0 gold, the three later clicks buy nothing.
        Assert.Contains("[HUD] Vie : 20/20 | Exp : 0/100 | Or : 0", ecran);
        Assert.Contains("[CanvasInventaire] Potion : x 0 | SuperPotion : x 2 | HyperPotion : x 2", ecran);
    }

    [Fact]
    public void LeHudResteAfficheEtLaToucheIBasculeLInventaire()
    {
        AllerAuVillage();
        string ecran = Taper("i");
        // The HUD shows from the start with 20/20 life and 500 gold. i shows the inventory, and
        // the next i hides it.
        Assert.Contains("[HUD] Vie : 20/20 | Exp : 0/100 | Or : 500", ecran);
        Assert.Contains("[CanvasInventaire] Potion : x 0 | SuperPotion : x 0 | HyperPotion : x 0", ecran);
        Assert.DoesNotContain("[CanvasInventaire]", Taper("i"));
    }

    [Fact]
    public void LesHautesHerbesMontrentLExclamation()
    {
        AllerAuVillage();
        Assert.Contains("[CanvasExclamation]", Taper("enter HautesHerbes"));
        Assert.DoesNotContain("[CanvasExclamation]", Taper("exit HautesHerbes"));
    }

    [Fact]
    public void QuitterUnDeclencheurCacheToutEtEfface()
    {
        AllerAuVillage();
        // Leaving the grass hides every canvas, the sign's dialog included. The HUD still prints,
        // but its name does not start with Canvas.
        string ecran = Taper("enter HautesHerbes", "enter Panneau1", "e", "exit HautesHerbes");
        Assert.DoesNotContain("[Canvas", ecran);
        foreach (string declencheur in new[] { "Panneau1", "Coffre", "PnjMagasin1" })
        {
            // After leaving a trigger, e opens nothing, and the chest stays closed.
            Assert.DoesNotContain("[Canvas", Taper("enter " + declencheur, "exit " + declencheur, "e"));
        }
        Assert.Contains("Coffre ouvert : False", Jeu.Ecran());
        // Leaving the shop while it is open gives movement back.
        Assert.Contains("peutBouger True", Taper("enter PnjMagasin1", "e", "e", "exit PnjMagasin1"));
    }

    [Fact]
    public void EchapDemandeSiLOnQuitteLeVillage()
    {
        AllerAuVillage();
        // The quit canvas has no texts, so only its two buttons print.
        Assert.Contains("[CanvasQuitter] <Quitter> | <PasQuitter>", Taper("escape"));
        Assert.DoesNotContain("[CanvasQuitter]", Taper("click PasQuitter"));
        Assert.False(Application.quitte);
        Taper("escape", "click Quitter");
        Assert.True(Application.quitte);
    }
}
