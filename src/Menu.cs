/*
 * Button handlers that load the next scene by build index, load the scene named Menu, or quit the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
     public void PlayGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    public void OpenMenu()
    {
        Application.LoadLevel("Menu");
    }
     public void Exit()
    {
        Application.Quit();
    }
}
