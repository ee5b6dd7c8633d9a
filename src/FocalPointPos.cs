using UnityEngine;

public class FocalPointPos : MonoBehaviour
{
    public GameObject player; //a gameObject that allows for mouse raycast to rotate headlight in direction of player

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Mirrors the player's position and rotation each frame rather than keeping an offset.
        transform.position = player.transform.position;
        transform.rotation = player.transform.rotation;

    }
}
