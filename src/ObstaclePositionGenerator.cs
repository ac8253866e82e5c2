using System.Collections.Generic;
using UnityEngine;

public class ObstaclePositionGenerator
{
    // The section starts this far ahead of the player, and ends this far after its last item.
    public static float sectionLeadDistance = 40f;
    public static float sectionEndDistance = 20f;

    /// <summary>
    /// Replaces the list with the section as it will be spawned: a "SectionStartTrigger" ahead of the
    /// player, each item at that start plus its own z (x and y as given), and a "SectionEndTrigger"
    /// after the last item.
    /// </summary>
    public static void GenerateObstaclePositions(Vector3 playerPosition, ref List<Obstacle> obstacles, bool timed, bool firstObstacleSection)
    {
        float sectionStart = playerPosition.z + sectionLeadDistance;
        float sectionEnd = sectionStart;
        List<Obstacle> positioned = new List<Obstacle>();

        positioned.Add(new Obstacle { obstacleType = "SectionStartTrigger", obstaclePosition = new Vector3(0, 0, sectionStart) });
        for (int i = 0; i < obstacles.Count; i++)
        {
            Vector3 position = obstacles[i].obstaclePosition;
            Obstacle obstacle = new Obstacle { obstacleType = obstacles[i].obstacleType, obstaclePosition = new Vector3(position.x, position.y, sectionStart + position.z) };
            positioned.Add(obstacle);
            sectionEnd = Mathf.Max(sectionEnd, obstacle.obstaclePosition.z);
        }
        positioned.Add(new Obstacle { obstacleType = "SectionEndTrigger", obstaclePosition = new Vector3(0, 0, sectionEnd + sectionEndDistance) });

        obstacles = positioned;
    }
}
