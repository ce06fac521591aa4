using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	//going back to the main scene
    public void menu()
    {
        // The scene must be named "MainMenu" and be in the build settings.
        SceneManager.LoadScene(sceneName: "MainMenu");
    }
}
