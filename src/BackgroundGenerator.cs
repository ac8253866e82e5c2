/*
 * Streams pooled scenery pieces along the z axis ahead of the player and returns them to
 * "EnvironmentPool" once they fall behind. StartGeneration must be called first: it sets the first
 * generation point and turns on the work that Update runs every tenth frame. Each row places one
 * piece left of the track, an optional mirrored piece on the right, and generationDepth further
 * pieces stacked outward on each side. resetGenerationPoint then moves the point to the far z edge
 * of the row's left piece, and GenerateObstacle repeats until that point passes the trigger ahead
 * of the player.
 */
using System.Collections.Generic;
using UnityEngine;
using HellTap.PoolKit;
public class BackgroundGenerator : MonoBehaviour {
	public static BackgroundGenerator Instance;
	public int GenerationDistance;
	public int DestructionDistance;
	public GameObject currentGameObject;
	public GameObject generatedGameObject;
	public GameObject player;
    public int initialGenerationHeight;
	Vector3 generationPoint;
	public float destructionPoint;
	public float generationTrigger;
	public int generationDepth = 1;
	public bool doubleSided;

	public	string objectToGenerateName;

	List <GameObject> generatedObjects = new List<GameObject>();
	bool generating;
	Pool environmentPool;
	void Awake(){
		Instance = this;
	}
	void Start () {

	}

	public void StartGeneration(){
		// Rows start at z = -160. The x value is not used when placing pieces, since each piece
		// computes its own side offset.
		generationPoint = new Vector3 (0, initialGenerationHeight, -160);
		generating = true;
	}

	void Update () {
		// Work runs once every ten frames. The repeat at the end of GenerateObstacle catches up
		// when several rows are due at once.
		if (Time.frameCount % 10 == 0) {
			GenerateObstacle ();
		}
	}

	void resetGenerationPoint(){
		Vector3 lastGameObject = currentGameObject.transform.position;
		Vector3 lastObstacleSize = currentGameObject.GetComponent<Renderer>().bounds.size;
		// The new z is the far edge of the last left-side piece. For example, a piece centred at z
		// 10 with depth 20 gives 20, and the next row is centred half its own depth past that, so
		// rows meet end to end.
		generationPoint = new Vector3 (lastGameObject.x, lastGameObject.y, lastGameObject.z + lastObstacleSize.z/2);
	}


	void GenerateObstacle(){
        if (environmentPool == null)
        {
            environmentPool = PoolKit.GetPool("EnvironmentPool");
        }
		if (generating) {
			Vector3 playerPos = player.transform.position;
			generationTrigger = playerPos.z + GenerationDistance;
			destructionPoint = playerPos.z - DestructionDistance;

			if (generationTrigger > generationPoint.z) {

				GameObject go = environmentPool.SpawnGO (objectToGenerateName);
				Vector3 newObstacleSize = go.GetComponent<Renderer>().bounds.size;
				// The left piece's inner edge sits 3 units left of x = 0. For example, width 8
				// gives x = -4 - 3 = -7.
				go.transform.position = new Vector3 (-(newObstacleSize.x/2)-3, generationPoint.y, generationPoint.z+newObstacleSize.z/2);
				generatedObjects.Add(go);
				currentGameObject = go;

                if(doubleSided){
                    GameObject go2 = environmentPool.SpawnGO (objectToGenerateName);
				    newObstacleSize = go2.GetComponent<Renderer>().bounds.size;
				    // The mirror piece sits 3 units right of centre, is raised 0.03 and is turned
				    // 180 degrees about y to face the track.
				    go2.transform.position = new Vector3 ((newObstacleSize.x/2)+3, generationPoint.y+0.03f, generationPoint.z+newObstacleSize.z/2);
				    go2.transform.rotation = Quaternion.Euler(new Vector3 (0,180,0));
                    generatedObjects.Add(go2);
                }

				for(int i = 1; i<= generationDepth; i++){
					GameObject gos = environmentPool.SpawnGO (objectToGenerateName);
					newObstacleSize = gos.GetComponent<Renderer>().bounds.size;
					// With width 8 and i = 1, x = -(4 + 8) - 3 = -15, which places the piece
					// directly outside the first piece at -7.
					gos.transform.position = new Vector3 (-((newObstacleSize.x/2)+(newObstacleSize.x*i))-3, generationPoint.y, generationPoint.z+newObstacleSize.z/2);
					generatedObjects.Add(gos);

                    if(doubleSided){
                        GameObject gos2= environmentPool.SpawnGO (objectToGenerateName);
                        newObstacleSize = gos2.GetComponent<Renderer>().bounds.size;
                        gos2.transform.position = new Vector3(((newObstacleSize.x/2)+(newObstacleSize.x*i))+3,generationPoint.y+0.03f,generationPoint.z+newObstacleSize.z/2);
                        gos2.transform.rotation = Quaternion.Euler(new Vector3 (0,180,0));
                        generatedObjects.Add(gos2);
                    }

				}
				resetGenerationPoint();
			}

			// After a removal, stepping i back makes the scan check the element that slid into the
			// freed slot.
			for (int i = 0; i< generatedObjects.Count; i++) {
				if (generatedObjects [i].transform.position.z < destructionPoint) {
					environmentPool.Despawn (generatedObjects [i]);

					generatedObjects.Remove (generatedObjects [i]);
					i--;
				}
			}

			// Runs again while the point is still short of the trigger, so one pass can lay
			// several rows.
			if(generationTrigger>generationPoint.z){
				GenerateObstacle ();
			}
		}
	}

}
