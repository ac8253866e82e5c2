/// <summary>
/// One entry of the level list. fileName names the level file under "Levels/"; locked, rank and best
/// are filled in at run time from PlayerPrefs.
/// </summary>
[System.Serializable]
public class MenuLevel
{
    public string levelName;
    public string description;
    public string fileName;
    public bool tutorial;
    public bool locked;
    public int rank;
    public int best;
}
