/*
 * Quits the application and writes a log line when called.
 */
using UnityEngine;

public class Quit : MonoBehaviour
{
	//quits the game
    public void quit()
    {
        Application.Quit();
        Debug.Log("a");
        
    }
}
