using System.Collections.Generic;

/// <summary>
/// One section of a level. sectionType is "obstacles", "dialog", "tutorial", "interval" or
/// "bossFight"; only the fields of that type are read.
/// </summary>
[System.Serializable]
public class LevelSection
{
    public string sectionType;
    public string camera;
    public List<string> broadcastMessages;
    public List<Obstacle> obstacles;
    public List<Dialog> dialogs;
    public string tutorial;
    public float intervalTime;
    public Boss boss;
}
