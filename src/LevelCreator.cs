using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level editor's model: holds the level being edited and the section selected in the editor's
/// lists, and the obstacle type that the cursor places. It fills the section and dialog lists from
/// the level, and shows a copy of the chosen obstacle under the cursor.
/// </summary>
public class LevelCreator : MonoBehaviour
{
    public static LevelCreator Instance;
    public string levelFileName;
    public string currentlySelectedObstacle = string.Empty;
    public Level level;
    public int selectedSection;
    public LevelBroadcastListItem sectionListItem;
    public Transform sectionList;
    public DialogListItem dialogListItem;
    public Transform dialogList;
    public Transform cursor;
    public GameObject[] obstacles;

    void Awake()
    {
        Instance = this;
        level = LevelParser.LoadLevel(ResourceLoader.LoadResourceTextfile("Levels/" + levelFileName));
    }

    // Use this for initialization
    void Start()
    {
        populateSectionList();
        populateDialogList();
    }

    public void editSection(int sectionIndex)
    {
        selectedSection = sectionIndex;
        populateDialogList();
    }

    public void deleteSection(int sectionIndex)
    {
        level.levelSections.RemoveAt(sectionIndex);
        // The same section stays selected; when it was the one deleted, the one before it is.
        if (selectedSection >= sectionIndex && selectedSection > 0)
        {
            selectedSection--;
        }
        populateSectionList();
        populateDialogList();
    }

    public void updateDialogItem(int dialogIndex, string text)
    {
        level.levelSections[selectedSection].dialogs[dialogIndex].dialogText = text;
    }

    public void setBossFight(string bossName)
    {
        LevelSection section = level.levelSections[selectedSection];
        section.sectionType = "bossFight";
        section.boss = new Boss();
        section.boss.bossName = bossName;
    }

    /// <summary>
    /// Called by the obstacle buttons: the cursor places this obstacle from now on and holds a copy
    /// of it in place of the one before.
    /// </summary>
    public void selectObstacle(string obstacleName)
    {
        currentlySelectedObstacle = obstacleName;
        clearList(cursor);
        for (int i = 0; i < obstacles.Length; i++)
        {
            if (obstacles[i].name == obstacleName)
            {
                Instantiate(obstacles[i], cursor.position, Quaternion.identity, cursor);
            }
        }
    }

    // The indices of the items are the sections' own, so the list is rebuilt whenever they shift.
    void populateSectionList()
    {
        clearList(sectionList);
        for (int i = 0; i < level.levelSections.Count; i++)
        {
            LevelBroadcastListItem item = Instantiate(sectionListItem, Vector3.zero, Quaternion.identity, sectionList);
            item.setBroadcastNameText(level.levelSections[i].sectionType, i);
        }
    }

    void populateDialogList()
    {
        clearList(dialogList);
        List<Dialog> dialogs = selectedSection < level.levelSections.Count ? level.levelSections[selectedSection].dialogs : null;
        if (dialogs != null)
        {
            for (int i = 0; i < dialogs.Count; i++)
            {
                DialogListItem item = Instantiate(dialogListItem, Vector3.zero, Quaternion.identity, dialogList);
                item.setDialogText(dialogs[i].dialogText, i);
            }
        }
    }

    void clearList(Transform list)
    {
        for (int i = 0; i < list.childCount; i++)
        {
            Destroy(list.GetChild(i).gameObject);
        }
    }
}
