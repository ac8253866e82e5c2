/*
 * Types dialog text into a Text component one character at a time, looping a typing sound while it
 * runs and pulsing a next indicator when it is done. Callers check isDialogAnimating to choose
 * between skipping the reveal and moving on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogBoxAnimator : MonoBehaviour
{
   

    private string textToAnimate = "This is a sample text to animate, it will span plently of lines to test how slow the reveal speed should be, please do not be alarmed by the length of this text.";
    private bool dialogAnimating = false;
    private bool skipDialog = false;
    private Text dialogBoxTextComponent;
    public Animator nextIndicatorAnimator;

    void Awake() {
        dialogBoxTextComponent = GetComponent<Text>();
    }

    public bool isDialogAnimating()    {
      return dialogAnimating;
    }

    public void AnimateText(string textToAnimate) {
        // A reveal still running is stopped, so only one writes to the text.
        StopAllCoroutines();
        ClearText();
        this.textToAnimate = textToAnimate;
        StartCoroutine(RevealText());
    }

    public void ClearText() {
       dialogBoxTextComponent.text = string.Empty;
    }

    public void StartNextIndicatorPulse() {
        nextIndicatorAnimator.SetBool("pulsing", true);
    }

    public void StopNextIndicatorPulse() {
        nextIndicatorAnimator.SetBool("pulsing", false);
    }

    /// <summary>
    /// Waits 0.3 s, then adds one character about every 0.01 s, at least one frame each; a skip
    /// request fills in the whole text and ends the loop early.
    /// </summary>
    IEnumerator RevealText() {
        dialogAnimating = true;
        yield return new WaitForSeconds(0.3f);
        AudioPlayer.Instance.playTextLoop(true);
        foreach(var c in textToAnimate) {
            dialogBoxTextComponent.text += c;
            // The skip flag is cleared only here, when it is checked during a reveal.
            if(skipDialog) {
                dialogBoxTextComponent.text = textToAnimate;
                skipDialog = false;
                break;
            }
            yield return new WaitForSeconds(0.01f);
        }
        AudioPlayer.Instance.playTextLoop(false);
        // The flag drops before the pulse starts, so a tap from here on moves to the next line.
        dialogAnimating = false;
        StartNextIndicatorPulse();
    }

    public void SkipDialog() {
        skipDialog = true;
    }
}
