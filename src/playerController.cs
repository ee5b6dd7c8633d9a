using UnityEngine;

public class playerController : MonoBehaviour
{
    //sets player limit on movement rate and rotation
    public float moveSpeed = 2;
    public float rotateSpeed = 100.0f;

    //name is organic - but argueably necessary to have a second set of code attatched to the object.
    //however head module stuff is not attatched to the object itself but a submodule
    //this was a necessary work around that kept everything attached to a single cohesive object
    private Rigidbody playerHead;
    public GameObject alertDetector;

    public GameObject destroyedVersion;//destroyed particle system version that spawns in place if player collides with guard
    public GameObject gameMan;
    public bool isRIP;//caught by guard - bool references whether guard collides with player

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void Update()
    {

        if (isRIP == true)
        {
            Instantiate(destroyedVersion, transform.position, transform.rotation);
            Destroy(this.gameObject);
            // Destroy takes effect at the end of the frame, so GameOver and the rest of Update
            // still run.
            FindObjectOfType<GameManager>().GameOver();
        }
        //limit player input = wasd = forward/backward; left/right
        float moveInput = Input.GetAxis("Vertical");
        float turnInput = Input.GetAxis("Horizontal");


        // Translate works in local space, so forward follows the player's facing; full input moves
        // 2 units per second.
        transform.Translate(Vector3.forward * moveInput * moveSpeed * Time.deltaTime);//input for forward/backward; w/s against vector3.forwards an amount of movespeed scaled against time
        // Full input turns 100 degrees per second, independent of frame rate.
        transform.Rotate(Vector3.up, turnInput * rotateSpeed * Time.deltaTime); //input for left/right; a/d against vector3.up an amount of rotatespeed scaled against time
       
    }

    //alerted bool passed to GuardAI - manages actions in game manager
    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.CompareTag("guard"))
        {
            // Flags the GuardAI returned by FindObjectOfType; GameManager ends the game when any
            // guard has the flag set.
            FindObjectOfType<GuardAI>().caughtPlayer = true;
            isRIP = true;
        }
    }
}
