/*
 * Loads SampleScene, replacing the current one, when start is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Start : MonoBehaviour
{
	//starts the game
    public void start()
    {
        SceneManager.LoadScene(sceneName: "SampleScene");
    }
}
