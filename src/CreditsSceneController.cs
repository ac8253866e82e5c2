/*
 * Runs the credits scene: it fades the screen in, plays a timed camera intro, scrolls a layer
 * forward every frame, and offers buttons that leave for the main menu or open a link. Screen
 * views and opened links are logged to Analytics.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using Firebase.Analytics;

public class CreditsSceneController : MonoBehaviour
{

    public GameObject camera;
    public GameObject cameraScrollLayer;
    public CanvasGroup creditsCanvas;
    public AudioSource creditsMusic;


    // Start is called before the first frame update
    void Start()
    {
        FaderManager.Instance.FadeIn();
        IntroduceCamera();
    }

    // Update is called once per frame
    void Update()
    {
        // Scrolls 40 units per second along local z.
        cameraScrollLayer.transform.Translate(new Vector3(0, 0, 40) * Time.deltaTime);
    }

    private void IntroduceCamera() {
        FirebaseAnalytics.LogEvent(
            OutRushConstants.EVENT_SHOW_SCREEN,
            OutRushConstants.PARAMETER_SCREEN_NAME,
            "Credits"
        );
        // Timeline from the start of the scene: the camera rises to y 15 and tilts to −10 over 10
        // s, the music starts at 3 s, and the credits fade in from 9 s to 13 s, taking input only
        // after that.
        Sequence sequence = DOTween.Sequence();
        sequence.Append(camera.transform.DOLocalMoveY(15, 10));
        sequence.Insert(0, camera.transform.DORotate(new Vector3(-10, 0, 0), 10));
        sequence.Insert(9, creditsCanvas.DOFade(1f, 4f).OnComplete(() => {
            creditsCanvas.interactable = true;
            creditsCanvas.blocksRaycasts = true;
        }));

        sequence.InsertCallback(3, () => {
            creditsMusic.Play();
        });
    }

    public void BackToMainMenu() {
        FaderManager.Instance.FadeOut(() => {
            SceneManager.LoadScene("MainMenu");
        });
    }

    public void openLink(string link) {
        FirebaseAnalytics.LogEvent(
            OutRushConstants.EVENT_OPEN_LINK,
            OutRushConstants.PARAMETER_LINK,
            link
        );
        Application.OpenURL(link);
    }
}
