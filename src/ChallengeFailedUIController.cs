/*
 * Plays the challenge failed screen. showGameOverScreen stores the session, resets the label, the
 * overlay and the buttons, and plays the failure sound. The label scales in over 2 s, and when it
 * finishes the overlay darkens to black at 0.6 alpha. The buttons are started in the same call, so
 * they appear without waiting for the label.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeFailedUIController : MonoBehaviour
{
    private LevelSessionController.LevelSession levelSession;
    // Items that will be animated
    public Image challengeFailedPanel;
    public GameObject challengeFailedLabel, buttonPanel;

    private int numberOfFragmentsCollected;
    private int numberOfSkillPointsEarned;
    private int totalScore;

    public void showGameOverScreen (LevelSessionController.LevelSession levelSession) {
        this.levelSession = levelSession;

        // Animate
        startAnimations();
    }

    private void startAnimations () {
        // Reset Animation values
        challengeFailedPanel.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        challengeFailedLabel.transform.localScale = new Vector3(100.0f, 0.5f, 1.0f);
        buttonPanel.SetActive(false);

        AudioPlayer.Instance.playMusicOnce("LevelFailed");

        animateChallengeFailed();
        // This runs right after the label tween starts, not in its OnComplete, so the buttons
        // scale in over 0.4 s while the label is still growing.
        animateShowButtons();
    }

    private void animateChallengeFailed () {
        // Animate panel going from big to small
        challengeFailedLabel.transform.DOScale(Vector3.one, 2.0f).OnComplete( () => {
            animateShowImagePanel();
        });
    }

    private void animateShowImagePanel (){
        challengeFailedPanel.DOColor(new Color(0.0f, 0.0f, 0.0f, 0.6f), 1.0f);
    }

    private void animateShowButtons () {
        buttonPanel.SetActive(true);

        // Animate panel going from big to small
        buttonPanel.transform.localScale =  new Vector3(100.0f, 0.5f, 1.0f);
        buttonPanel.transform.DOScale(Vector3.one, 0.4f);
    }
}
