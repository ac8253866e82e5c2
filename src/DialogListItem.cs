/*
 * Each row shows one dialog line in an input field; on enable it finds the LevelEditor object, and
 * updateDialogText sends the edited text back under the row's stored index.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogListItem : MonoBehaviour
{
    public int dialogIndex;
    public InputField dialogText;
    public LevelCreator levelEditor;

    void OnEnable()
    {
        levelEditor = GameObject.Find("LevelEditor").GetComponent<LevelCreator>();
    }

    public void setDialogText(string text, int dialogIndex)
    {
        this.dialogIndex = dialogIndex;
        dialogText.text = text;
    }

    public void updateDialogText()
    {
        levelEditor.updateDialogItem(dialogIndex, dialogText.text);
    }
}
