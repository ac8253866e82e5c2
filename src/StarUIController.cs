/*
 * Animates a star popping in. Start scales the star and its soft flare from zero to full size with
 * an overshooting ease. When showSharpFlare is called, it grows the sharp flare to 2.5 and the
 * star to 1.3.
 */
using DG.Tweening;
using UnityEngine;

public class StarUIController : MonoBehaviour {
    public GameObject softFlare;
    public GameObject sharpFlare;

    void Start () {
        // Reset
        transform.localScale = Vector3.zero;
        softFlare.transform.localScale = Vector3.zero;
        sharpFlare.transform.localScale = Vector3.zero;

        transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);

        showSoftFlare();
    }

    private void showSoftFlare () {
        softFlare.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
    }

    public void showSharpFlare () {
        sharpFlare.transform.DOScale(Vector3.one * 2.5f, 0.3f).SetEase(Ease.OutBack);
        transform.DOScale(Vector3.one * 1.3f, 0.3f).SetEase(Ease.OutBack);
    }
}
