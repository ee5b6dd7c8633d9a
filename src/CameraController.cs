using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject player; //refers to player
    private Vector3 offsetPos;
    private Quaternion offsetRotation;

    // Start is called before the first frame update
    void Start()
    {
        // Offset is captured once at start, so the camera keeps the distance it was placed at in
        // the scene.
        offsetPos = transform.position - player.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        //if game is running, move the camera to keep player in center of "frame"
        if (FindObjectOfType<GameManager>().gameOver == false)
        {
            transform.position = player.transform.position + offsetPos;
        }
    }
}
