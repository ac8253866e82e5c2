/*
 * Plays a chained reveal in three steps. First the title scales from a wide, flat (100, 0.5) shape
 * to normal over 0.5 s. Then the panel fades in over 1 s, and finally the buttons appear and do
 * the same scale-in over 0.4 s. Each step starts from the previous tween's OnComplete.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;

public class TutorialCompleteUIController : MonoBehaviour
{
    public CanvasGroup tutorialCompletePanel;
    public RectTransform tutorialCompleteTransform;
    public GameObject buttonPanel;
    public void showTutorialComplete()
    {
        startAnimations();
    }

    private void startAnimations()
    {
        // Resetting to the hidden state first makes every call replay the full sequence.
        tutorialCompletePanel.alpha = 0;
        tutorialCompleteTransform.localScale = new Vector3(100, 0.5f, 1);
        buttonPanel.SetActive(false);
        animateTutorialComplete();
    }
    void animateTutorialComplete()
    {
        tutorialCompleteTransform.DOScale(Vector3.one, 0.5f).OnComplete(() => { animateShowTutorialCompletePanel(); });
    }

    void animateShowTutorialCompletePanel()
    {
        tutorialCompletePanel.DOFade(1, 1).OnComplete(() => { animateShowButtons(); });
    }

    void animateShowButtons()
    {
        buttonPanel.SetActive(true);
        buttonPanel.transform.localScale = new Vector3(100, 0.5f, 1);
        buttonPanel.transform.DOScale(Vector3.one, 0.4f);
    }
}
