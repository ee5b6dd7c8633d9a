using UnityEngine;

/// <summary>
/// originally this script was implemented through tutorial found here: https://forum.unity.com/threads/character-look-at-mouse-position.489588/
/// happenstance in which this was the code behind the character model
/// </summary>
public class LookAtMouse : MonoBehaviour
{
    public float lookSpeed; //fluctuations in head module, not relevant to game
    public float horizonatalInput;
    public Camera cam;
    public GameObject headLamp; //the head mounted headlamp that helps line the player up.
    public GameObject fovCone; //the customized fov "cone" for player

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        Vector3 lookPos = Input.mousePosition;
        lookPos.z = 5.23f;
        // Putting the player in screen space lets the mouse offset be measured in pixels from the
        // player.
        Vector3 objectPos = Camera.main.WorldToScreenPoint(transform.position);

        //screenspace to gameworld logic through tutorial
        lookPos.x = lookPos.x - objectPos.x;
        lookPos.y = lookPos.y - objectPos.y;
        // Atan2 gives the angle counter-clockwise from screen +x; a mouse straight above the
        // player gives 90 degrees.
        float angle = Mathf.Atan2(lookPos.y, lookPos.x) * Mathf.Rad2Deg;
        // Negated because a positive Y rotation turns clockwise seen from above, while Atan2
        // angles run counter-clockwise.
        transform.rotation = Quaternion.Euler(new Vector3(0, -angle, 0));//head module that rotates player pos to mouse pos

        //this was a debug tool for determining that the headlamp was lined up properly.
        //but turned into a "lay in the dark" mechanic
        if(Input.GetKeyDown(KeyCode.Mouse1))
        {
            // Lamp and cone always toggle together, keyed off the lamp's state.
            if(headLamp.activeInHierarchy == true)
            {
                headLamp.SetActive(false);
                fovCone.SetActive(false);
            }
            else
            {
                headLamp.SetActive(true);
                fovCone.SetActive(true);
            }
        }
    }
}
