using UnityEngine;

public class fallingBlock : MonoBehaviour
{
	//getting the variables
    public GameObject Player;
    public Vector3 Cube;
    Quaternion rotation = Quaternion.identity;
    
    void Start()
    {
        //setting the cube
        Cube = transform.position;
    }

    void Update()
    {
		//resetting the position and rotation of the cube once the player falls below a certain height
        if (Player.transform.position.y <= -1)
        {
            Rigidbody body = GetComponent<Rigidbody>();
            if (body != null)
            {
                // Kinematic stops gravity, so the restored block does not fall again by itself.
                body.isKinematic = true;
            }
            transform.rotation = rotation;
            transform.position = Cube;
        }

    }

    void OnCollisionEnter(Collision  collision)
    {
		//checking the collison with the player
        if (collision.gameObject.tag == "Player")
        {
            // Each player contact adds another Rigidbody call; the later GetComponent takes the
            // first one found.
            gameObject.AddComponent<Rigidbody>();
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
        }
    }
}
