/*
 * Moves a child grinder up and down once the player is within 100 units of this object along z.
 * OnEnable takes the object's starting y, moves the object itself to y 0, and gives the grinder
 * that height as a local offset. FixedUpdate then bounces the grinder between fixed world heights.
 */
using UnityEngine;

public class MoveableGrinderController : MonoBehaviour {
    public float grinderStartPosition;
    public GameObject grinder;
    public GameObject player;
    public float movingSpeed;

    bool movingUp = true;

    	// Use this for initialization
	void OnEnable () {


        grinderStartPosition = transform.position.y;

        transform.position = new Vector3(transform.position.x, 0, transform.position.z);

        grinder.transform.localPosition = new Vector3(0, grinderStartPosition, 0);

        if (PlayerController.Instance != null)
        {
            player = PlayerController.Instance.gameObject;
        }


    }
	
	void FixedUpdate () {

        if(player != null)
        {
            // Only z is compared. Once the player passes the object the difference goes negative
            // and stays below 100, so the grinder keeps moving.
            if(transform.position.z - player.transform.position.z < 100f)
            {
                if (movingUp)
                {
                    // The direction flips on the step after the grinder reaches 13 or drops to
                    // 2.5. Because the check comes before each move, it can overshoot by one step
                    // of movingSpeed * deltaTime.
                    if (grinder.transform.position.y < 13f)
                    {
                        grinder.transform.Translate(0, movingSpeed * Time.deltaTime, 0);
                    }
                    else
                    {
                        movingUp = false;
                    }
                }

                else
                {
                    if (grinder.transform.position.y > 2.5f)
                    {
                        grinder.transform.Translate(0, -movingSpeed * Time.deltaTime, 0);
                    }
                    else
                    {
                        movingUp = true;
                    }
                }
            }
        }
	}
}
