/*
 * Moves the level editor's placement cursor along the camera's rounded z and steps its height
 * through preset lanes with the mouse wheel. Each frame it reads the obstacle selected in
 * LevelCreator. Block types pin the cursor to the ground. A moveable grinder under the cursor
 * keeps its base at height 0 while its inner part follows the lane.
 */
using UnityEngine;

public class EditorCursorController : MonoBehaviour
{
    public Transform cameraPosition;
    private float yPosition;
    public float[] cursorPositions;
    public int cursorPositionIndex;

    // Update is called each frame.
    void Update()
    { 
        // Moves one step per frame with wheel movement, clamped to the array's ends, and
        // cursorPositions must not be empty. Example: with lanes 0, 2, 4 and the index at 1,
        // scrolling up gives index 2 and height 4.
        if (Input.mouseScrollDelta.y > 0 && cursorPositionIndex < cursorPositions.Length-1)
        {
            cursorPositionIndex++;
        }
        else if(Input.mouseScrollDelta.y < 0 && cursorPositionIndex >0)
        {
            cursorPositionIndex--;
        }
        yPosition = cursorPositions[cursorPositionIndex];

        if (LevelCreator.Instance.currentlySelectedObstacle == "BlockLowerHorizontal"
        || LevelCreator.Instance.currentlySelectedObstacle == "BlockLowerVertical"
        || LevelCreator.Instance.currentlySelectedObstacle == "BlockMidHorizontal"
        || LevelCreator.Instance.currentlySelectedObstacle == "BlockMidVertical"
        || LevelCreator.Instance.currentlySelectedObstacle == "BlockUpperHorizontal"
        || LevelCreator.Instance.currentlySelectedObstacle == "BlockUpperVertical"
        || LevelCreator.Instance.currentlySelectedObstacle == "UpperDestructionBlock"
        || LevelCreator.Instance.currentlySelectedObstacle == "MiddleDestructionBlock"
        || LevelCreator.Instance.currentlySelectedObstacle == "LowerDestructionBlock"
        || LevelCreator.Instance.currentlySelectedObstacle == "UpperShootableBlock"
        || LevelCreator.Instance.currentlySelectedObstacle == "MiddleShootableBlock"
        || LevelCreator.Instance.currentlySelectedObstacle == "LowerShootableBlock")
        {
            // The index is reset as well, so switching back to another obstacle starts from the
            // lowest lane.
            cursorPositionIndex = 0;
            yPosition = 0;
        }

        transform.position = new Vector3(0f, yPosition, (int)Mathf.Round(cameraPosition.position.z));

        if (LevelCreator.Instance.currentlySelectedObstacle == "MoveableGrinder")
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                // Children are matched by clone name, so only objects instantiated from that
                // prefab are adjusted.
                if (transform.GetChild(i).name == "MoveableGrinder(Clone)")
                {
                    transform.GetChild(i).transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
                    transform.GetChild(i).GetChild(0).transform.position = new Vector3(0f, yPosition, transform.GetChild(i).GetChild(0).transform.position.z);
                }
            }
        }

    }
}
