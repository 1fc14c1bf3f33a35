/*
 * Public handlers, callable from UI events, that load the Play, Credits or MainMenu scenes by name
 * or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene_Management : MonoBehaviour
{
    public void goto_play()
    {
        SceneManager.LoadScene("Play");
    }

    public void quit()
    {
        Application.Quit();
    }

    public void goto_credits()
    {
        SceneManager.LoadScene("Credits");
    }

    public void menu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
