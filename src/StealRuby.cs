using UnityEngine;

public class StealRuby : MonoBehaviour
{
    public GameObject destroyedVersion;//destroyed particle system that spawns in when player steals ruby
    public Light pointLight;
    public Light fadingLight;
    public GameObject ruby;
    public GameObject gameManager;


    //has to be colliding with the ruby object and gets destroyed as well as instantiates in a particle system
    private void OnMouseDown()
    {
        // Guards wake before the ruby is removed; OnMouseDown only fires if this object has a
        // collider.
        FindObjectOfType<GameManager>().WakeGuards();//activate guards in gameManager
        Instantiate(destroyedVersion, transform.position, transform.rotation);
        Destroy(this.gameObject);
    }
    
}
