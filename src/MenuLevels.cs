/// <summary>
/// The level list of the main menu, read from the "levels" resource.
/// </summary>
[System.Serializable]
public class MenuLevels
{
    public MenuLevel[] levels;
}
