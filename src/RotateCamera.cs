using UnityEngine;

//rotate camera
public class RotateCamera : MonoBehaviour
{
    private float speed = 200f;
    // Update is called once per frame
    void Update()
    {
        //input = a/d rotate camera over object
        float rotationDirection = Input.GetAxis("Horizontal");
        // Scaled by deltaTime: full input turns 200 degrees per second at any frame rate.
        transform.Rotate(Vector3.up, rotationDirection * speed * Time.deltaTime); //same as player controller rotation with the same guidelines.

    }
}
