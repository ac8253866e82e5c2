/*
 * Plays a list of dialogs one after another on a dialog canvas. After InitialiseDialogSession
 * stores the list, StartDialogSession runs one second later: it disables controls, shows the
 * canvas and, half a second after that, shows the first line. Each Tapped message either skips the
 * current reveal or advances. Past the last line, the canvas hides and messages re-enable
 * controls, resume the timer and end the section.
 */
using System.Collections.Generic;
using UnityEngine;
using Firebase.Analytics;

public class DialogManager : MonoBehaviour
{    
    public List<Dialog> dialogs;
    public Canvas dialogCanvas;
    public DialogBoxAnimator dialogBoxAnimator1;
    private int currentDialogIndex;

    public void InitialiseDialogSession(List<Dialog> dialogs) {        
        this.dialogs = dialogs;
        currentDialogIndex = 0;
        Invoke("StartDialogSession", 1.0f);
    }

    public void StartDialogSession() {
        com.ootii.Messages.MessageDispatcher.SendMessage("Disable Controls", 0f);
        dialogCanvas.gameObject.SetActive(true);
        Invoke("showNextDialog", 0.5f);
        dialogBoxAnimator1.ClearText();
    }

    void OnEnable()   {
        com.ootii.Messages.MessageDispatcher.AddListener( "Tapped", TapForNextDialog );
    }

    void OnDisable()  {
        com.ootii.Messages.MessageDispatcher.RemoveListener( "Tapped", TapForNextDialog );
    }



    public void TapForNextDialog(com.ootii.Messages.IMessage message)    {
        // Taps are ignored while the canvas is hidden, so taps outside a session do nothing here.
        if(dialogCanvas.isActiveAndEnabled)   {
            if(!dialogBoxAnimator1.isDialogAnimating())   {
                showNextDialog();
            } else {
                dialogBoxAnimator1.SkipDialog();
            }
        }
    }

    public void showNextDialog() {
        // The index points one past the last shown line, so reaching Count means all lines were
        // shown; an empty list ends on the first call.
        if(currentDialogIndex == dialogs.Count) {
            endDialog();
        } else {
            Dialog d = dialogs[currentDialogIndex];
            dialogBoxAnimator1.StopNextIndicatorPulse();
            dialogBoxAnimator1.AnimateText(d.dialogText);
            currentDialogIndex++;
        }
    }

    void endDialog() {
        dialogCanvas.gameObject.SetActive(false);
        com.ootii.Messages.MessageDispatcher.SendMessage("Enable Controls", 0f);
        com.ootii.Messages.MessageDispatcher.SendMessage("Resume Timer", 0f);
        com.ootii.Messages.MessageDispatcher.SendMessage("End Section", 0f);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.D))
        {
            showNextDialog();
        }
    }



}
