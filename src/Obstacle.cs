using UnityEngine;

/// <summary>
/// A level item: the prefab name in "LevelItemsPool" and its position, z relative to the section start.
/// </summary>
[System.Serializable]
public class Obstacle
{
    public string obstacleType;
    public Vector3 obstaclePosition;
}
