/*
 * Holds the index of an obstacle placed in the level editor.
 */
using UnityEngine;

public class EditorObstacleController : MonoBehaviour
{
    public int obstacleIndex;
}
