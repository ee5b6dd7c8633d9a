using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public float startPause = 3f; //wait before start of game
    public GameObject center; //object that sits in center of game that gets destroyed at game start
    public float explosionRadius = 10000f;
    public float explosionForce = 1000f;
    
    //finds gameobject with the "spin" scripts and destroys it.
    //explosion force imparted on game objects to give a cool effect
    //begins "start" coroutine
    public void PlayGame()
    {
        // FindObjectOfType returns null when no spin object exists, so this call then throws.
        FindObjectOfType<spin>().destroyOnStart();
        // A radius of 10000 reaches effectively the whole scene; only colliders with a Rigidbody
        // are pushed.
        Collider[] nearbyColliders = Physics.OverlapSphere(center.transform.position, explosionRadius);
        foreach (Collider o in nearbyColliders)
        {
            //this refers to the rigidbody attached to the corresponding collider
            Rigidbody rb = o.GetComponent<Rigidbody>();

            if (rb != null)
                rb.AddExplosionForce(explosionForce, center.transform.position, explosionRadius);
        }
        StartCoroutine(start());
    }

    //gives a slight pause wherein the scene gives the player a "peek" before gameloop begins
    IEnumerator start()
    {
        //give a slight pause wherein scene gives the player a "peek" before game loop begins
        yield return new WaitForSeconds(startPause);
        // Loads the next build index, so the game scene must follow the menu in the build
        // settings.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    //exits game application.
    public void QuitGame()
    {
        Debug.Log("Quit");//used to check that button is working for demo video
        Application.Quit();
    }
}
