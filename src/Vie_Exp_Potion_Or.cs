/*
 * Holds the player's health, experience, gold and potion counts, and rewrites them every frame
 * into HUD and shop text elements found by object name. The purchase methods change only the
 * fields, and the new values show on the next Update.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class Vie_Exp_Potion_Or : MonoBehaviour
{
    public int Vie = 20;
    public int MaxVie = 20;
    public int Exp = 0;
    public int MaxExp = 100;
    public int Or = 500;

    public int Potion = 0;
    public int SuperPotion = 0;
    public int HyperPotion = 0;

    void Start()
    {
        
    }

    void Update()
    {
        TextMeshProUGUI texteRestantAchat = GameObject.Find("OrRestantAchat").GetComponent<TextMeshProUGUI>();
        TextMeshProUGUI texte = GameObject.Find("Vie").GetComponent<TextMeshProUGUI>();
        TextMeshProUGUI texte2 = GameObject.Find("Exp").GetComponent<TextMeshProUGUI>();
        TextMeshProUGUI texte3 = GameObject.Find("Or").GetComponent<TextMeshProUGUI>();

        TextMeshProUGUI texte4 = GameObject.Find("PotionInventaire").GetComponent<TextMeshProUGUI>();
        TextMeshProUGUI texte5 = GameObject.Find("SuperPotionInventaire").GetComponent<TextMeshProUGUI>();
        TextMeshProUGUI texte6 = GameObject.Find("HyperPotionInventaire").GetComponent<TextMeshProUGUI>();

        texte.SetText("Vie : " + Vie + "/" + MaxVie);
        texte2.SetText("Exp : " + Exp + "/" + MaxExp);
        texte3.SetText("Or : " + Or);

        texte4.SetText("Potion : x " + Potion);
        texte5.SetText("SuperPotion : x " + SuperPotion);
        texte6.SetText("HyperPotion : x " + HyperPotion);

        // The shop shows the same gold value in its own text element, so both displays stay in
        // step.
        texteRestantAchat.SetText("Or : " + Or);
    }


    //Achat potion
    public void AchatPotion()
    {
        // A purchase goes through only if gold covers the price. With 500 gold, two HyperPotions
        // leave 100 and a third is refused, while exactly 10 gold buys one Potion and leaves 0.
        if (Or >= 10)
        {
            Potion++;
            Or = Or - 10;
        }
    }

    public void AchatSuperPotion()
    {
        if (Or >= 50)
        {
            SuperPotion++;
            Or = Or - 50;
        }
    }

    public void AchatHyperPotion()
    {
        if (Or >= 200)
        {
            HyperPotion++;
            Or = Or - 200;
        }
    }
}
