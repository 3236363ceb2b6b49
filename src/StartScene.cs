/*
 * Title screen buttons: StartGame loads the scene named Level, and Exit quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartScene : MonoBehaviour
{
    public void StartGame()
    {
        SceneManager.LoadScene("Level");
    }
    public void Exit()
    {
        Application.Quit();
    }
}
