/*
 * Spawns a prepared list of obstacles from "LevelItemsPool" in order, each one as the player comes
 * within GenerationDistance of its z. Each spawned obstacle drops in from 100 units above with a
 * half-second eased move. setObstaclesToGenerate must be called first: it has
 * ObstaclePositionGenerator fill the list, resets the index and turns generation on, after which
 * Update checks every eighth frame. Once the last entry is spawned, generating turns off, and
 * despawning stops too because it sits inside the same check.
 */
using System.Collections.Generic;
using UnityEngine;
using HellTap.PoolKit;
using DG.Tweening;


public class ObstacleGenerator2 : MonoBehaviour
{
	public static ObstacleGenerator2 Instance;
	public int GenerationDistance;
	public int DestructionDistance;
	public GameObject generatedGameObject;
	public GameObject player;
	public float generationPoint;
	public float destructionPoint;
	public float generationTrigger;
	int currentObstacleIndex;

	Pool levelItemsPool;

	bool generating;
	bool tutorial;
	public List<Obstacle> obstaclesToGenerate = new List<Obstacle>();
	public List<GameObject> generatedObjects = new List<GameObject>();
    public bool editorMode;

    bool firstObstacleSection;
	void Start ()
	{
		Instance = this;	
	}
	void Update ()
	{
		


		if (Time.frameCount % 8 == 0) {
			GenerateObstacle ();
		}

	}

	/// <summary>
	/// obstacles must not be empty, because the first entry's z is read at once.
	/// </summary>
	public void setObstaclesToGenerate (List<Obstacle> obstacles, Vector3 playerPosition, bool timed, bool firstObstacleSection, bool tutorial = false)
	{
		// The list is passed by ref, so the call may change it before it is stored below.
		ObstaclePositionGenerator.GenerateObstaclePositions (playerPosition, ref obstacles, timed, firstObstacleSection);
		currentObstacleIndex = 0;
		obstaclesToGenerate = obstacles;
		generationPoint = obstacles [currentObstacleIndex].obstaclePosition.z;
		this.firstObstacleSection = firstObstacleSection;
		this.tutorial = tutorial;
		generating = true;

	}

	void GenerateObstacle ()
	{
		if (generating) {

            if (levelItemsPool == null)
            {
                levelItemsPool = PoolKit.GetPool("LevelItemsPool");
            }
			Vector3 playerPos = player.transform.position;
			generationTrigger = playerPos.z + GenerationDistance;
			destructionPoint = playerPos.z - DestructionDistance;

			if (generationTrigger > generationPoint) {

				GameObject go = levelItemsPool.SpawnGO (obstaclesToGenerate [currentObstacleIndex].obstacleType, obstaclesToGenerate [currentObstacleIndex].obstaclePosition, Quaternion.identity, null);
				// The obstacle spawns at its planned position and is then lifted 100 units, so the
				// tween lands it back there. With no parent, local and world positions match.
				go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y+100, go.transform.position.z);
				go.transform.DOLocalMove (new Vector3 (go.transform.position.x, go.transform.position.y -100, go.transform.position.z), 0.5f).SetEase (Ease.OutCubic);
				generatedObjects.Add (go);

				// For a section start trigger, the first child is shown only in the first section
				// outside the tutorial. Every branch sets it explicitly, so a reused pooled object
				// never keeps its earlier state.
				if (obstaclesToGenerate [currentObstacleIndex].obstacleType == "SectionStartTrigger"){
					if (firstObstacleSection) {
						if (!tutorial) {
							go.transform.GetChild(0).gameObject.SetActive(true);	
						} else {
							go.transform.GetChild(0).gameObject.SetActive(false);	
						}
					} else {
						go.transform.GetChild(0).gameObject.SetActive(false);
					}
				}
				
				currentObstacleIndex++;
				if (currentObstacleIndex >= obstaclesToGenerate.Count) {
					generating = false;
				} else {
					generationPoint = obstaclesToGenerate [currentObstacleIndex].obstaclePosition.z;
					// Repeats while the next obstacle is also inside the trigger, so several can
					// spawn in one pass.
					if (generationTrigger > generationPoint) {
						GenerateObstacle ();
					}

				}
			}

            if(!editorMode){
			for (int i = 0; i< generatedObjects.Count; i++) {
				if (generatedObjects [i].transform.position.z < destructionPoint) {
					levelItemsPool.Despawn (generatedObjects [i]);
					generatedObjects.Remove (generatedObjects [i]);
					// Stepping i back keeps the scan from skipping the element shifted into slot
					// i.
					i--;
				}
			}
            }
		}
	}
}
