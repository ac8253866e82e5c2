using TMPro;
using DG.Tweening;
using UI.ThreeDimensional;
using com.ootii.Messages;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the in-game fragment count and timer. Tutorial levels never show or hide the panel.
/// </summary>
public class GameplayUIController : MonoBehaviour
{
    public GameObject gameVariablesPanel;
    public TextMeshProUGUI fragmentsCollected, timeElapsed;
    public RectTransform gameplayPanel;
    public UIObject3D fragments;
    public UIObject3D clock;

    void OnEnable (){
        MessageDispatcher.AddListener("Show Game UI", ShowGameUI);
        MessageDispatcher.AddListener("Hide Game UI", HideGameUI);
    }
    void OnDisable (){
        MessageDispatcher.RemoveListener("Show Game UI", ShowGameUI);
        MessageDispatcher.RemoveListener("Hide Game UI", HideGameUI);
    }
    private void ShowGameUI (IMessage message) {
        if (!GameManager.Instance.currentLevel.tutorial) {
            gameVariablesPanel.SetActive(true);
            // The panel slides down to Y 0 to show. Hiding slides it to Y 150, and the object is
            // deactivated only after that slide ends, so a hide still sliding is stopped first.
            gameplayPanel.DOKill();
            gameplayPanel.DOAnchorPosY(0.0f, 1.0f).SetEase(Ease.OutBack);   
        }
    }
    private void HideGameUI (IMessage message) {
        if (!GameManager.Instance.currentLevel.tutorial) {
            gameplayPanel.DOAnchorPosY(150.0f, 1.0f).SetEase(Ease.OutBack).OnComplete( () => {
                // Hide parent object after animation            
                gameVariablesPanel.SetActive(false);
            });   
        }
    }
    private void Update () {
        // The readout is refreshed every frame, but only while a session controller exists.
        if (LevelSessionController.Instance != null) {
            timeElapsed.text = LevelSessionController.Instance.getLevelTime().ToString("N2");
            fragmentsCollected.text = LevelSessionController.Instance.getNumberOfFragments().ToString();
        }
    }
}
