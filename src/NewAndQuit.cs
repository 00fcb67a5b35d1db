/*
 * Menu handlers: one loads the SampleScene game scene, the other closes the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NewAndQuit : MonoBehaviour
{
    public void NouvellePartie()
    {
        SceneManager.LoadScene("SampleScene");

    }

    public void Quitter()
    {
        Application.Quit();
    }


}
