/*
 * Menu button handlers: each starts a coroutine that waits one second, then loads the named scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void ClickedOnStartGame()
    {
        StartCoroutine(LoadLevel1());

        // Local iterator; the coroutine runs on this component, so destroying or deactivating its
        // object within the second cancels the load.
        IEnumerator LoadLevel1()
        {
            yield return new WaitForSeconds(1f);
            SceneManager.LoadScene("Level 1");
        }
    }


    public void ClickedOnCredits()
    {
        StartCoroutine(LoadCredits());
        
        IEnumerator LoadCredits()
        {
            yield return new WaitForSeconds(1f);
            SceneManager.LoadScene("Credits Screen");
        }
    }
}
