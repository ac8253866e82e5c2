using UnityEngine;

/// <summary>
/// The level editor's model: holds the level being edited and the section selected in the editor's
/// lists, and the obstacle type that the cursor places.
/// </summary>
public class LevelCreator : MonoBehaviour
{
    public static LevelCreator Instance;
    public string levelFileName;
    public string currentlySelectedObstacle = string.Empty;
    public Level level;
    public int selectedSection;

    void Awake()
    {
        Instance = this;
        level = LevelParser.LoadLevel(ResourceLoader.LoadResourceTextfile("Levels/" + levelFileName));
    }

    public void editSection(int sectionIndex)
    {
        selectedSection = sectionIndex;
    }

    public void deleteSection(int sectionIndex)
    {
        level.levelSections.RemoveAt(sectionIndex);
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
}
