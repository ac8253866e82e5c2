using System.Collections.Generic;

/// <summary>
/// A level file: its theme, music, optional cutscene (empty when none), time limit (0 means untimed)
/// and the sections that LevelManager runs in order.
/// </summary>
[System.Serializable]
public class Level
{
    public string name;
    public string startingTheme;
    public string startingMusic;
    public string levelCutScene;
    public int timeLimit;
    public int totalNumberOfFragments;
    public bool tutorial;
    public List<string> initialMessageBroadcasts;
    public List<LevelSection> levelSections;
}
