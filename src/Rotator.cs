/*
 * Spins an object only once the player comes near. Once a second it checks whether the object is
 * less than 80 units ahead of the player in z, or anywhere behind; after that, Update keeps it
 * rotating until it is disabled.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
    public float rotationSpeed = 10f;
    public Vector3 rotation;
    public GameObject player;
    private bool visible;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnEnable()
    {
        if(PlayerController.Instance != null)    {
            player = PlayerController.Instance.gameObject;
        }
        // Reset on each enable, so a reused object starts out still.
        visible = false;
        InvokeRepeating("UpdateRotator", 1f, 1f);
    }

    private void OnDisable()
    {
        visible = false;
        CancelInvoke();
    }


    private void UpdateRotator() {
        if(player != null) {
            if((transform.position.z - player.transform.position.z) < 80f) {
                visible = true;
            } 
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        if(visible) {
            transform.Rotate(rotation * rotationSpeed * Time.deltaTime);
        }
        
    }
}
