/// <summary>
/// Holds one line of a dialog section, filled from level JSON.
/// </summary>
[System.Serializable]
public class Dialog
{
    public string dialogText;
}
