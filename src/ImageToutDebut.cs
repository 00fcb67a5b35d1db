using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class ImageToutDebut : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Restarts the "Attendre" coroutine, which loads the Menu scene after a 3-second wait.
        StartCoroutine("Attendre");
    }
    IEnumerator Attendre()
    {
        yield return new WaitForSeconds(3); 
        SceneManager.LoadScene("Menu");
        
    }

}
