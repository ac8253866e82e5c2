/*
 * Represents one level section in the editor list. setBroadcastNameText stores the section's name
 * and index and shows the name, and the edit and delete buttons pass that index to the
 * LevelCreator found by name on enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelBroadcastListItem : MonoBehaviour
{
    // Variables.
    public string broadcastName;
    public int broadcastIndex;
    public Text broadcastNameText;
    public LevelCreator levelEditor;

    void OnEnable()
    {
        levelEditor = GameObject.Find("LevelEditor").GetComponent<LevelCreator>();  
    }

    public void setBroadcastNameText(string broadcastName, int broadcastIndex)
    {
        this.broadcastName = broadcastName;
        this.broadcastIndex = broadcastIndex;
        this.broadcastNameText.text = broadcastName;
    }

    public void editBroadcast()
    {
        levelEditor.editSection(broadcastIndex);
    }

    public void deleteBroadcast()
    {
        levelEditor.deleteSection(broadcastIndex);
    }
}
