using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverMenu : MonoBehaviour
{    
    public void retry()
    {
        // Reloading the active scene by build index resets all state, including GameManager flags.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex); //restarts the scene
    }

    public void QuitGame()
    {
        Debug.Log("Quit");//used to check that button is working for demo video
        Application.Quit();
    }
}
