/*
 * Main menu handlers: Start sets the menu music, StartGame loads the "MainGame" scene, and
 * QuitGame quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour {
    void Start()
    {
        AudioManager.Instance.SetBackgroundMusic(SoundType.MainMenuMusic);
    }

    public void StartGame()
	{
        SceneManager.LoadScene("MainGame");
    }

	public void QuitGame()
	{
        Application.Quit();
    }
}
