using UnityEngine;
using UnityEngine.SceneManagement;
//this script has control over global variables that effect scripts associated with the player and guards

public class GameManager : MonoBehaviour
{
    public GameObject guard0;//has an initial guard to pursue player in early game
    public GameObject guard1;
    public GameObject guard2;
    public GameObject guard3;
    public GameObject objective;
    public GameObject gameOverMenu; //either loss or restart menu - bool reference to player collision with objective
    public GameObject victoryMenu; //victory menu - bool reference to goal colision with player
    public Light directionalLight; //sky lighting effect

    public bool playerRIP;//caught by guard - bool references whether guard collides with player
    public bool gameOver;//if player is dead, this ensures that animations are played while camera stops following
    public bool objectiveSecured;

    // Start is called before the first frame update
    void Start()
    {
        // guard0 is switched on here; guard1 to guard3 are switched on only by WakeGuards.
        guard0.SetActive(true);
        directionalLight.enabled = false;
        
    }

    // Update is called once per frame
    void Update()
    {
        //if guard has caught player trigger game over
        if (guard0.GetComponent<GuardAI>().caughtPlayer ||
            guard1.GetComponent<GuardAI>().caughtPlayer ||
            guard2.GetComponent<GuardAI>().caughtPlayer ||
            guard3.GetComponent<GuardAI>().caughtPlayer)
        {
            GameOver();
        }
        //if player is at goal, trigger victory
        if(FindObjectOfType<Goal>().victory == true)
        {
            victory();
        }

    }

    //turn on sky ligting, stop camera following player, trigger game over menu
    public void GameOver()
    {
        // This check makes the method run once: Update calls it every frame while any guard has
        // caughtPlayer set.
        if(gameOver == false)
        {
            Debug.Log("GameOver");
            gameOver = true;
            directionalLight.enabled = true;                  
            gameOverMenu.SetActive(true);
        }
    }

    //turn on sky ligting, stop camera following player, trigger victory menu
    public void victory()
    {
        // Unlike GameOver there is no once-only check, so this repeats every frame once
        // Goal.victory is set.
        Debug.Log("Congatlations! You win!");
        directionalLight.enabled = true;
        victoryMenu.SetActive(true);
    }
    
    //guards become active
    public void WakeGuards()
    {
        // Goal requires this flag before it grants victory.
        objectiveSecured = true; //bool reference
        guard1.SetActive(true);
        guard2.SetActive(true);
        guard3.SetActive(true);
    }
}
