using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class GuardAI : MonoBehaviour
{
    //a list of gameObjects that the guard will patrol to. These points were added to prevent clipping
    public Transform[] points;
    
    //reference bool variables for guard state: alert or passive
    public bool isAlerted;
    public bool isActive;
    public bool caughtPlayer;

    //additional light object that shines a brighter light on the guard's model when they're alerted
    public GameObject alertedLight;

    //If player doesn't enter guard's FOV for a certain amount of time, guard returns to passive
    public GameObject passiveLight;

    //reference to player object
    public GameObject player;

    //particle systems for FoV "cone" in reference to the lighting of the lazer itself.
    //only the shadows play the particle 
    public ParticleSystem lazer0;
    public ParticleSystem lazer1;
    public ParticleSystem lazer2;
    public ParticleSystem lazer3;

    //guard's move speed when passive or alerted
    public float passiveSpeed = 1f;
    public float alertedSpeed = 2.5f;
    
    //time while alerted
    public float alertedCooldown = 3f;

    // Index of destination point to head to.
    private int destPoint = 0;
    //all movement is done via the ai navmesh
    private NavMeshAgent agent;
    
    void Start()
    {
        // Disabling autoBraking makes for more natural hi/lo patrol patterns.
        agent = GetComponent<NavMeshAgent>();
        isActive = true;
        // With autoBraking off, the agent keeps its speed near waypoints; the next point is chosen
        // within 0.5 units.
        agent.autoBraking = false;
        // isActive was just forced true, so the passive light shows and the alerted light is
        // hidden.
        alertedLight.SetActive(!isActive);
        passiveLight.SetActive(isActive);
    }

    //switch method for determing type of patrol. Guard is only alerted when they see the player.
    //if removed, guard emphasizes its basic patrol
    void GotoNextPoint(bool isAlerted)
    {
        if(isAlerted == false)
        {
            // With no patrol points, the guard keeps its current destination.
            if (points.Length == 0)
                return;
            agent.destination = points[destPoint].position;//guard moves casually
            // Integer Random.Range excludes the upper bound, so indices run 0 to Length-1; the
            // same point can repeat.
            destPoint = Random.Range(0, points.Length);//destpoint changes to random
        }
        else
        {
            // The chase retargets the player's current position on each frame the player is seen.
            agent.destination = player.transform.position;//guard moves aggressively
        }
    }

    void Update()
    {
        //if caughtPLayer then no guards actions are allowed
        if (!caughtPlayer && isActive)
        {
            //if detectplayer is true, they switch to aggressive commands. actions performed on update, while they're still able to see the player
            if (detectPlayer())
            {
                alertedLight.SetActive(true);//alerted lights set to true
                passiveLight.SetActive(false);//passive lights set to false
                agent.speed = alertedSpeed;
                GotoNextPoint(true);
                // One countdown starts per detected frame; each resets lights and speed
                // alertedCooldown seconds after it began.
                StartCoroutine(AlertCountdown());//count down until return to passive command
            }
            else
            {
                //agent completes waypoint, finds a new one
                agent.isStopped = false;

                // && binds before ||: a new point is chosen once the path is ready and within 0.5
                // units, or when stopped.
                if (!agent.pathPending && agent.remainingDistance < 0.5f || agent.isStopped == true)
                {
                    GotoNextPoint(false);//guard enacts routine patrol
                }
            }
        }

        //if guard is active lights remain on and lazers particle effect is opened
        if(isActive == true && !lazer0.isPlaying)
        {
            lazer0.Play();
            lazer1.Play();
            lazer2.Play();
            lazer3.Play();
        }

        //if guard is inactive, guard becomes still and lazers shut off
        if (isActive == false)
        {
            agent.isStopped = true;
            if (lazer0.isPlaying)
            {
                lazer0.Pause();
                lazer1.Pause();
                lazer2.Pause();
                lazer3.Pause();
            }
            
        }
    }

    //if detectPlayer is true, sets combat lights back to false after a "cooldown" period
    IEnumerator AlertCountdown()
    {
        yield return new WaitForSeconds(alertedCooldown);
        alertedLight.SetActive(false);
        passiveLight.SetActive(true);
        agent.speed = passiveSpeed;
    }

    //will trigger if player is within a certain range of the guard's model
    //if true, will trigger alerted commands in guard
    bool detectPlayer()
    {
        //player can only be detected if game is not over
        if (FindObjectOfType<GameManager>().gameOver != true)
        {
            
            RaycastHit hit;
            // The ray runs from pivot to pivot; the first collider hit, walls included, decides
            // detection.
            Physics.Raycast(new Ray(transform.position, player.transform.position - transform.position), out hit);

            //short range raycast that does determine the guard engaging the player.
            //Hit results in "red ray"
            //caughtPlayer is what determines game over/failure
            if (hit.collider.CompareTag("Player") && hit.distance <= 5)
            {
                Debug.DrawRay(transform.position + Vector3.up, player.transform.position - transform.position, Color.red);
                return true;
            }
            //failure to hit player results in a "white ray"
            Debug.DrawRay(transform.position + Vector3.up, player.transform.position - transform.position, Color.white);
            return false;
            
        }
        return false;
    }

}
