/*
 * Moves a 2D player left and right with A and D and jumps on space, with one jump allowed until
 * any collision rearms it.
 */
using UnityEngine;

public class PlayerScript2D : MonoBehaviour
{
	//setting the varaibles
    public float speed = 30f;
    public int jumpForce = 300;
    private bool canJump = true;
    
    void Start()
    {
        
    }

    void Update()
    {
		//controls
        if (Input.GetKey("a"))
        {   
            transform.position += new Vector3(-speed * Time.deltaTime, 0, 0);
        }
       
        if (Input.GetKey("d"))
        {
            transform.position += new Vector3(speed, 0, 0) * Time.deltaTime;
        }

        // GetKey, not GetKeyDown, so holding space jumps again as soon as anything is touched.
        if (Input.GetKey("space") && canJump == true)
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(0, jumpForce));
            canJump = false;
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
		//the jump
        canJump = true;

        }
}
