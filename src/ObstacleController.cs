/*
 * Manages a pooled obstacle relative to the player. On each enable it reactivates its children and
 * grandchildren and schedules UpdateObstacle once per second after a one-second delay;
 * CancelInvoke in OnDisable stops that. Each tick returns the object to "LevelItemsPool" once it
 * is more than 100 units behind the player on z. It also enables the MeshRenderer once the object
 * is less than 200 units ahead.
 */
using UnityEngine;

public class ObstacleController : MonoBehaviour {
    bool obstacleGenerated = false;

    Renderer renderer;

    public GameObject player;

    bool rendering = false;

    Coroutine updateCoroutine;

    HellTap.PoolKit.Pool levelItemsPool;


    // Use this for initialization
    void Start () {
        levelItemsPool = HellTap.PoolKit.PoolKit.GetPool("LevelItemsPool");

    }
	
	void OnEnable () {
        // Only the flag is reset per spawn; the renderer's enabled state is not changed here.
        rendering = false;
        if(renderer == null)
        renderer  = GetComponent<MeshRenderer>();

        if (PlayerController.Instance != null)
        {
            player = PlayerController.Instance.gameObject;
        }

        // Only two levels of descendants are reactivated; deeper ones keep their current active
        // state.
        if (transform.childCount > 0) {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
                if (transform.GetChild(i).childCount > 0)
                {
                    for (int j = 0; j < transform.GetChild(i).childCount; j++)
                    {
                        transform.GetChild(i).GetChild(j).gameObject.SetActive(true);
                    }
                }
            }
        }
        InvokeRepeating("UpdateObstacle", 1, 1);
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    void OnUpdate()
    {
    }

    void UpdateObstacle()
    {


        CheckForObstacleRelevance();
        CheckForRender();
    }

    //enables the renderer once the player comes close enough
    void CheckForRender()
    {
        if (!rendering && player != null)
        {
            if (transform.position.z - player.transform.position.z < 200f && renderer != null)
            {
                renderer.enabled = true;
                rendering = true;
            }
        }
    }

        //checks if this obstacle or gameobject was relevant for the timeframe in the level
    void CheckForObstacleRelevance()
    {
        if (player != null)
        {

            // For example, an obstacle at z 50 with the player at z 160 gives -110, below -100, so
            // it is despawned.
            if (transform.position.z - player.transform.position.z < -100f)
            {
                Debug.Log("Destroyed Obstacle");
                levelItemsPool.Despawn(this.gameObject);

            }
        }
    }
}
