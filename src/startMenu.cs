/*
 * Loads the scene at build index 1 when onStartGameClick is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class startMenu : MonoBehaviour
{
    public void onStartGameClick()
    {
        SceneManager.LoadScene(1);
    }
}
