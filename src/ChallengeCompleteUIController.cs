/*
 * Plays the end-of-challenge results screen as one chain of steps. showScores stores the session,
 * startAnimations resets every element to hidden, and from then on each tween's OnComplete or each
 * coroutine's last line starts the next step. The panel scales in and fades in, the three score
 * texts scale in, one coroutine counts the fragments up, and a second runs the time up while it
 * recomputes the score. Last, the score is compared with the stored best and saved if it is not
 * lower, and the buttons appear. The private fields carry numberOfFragmentsCollected and
 * totalScore from one step to the next, so the steps must run in this order.
 */
using System.Collections;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;
using com.ootii.Messages;
using UnityEngine;
using UnityEngine.Purchasing;

public class ChallengeCompleteUIController : MonoBehaviour {
    /// <summary>
    /// The coroutines read FragmentsCollected and TimeElapsed from this after the tweens finish.
    /// showScores overwrites it on every run.
    /// </summary>
    public LevelSessionController.LevelSession levelSession;

    public CanvasGroup challengeCompletePanel;
    public RectTransform challengeCompleteTransform;
    public TextMeshProUGUI numberOfFragmentsCollectedText, timeElapsedText, totalScoreText, highScoreText, newHighScoreTextLabel;
    public GameObject buttonPanel;

    private int numberOfFragmentsCollected;
    private float timeElapsed;
    private int totalScore;

    public void showScores (LevelSessionController.LevelSession levelSession) {
        // Save level session stats for calculations        
        this.levelSession = levelSession;
        startAnimations();
    }

    private void startAnimations () {
        // Reset Animation values
        challengeCompletePanel.alpha = 0.0f;
        // Every scale-in starts from 100 wide by 0.5 high and is later tweened to (1, 1, 1). The
        // texts are disabled and the high score labels and buttons are deactivated, so nothing
        // shows before its own step.
        challengeCompleteTransform.localScale =  new Vector3(100.0f, 0.5f, 1.0f);
        numberOfFragmentsCollectedText.transform.localScale = new Vector3(100.0f, 0.5f, 1.0f);
        numberOfFragmentsCollectedText.enabled = false;
        timeElapsedText.transform.localScale = new Vector3(100.0f, 0.5f, 1.0f);
        timeElapsedText.enabled = false;
        totalScoreText.transform.localScale = new Vector3(100.0f, 0.5f, 1.0f);
        totalScoreText.enabled = false;
        highScoreText.gameObject.SetActive(false);
        newHighScoreTextLabel.gameObject.SetActive(false);
        buttonPanel.SetActive(false);

        animateChallengeComplete();
    }

    private void animateChallengeComplete () {
        // Animate panel going from big to small
        challengeCompleteTransform.DOScale(Vector3.one, 0.5f).OnComplete( () => {
           animateShowChallengeCompletePanel();
        });
    }

    private void animateShowChallengeCompletePanel () {
        challengeCompletePanel.DOFade(1.0f, 1.0f).OnComplete( () => {
            animateShowFragmentPoints();
        });
    }

    private void animateShowFragmentPoints () {
        totalScoreText.enabled = true;
        numberOfFragmentsCollectedText.enabled = true;
        timeElapsedText.enabled = true;

        timeElapsedText.transform.DOScale(Vector3.one, 0.3f);
        numberOfFragmentsCollectedText.transform.DOScale(Vector3.one, 0.3f);
        // All three texts tween for 0.3 s and finish together, so only the score text's tween
        // starts the next step.
        totalScoreText.transform.DOScale(Vector3.one, 0.3f).OnComplete( () => {
            showFragmentScore();
        });
    }

    public void showFragmentScore () {
        StartCoroutine(animateFragmentScore());
    }

    IEnumerator animateFragmentScore () {
        float countdownAnimationFrameDelay = 0.01f;

        AudioPlayer.Instance.playTextLoop(true);

        // The counter restarts at zero on each run and ends equal to FragmentsCollected.
        // animateTimeElapsed then uses it as the fragment count. With zero fragments the loop body
        // never runs.
        numberOfFragmentsCollected = 0;
        numberOfFragmentsCollectedText.text = numberOfFragmentsCollected.ToString();
        yield return new WaitForSeconds(countdownAnimationFrameDelay);
        for (int i = 0; i < levelSession.FragmentsCollected; i++) {
            numberOfFragmentsCollected++;
            numberOfFragmentsCollectedText.text = numberOfFragmentsCollected.ToString();
            // Each step waits at least 0.01 s and at least one frame, so 50 fragments take at
            // least 50 frames to count.
            yield return new WaitForSeconds(countdownAnimationFrameDelay);
        }

        AudioPlayer.Instance.playTextLoop(false);

        showSkillScore();
    }

