using UnityEngine;

public class CamScript2D : MonoBehaviour
{
	//Getting the variables
    public Transform follow;
    public GameObject player;
    public Vector3 offset;

    //Third person smoothing
    bool smooth = true;
    public float SmoothSpeed = 0.005f;
	
    void Start()
    {
        // Replaces any Inspector value when the scene starts.
        offset = new Vector3(-5, 2.5f, 0);
    }

    void LateUpdate()
    {
        Vector3 target = player.transform.position + offset;
        transform.LookAt(follow);

        if (smooth == true)
        {
            // Lerp moves a fraction SmoothSpeed of the gap each frame.
            transform.position = Vector3.Lerp(transform.position, target, SmoothSpeed);
        }
        else
        {
            transform.position = target;
        }
    }
}
