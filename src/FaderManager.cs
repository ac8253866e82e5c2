using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Fades a full-screen CanvasGroup: to opaque before a scene change, back to clear when a scene opens.
/// </summary>
public class FaderManager : MonoBehaviour
{
    public static FaderManager Instance;
    public CanvasGroup fader;
    public float fadeTime = 0.5f;

    void Awake()
    {
        Instance = this;
    }

    public void FadeOut(Action onFaded)
    {
        fader.DOKill();
        // Input is blocked while the screen goes dark.
        fader.blocksRaycasts = true;
        fader.DOFade(1.0f, fadeTime).OnComplete(() => {
            onFaded();
        });
    }

    public void FadeIn(Action onFaded = null)
    {
        fader.DOKill();
        fader.DOFade(0.0f, fadeTime).OnComplete(() => {
            fader.blocksRaycasts = false;
            if (onFaded != null)
            {
                onFaded();
            }
        });
    }
}
