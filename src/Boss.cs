/// <summary>
/// Names the boss of a bossFight section, filled from level JSON.
/// </summary>
[System.Serializable]
public class Boss
{
    public string bossName;
}
