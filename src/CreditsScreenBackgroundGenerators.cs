/*
 * Streams pooled background pieces along z ahead of the camera for the credits screen, using the
 * same pool and the same generation-point scheme as the gameplay scenery. Generation starts on its
 * own in Start. Each row centres one piece on the point's x and adds generationDepth mirrored
 * pairs, each pair one piece width further out. Pieces more than DestructionDistance behind the
 * camera go back to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using HellTap.PoolKit;

public class CreditsScreenBackgroundGenerators : MonoBehaviour
{
    public static CreditsScreenBackgroundGenerators Instance;
    public int GenerationDistance;
    public int DestructionDistance;
    public GameObject currentGameObject;
    public GameObject generatedGameObject;
    public GameObject camera;
    public int initialGenerationHeight;
    Vector3 generationPoint;
    public float destructionPoint;
    public float generationTrigger;
    public int generationDepth = 1;

    public string objectToGenerateName;

    List<GameObject> generatedObjects = new List<GameObject>();
    bool generating;
    Pool environmentPool;
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // Generation is on from Start, so camera must already be assigned by the first tenth-frame
        // pass.
        StartGeneration();
    }

    public void StartGeneration()
    {
        // resetGenerationPoint copies x from the centre piece, so later rows stay on the x set
        // here unless that piece is moved.
        generationPoint = new Vector3(0, initialGenerationHeight, -160);
        generating = true;
    }

    void Update()
    {
        if (Time.frameCount % 10 == 0)
        {
            GenerateObstacle();
        }
    }

    void resetGenerationPoint()
    {
        Vector3 lastGameObject = currentGameObject.transform.position;
        Vector3 lastObstacleSize = currentGameObject.GetComponent<Renderer>().bounds.size;
        generationPoint = new Vector3(lastGameObject.x, lastGameObject.y, lastGameObject.z + lastObstacleSize.z / 2);
    }


    void GenerateObstacle()
    {
        if (environmentPool == null)
        {
            environmentPool = PoolKit.GetPool("EnvironmentPool");
        }
        if (generating)
        {
            // Despite its name, playerPos holds the camera's position, and all distances are
            // measured from it.
            Vector3 playerPos = camera.transform.position;
            generationTrigger = playerPos.z + GenerationDistance;
            destructionPoint = playerPos.z - DestructionDistance;

            if (generationTrigger > generationPoint.z)
            {

                GameObject go = environmentPool.SpawnGO(objectToGenerateName);
                Vector3 newObstacleSize = go.GetComponent<Renderer>().bounds.size;
                go.transform.position = new Vector3(generationPoint.x, generationPoint.y, generationPoint.z + newObstacleSize.z / 2);
                generatedObjects.Add(go);
                currentGameObject = go;

                for (int i = 1; i <= generationDepth; i++)
                {
                    GameObject gos = environmentPool.SpawnGO(objectToGenerateName);
                    newObstacleSize = gos.GetComponent<Renderer>().bounds.size;
                    // With width 8 and i = 2, this piece sits at point.x + 16 and its partner
                    // below at point.x - 16. Both are raised 0.03 and turned 180 degrees, so
                    // equal-width pieces meet edge to edge.
                    gos.transform.position = new Vector3(generationPoint.x + (newObstacleSize.x * i), generationPoint.y + 0.03f, generationPoint.z + newObstacleSize.z / 2);
                    gos.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                    generatedObjects.Add(gos);

                    GameObject gos1 = environmentPool.SpawnGO(objectToGenerateName);
                    newObstacleSize = gos1.GetComponent<Renderer>().bounds.size;
                    gos1.transform.position = new Vector3(generationPoint.x - (newObstacleSize.x * i), generationPoint.y + 0.03f, generationPoint.z + newObstacleSize.z / 2);
                    gos1.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                    generatedObjects.Add(gos1);
                }
                // Only the centre piece is stored in currentGameObject, so the next row starts
                // from that piece's far z edge.
                resetGenerationPoint();
            }

            for (int i = 0; i < generatedObjects.Count; i++)
            {
                if (generatedObjects[i].transform.position.z < destructionPoint)
                {
                    environmentPool.Despawn(generatedObjects[i]);

                    generatedObjects.Remove(generatedObjects[i]);
                    // Stepping i back makes the scan check the element that shifted into slot i
                    // after the removal.
                    i--;
                }
            }

            if (generationTrigger > generationPoint.z)
            {
                // Repeats within the same frame until the point reaches the trigger.
                GenerateObstacle();
            }
        }
    }

}
