using UnityEngine;

public class DestroyObject : MonoBehaviour
{
    public GameObject destroyedVersion; //pre-animation destructibleWall prefab

    void Update()
    {
        
    }

    //OnCollisionEnter refers to the breaking of a wall that contains breakable objects
    //if player has collided with a wall that has breakable ruby objects inside, spawn in the prefab instead
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // The broken prefab takes the wall's exact position and rotation, so the swap is
            // seamless before the intact wall is removed.
            Instantiate(destroyedVersion, transform.position, transform.rotation);
            Destroy(this.gameObject);
        }
    }
}
