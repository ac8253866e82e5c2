/*
 * Keeps this object at the player's z plus zOffSet while its own x and y stay put; the player is
 * found by name when the object is enabled.
 */
using UnityEngine;

public class FollowPlayerScript : MonoBehaviour
{
    public GameObject player;
    public float zOffSet;

    // Update is called once per frame
    void Update()
    {
        if(player != null)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, player.transform.position.z + zOffSet);
        }
    }

    private void OnEnable()
    {
        if(GameObject.Find("Player").activeSelf)
        {
            player = GameObject.Find("Player");

        }
        
    }
}