    public void showSkillScore () {
        StartCoroutine(animateTimeElapsed());
    }

    IEnumerator animateTimeElapsed () {
        float countdownAnimationFrameDelay = 0.02f;

        AudioPlayer.Instance.playTextLoop(true);

        timeElapsed = 0.0f;
        totalScore = numberOfFragmentsCollected;
        timeElapsedText.text = "0";
        totalScoreText.text = (numberOfFragmentsCollected * 1000).ToString();
        yield return new WaitForSeconds(countdownAnimationFrameDelay);
        // Time advances in 0.5 s steps. The lines after the loop then snap to the exact session
        // time, so the last value shown is the true one.
        for(float i = 0.0f; i <= levelSession.TimeElapsed; i += 0.5f) 
        {
            // With TimeElapsed at 1.2, the loop runs for i = 0, 0.5 and 1.0 and shows 0.50, 1.00
            // and 1.50 before the snap to 1.20.
            timeElapsed += 0.5f;
            timeElapsedText.text = timeElapsed.ToString("N2");
            // The score is fragments divided by seconds, times 1000, rounded. For example, 10
            // fragments over 4.00 s gives 10 / 4 * 1000 = 2500, so a faster run scores higher.
            totalScore = Mathf.RoundToInt(numberOfFragmentsCollected / timeElapsed * 1000f);
            totalScoreText.text = totalScore.ToString();
            yield return new WaitForSeconds (countdownAnimationFrameDelay);
        }
        timeElapsed = levelSession.TimeElapsed;
        timeElapsedText.text = timeElapsed.ToString("N2");
        totalScore = Mathf.RoundToInt(numberOfFragmentsCollected / timeElapsed * 1000f);
        totalScoreText.text = totalScore.ToString();

        AudioPlayer.Instance.playTextLoop(false);

        ShowTotalScore();
    }

    private void ShowTotalScore () {
        // The best score is stored under the level name as the key, which is the same key
        // MenuLevelViewController overwrites with the leaderboard value. It reads 0 when the key
        // is absent.
        int highScore = PlayerPrefs.GetInt (GameManager.Instance.currentLevel.levelName, 0);

        // Only a strictly higher stored score keeps the old best. An equal score takes the else
        // branch and is reported and saved again as a new high score.
        if (highScore > totalScore) {
            newHighScoreTextLabel.gameObject.SetActive(false);
            highScoreText.gameObject.SetActive(true);
            highScoreText.text = "Best  " + highScore;
        } else {
            // New High Score!

            AudioPlayer.Instance.playMusicOnce("HighScore");

            newHighScoreTextLabel.gameObject.SetActive(true);
            highScoreText.gameObject.SetActive(false);

            // The score goes to the leaderboard and into local storage under the same level name.
            GameManager.Instance.reportHighScore(GameManager.Instance.currentLevel.levelName, totalScore);

            PlayerPrefs.SetInt (GameManager.Instance.currentLevel.levelName, totalScore);
            animateHighScoreTextLabel();
        }

        // The buttons appear in both branches right after the high score decision, while the label
        // animation may still be running.
        animateShowButtons();
    }

    private void animateHighScoreTextLabel () {
        // Animate panel going from big to small
        newHighScoreTextLabel.transform.localScale =  new Vector3(100.0f, 0.5f, 1.0f);
        // After the 0.4 s scale-in, the label grows to 1.3 in 0.2 s, holds for 2 s, and shrinks
        // back to normal size.
        newHighScoreTextLabel.transform.DOScale(Vector3.one, 0.4f).OnComplete( () => {
            Sequence mySequence = DOTween.Sequence();
            mySequence.Append(newHighScoreTextLabel.transform.DOScale(Vector3.one * 1.3f, 0.2f))
                .AppendInterval(2.0f)
                .Append(newHighScoreTextLabel.transform.DOScale(Vector3.one, 0.2f));            
        });
    }

    private void animateShowButtons () {
        buttonPanel.SetActive(true);

        // Animate panel going from big to small
        buttonPanel.transform.localScale =  new Vector3(100.0f, 0.5f, 1.0f);
        buttonPanel.transform.DOScale(Vector3.one, 0.4f);

    }
}
