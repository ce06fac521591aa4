/*
 * Drives the 3D player: Update reads keys for a double jump and movement, and moves the player to
 * a respawn point after a fall. Collisions refill the two jumps, and trigger zones move the
 * respawn point to a checkpoint, launch the player upward or load the End scene. The respawn
 * vector and jump counter are shared between Update and the physics callbacks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour
{
    bool canJump = true;
    int jumpNum = 2;
    Vector3 respawn = new Vector3(6.9f, 1.6f, -2.3f);
    public Transform cam;
    public int deaths;
    public GameObject Deaths;
    public Transform checkpoint1;
    public Transform checkpoint2;
    public Transform checkpoint3; 



    /// <summary>
    /// Loads the 2D scene additively, so it runs alongside this scene instead of replacing it.
    /// </summary>
    void Start()
    {
        //setting the 2D scene
        SceneManager.LoadScene("2D", LoadSceneMode.Additive);
    }


    // Update is called once per frame
    void Update()
    {
        //Controls
        if (Input.GetKeyDown("space") && canJump == true)
        {
            GetComponent<Rigidbody>().AddForce(0, 250, 0);
            jumpNum -= 1;

            // The second press spends the last jump and blocks more until a collision resets the
            // count.
            if (jumpNum == 0)
            {
                canJump = false;
            }
        }
        // W and S move along local x, and A and D along local z, at 5 units per second.
        if (Input.GetKey("w"))
        {
            transform.Translate(5 * Time.deltaTime, 0, 0);
        }
        if (Input.GetKey("s"))
        {
            transform.Translate(-5 * Time.deltaTime, 0, 0);
        }
        if (Input.GetKey("a"))
        {
            transform.Translate(0, 0, 5 * Time.deltaTime);
        }
        if (Input.GetKey("d"))
        {
            transform.Translate(0, 0, -5 * Time.deltaTime);
        }

        if (transform.position.y < -2)
        {
            //death
            transform.position = respawn;
            deaths++;
            Deaths.GetComponent<Text>().text = "Deaths: " + deaths;
        }

    }


    void OnCollisionEnter(Collision collision)
    {
        //resetting the jumps
        jumpNum = 2;
        // Any collision, including walls, refills the jumps.
        canJump = true;

        //finishing the game
        if(collision.gameObject.tag == "End")
        {
            Debug.Log("Finish");
        }
    }

    void OnTriggerEnter(Collider col)
    {
        //Setting the checkpoint
        if(col.gameObject.tag == "Checkpoint1")
        {
            respawn = checkpoint1.transform.position;
        }
        if (col.gameObject.tag == "Checkpoint2")
        {
            respawn = checkpoint2.transform.position;
        }
        if (col.gameObject.tag == "Checkpoint3")
        {
            respawn = checkpoint3.transform.position;
        }

        //The jump pad
        if(col.gameObject.tag == "upper")
        {
            GetComponent<Rigidbody>().AddForce(0, 500, 0);
        }
        //load the end scene
        if(col.gameObject.tag == "End")
        {
            SceneManager.LoadScene(sceneName: "End");
        }
    }
}
