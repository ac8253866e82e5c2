using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashScreenController : MonoBehaviour
{
    // Start is called before the first frame update.
    public CanvasGroup cynotecLogo;
    void Start()
    {
        // Fade in over 1 s, hold 3 s, fade out over 1 s, then load the main menu, so about 5 s in
        // total.
        Sequence splashSequence = DOTween.Sequence();
        splashSequence.Append(cynotecLogo.DOFade(1f, 1f));
        splashSequence.AppendInterval(3f);
        splashSequence.Append(cynotecLogo.DOFade(0f, 1f));
        splashSequence.OnComplete(() => {SceneManager.LoadScene("MainMenu");});
    }

    // Update is called once per frame.
    void Update()
    {
        
    }
}
