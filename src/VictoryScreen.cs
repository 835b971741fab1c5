/*
 * Return-to-menu button handler: starts a coroutine that waits one second before loading the Main
 * Menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class VictoryScreen : MonoBehaviour
{
    public void ClickedOnReturnToMenu()
    {
        StartCoroutine(ReturnToMenu());

        IEnumerator ReturnToMenu()
        {
            yield return new WaitForSeconds(1f);
            SceneManager.LoadScene("Main Menu");
        }
    }
}
