using UnityEngine;

public class Goal : MonoBehaviour
{
    public bool victory;

    private void OnTriggerEnter(Collider other)
    {
       
        //if player is at goal and objective has been secured then victory condition has been met.
        if (other.gameObject.CompareTag("Player") && FindObjectOfType<GameManager>().objectiveSecured)
        {
            // Stays true once set; GameManager polls this flag every frame.
            victory = true;
        }
    }
}
