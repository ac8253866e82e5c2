/*
 * Exposes the boost notifier image through Instance, which is set in Start, and drives its fill:
 * it is either set directly or drained to empty over one second with an ease-out.
 */
using UnityEngine;
using DG.Tweening;
using Firebase.Analytics;
using EZCameraShake;
using UnityEngine.UI;

public class BoostNotifierController : MonoBehaviour
{
    // Start is called before the first frame update
    public static BoostNotifierController Instance;

    public Image boostNotifierImage;


    void Start()
    {
      Instance = this;
    }

    public void setNotifierFill(float fill) {
        boostNotifierImage.fillAmount = fill;
    }

   public void animateSlowDown()    {
     
        // Kills any fill tween still running on the image, so the drain starts from the current
        // fill with no other tween competing.
        DOTween.Kill(boostNotifierImage);
        boostNotifierImage.DOFillAmount(0f, 1f).SetEase(Ease.OutCubic);
    }
}
