using UnityEngine;

public class spin : MonoBehaviour
{
    public GameObject destroyedVersion;
    public GameObject center;

    [Tooltip("Amount of rotation. suggest small increment")]
    public float xSpeed = 0.1f;

    //adds more rotation to Y rotation
    void Update()
    {
        // Turns xSpeed degrees per frame without deltaTime, so the spin rate follows the frame
        // rate.
        transform.Rotate(new Vector3(0, xSpeed, 0));
    }

    //destroys prefeb called "center that sits in main menu"
    public void destroyOnStart()
    {
        Instantiate(destroyedVersion, transform.position, transform.rotation);
        Destroy(this.gameObject);
    }
}
