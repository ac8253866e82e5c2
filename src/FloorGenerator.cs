/*
 * Lays "Ground" tiles end to end along z at x = 0, drawing them from the environment pool ahead of
 * the player every ninth frame. generationPoint is a single float holding the far z edge of the
 * last tile, and it starts at -160. Tiles behind the player are despawned unless editorMode is
 * set.
 */
using System.Collections.Generic;
using UnityEngine;
using HellTap.PoolKit;

public class FloorGenerator : MonoBehaviour {
	public static FloorGenerator Instance;
	public int GenerationDistance;
	public int DestructionDistance;
	public GameObject currentGameObject;
	public GameObject generatedGameObject;
	public GameObject player;
	public float generationPoint;
	public float destructionPoint;
	public float generationTrigger;
	public List <GameObject> generatedObjects = new List<GameObject>();
	Pool environmentPool;
    public bool editorMode;
	void Start () {
		// Instance is set in Start, so it is still null during any script's Awake.
		Instance = this;	
		generationPoint = -160;
	}
	void Update () {
		if (Time.frameCount % 9 == 0) {
			GenerateFloorTile ();
		}

	}

	void GenerateFloorTile(){
        if (environmentPool == null)
        {
            environmentPool = PoolKit.GetPool("EnvironmentPool");
        }
		Vector3 playerPos = player.transform.position;
		generationTrigger = playerPos.z + GenerationDistance;
		destructionPoint = playerPos.z - DestructionDistance;
		if (generationTrigger > generationPoint) {
			GameObject go = environmentPool.SpawnGO("Ground");
			Vector3 floorSize = go.GetComponent<Renderer> ().bounds.size;
			// The tile is centred half its depth past the point. For example, point -160 and depth
			// 20 give a centre of -150, and resetGenerationPoint then moves the point to -140.
			go.transform.position = new Vector3 (0, 0, generationPoint+ (floorSize.z)/2);
			generatedObjects.Add (go);
			currentGameObject = go;
            resetGenerationPoint ();		
		}

        // In editorMode nothing is despawned, so generatedObjects only grows.
        if(!editorMode){
        for (int i = 0; i< generatedObjects.Count; i++) {
			if (generatedObjects [i].transform.position.z < destructionPoint) {
				environmentPool.Despawn(generatedObjects[i]);
				generatedObjects.Remove (generatedObjects [i]);
				i--;
			}
        }
        }
        
        // Repeats until the point is no longer behind the trigger.
        if(generationTrigger>generationPoint){
				GenerateFloorTile ();
			}
	}

	void resetGenerationPoint(){
		Vector3 lastGameObject = currentGameObject.transform.position;
		Vector3 lastObstacleSize = currentGameObject.GetComponent<Renderer>().bounds.size;
		generationPoint = lastGameObject.z + lastObstacleSize.z/2;
	}
}
