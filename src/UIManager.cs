/*
 * Toggles the gameplay panel against the end-of-run panels, hiding gameplay while a result screen
 * is shown. The result screens are filled from LevelSessionController's current session.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;
    public GameObject challengeFailedPanel;
    public GameObject challengeCompletePanel;
    public GameObject tutorialCompletePanel;
    public GameObject gameplayPanel;

    void Start(){
        Instance = this;
    }

    void OnEnable()
    {
        
    }
    public void showGamePlayUI(bool show){
        gameplayPanel.SetActive(show);
    }
    public void showGameOverScreen(bool show)
    {
        gameplayPanel.SetActive(!show);
            challengeFailedPanel.SetActive(show);
            // The controller is filled even when show is false, so LevelSessionController.Instance
            // must exist for every call.
            challengeFailedPanel.GetComponent<ChallengeFailedUIController>().showGameOverScreen(LevelSessionController.Instance.getLevelSession());
    }
    public void showChallengeCompleteScreen(bool show)
    {
        gameplayPanel.SetActive(!show);
        challengeCompletePanel.SetActive(show);
        // As with the game over screen, the session's scores are pushed on every call, whatever
        // the value of show.
        challengeCompletePanel.GetComponent<ChallengeCompleteUIController>().showScores(LevelSessionController.Instance.getLevelSession());
    }
    public void showTutorialCompleteScreen(bool show)
    {
        gameplayPanel.SetActive(!show);
        tutorialCompletePanel.SetActive(show);
        // The reveal restarts on every call, including when the panel is being hidden.
        tutorialCompletePanel.GetComponent<TutorialCompleteUIController>().showTutorialComplete();
    }
    public void showLevelPerformanceScreen(bool show){
        
    }
    public void showWarningBanner(bool show, string message = ""){
        
    }
    public void showSkillRewardText(bool show, string message = ""){
        
    }
}
